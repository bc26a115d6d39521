using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Runtime;

namespace ixderia
{
    /// <summary>
    /// Placeholder type with no members beyond an empty default constructor.
    /// </summary>
    internal class PlotQuavanex
    {
        public PlotQuavanex()
        {
        }
    }
}
