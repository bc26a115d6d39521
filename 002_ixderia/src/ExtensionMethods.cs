using System;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;

namespace ixderia
{
    static class ExtensionMethods
    {
        /// <summary>Zooms the current view to the window between the two corners.</summary>
        public static void ZoomWindow20(Editor ed, Point3d corner1, Point3d corner2)
        {
            using (ViewTableRecord view = ed.GetCurrentView())
            {
                view.CenterPoint = new Point2d((corner1.X + corner2.X) / 2, (corner1.Y + corner2.Y) / 2);
                view.Width = Math.Abs(corner2.X - corner1.X);
                view.Height = Math.Abs(corner2.Y - corner1.Y);
                ed.SetCurrentView(view);
            }
        }
    }
}
