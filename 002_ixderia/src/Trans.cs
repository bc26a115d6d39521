using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Runtime;

// ReSharper disable once CheckNamespace
namespace ixderia
{
    internal class Trans
    {

        /// <summary>
        /// Test command that only writes a greeting to the command line.
        /// </summary>
        [CommandMethod("lu11")]
        public void LineUnion2()
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            Database db = doc.Database;

            ed.WriteMessage("Hello World NEO  lineunit  quavanex!!!");
        }
    }




    /// <summary>
    /// Mutable 2D point with public fields, independent of the AutoCAD geometry types.
    /// </summary>
    public struct Point
    {
        public double X;
        public double Y;

        public Point(double X, double Y)
        {
            this.X = X;
            this.Y = Y;
        }

    }

}
