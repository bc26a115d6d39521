using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.PlottingServices;
using Application = Autodesk.AutoCAD.ApplicationServices.Application;

namespace ixderia
{
    /// <summary>
    /// The plug-in's drawing helpers: its layers, writing objects to a drawing file, opening
    /// drawings and placing blocks at picked points.
    /// </summary>
    class Draw
    {
        // The layers the commands draw on: dimensions, areas, leaders, texts, block scan and make.
        static readonly string[] layers = { "DIM", "AREA", "LED", "TEX", pubvar.layName, pubvar.layName2, pubvar.layBlock, pubvar.layBlockM };

        public Draw() { }

        /// <summary>Creates the plug-in's layers at login.</summary>
        public void FirstCreateLayers()
        {
            FirstCreateLayers_sub();
        }

        /// <summary>Creates the plug-in's layers that are missing; the current layer stays.</summary>
        public void FirstCreateLayers_sub()
        {
            foreach (string name in layers) Util.CreateLayer(name);
        }

        /// <summary>Creates the layer when missing and makes it current, so new objects go on it.</summary>
        public void FirstCreateLayers_sub_case(string name)
        {
            ObjectId id = Util.CreateLayer(name);
            Application.DocumentManager.MdiActiveDocument.Database.Clayer = id;
        }

        /// <summary>The names of the plot devices AutoCAD knows.</summary>
        public List<string> GetPlotDeviceNames()
        {
            List<string> names = new List<string>();
            PlotSettingsValidator psv = PlotSettingsValidator.Current;
            psv.RefreshLists(null);
            foreach (string name in psv.GetPlotDeviceList()) names.Add(name);
            return names;
        }

        /// <summary>
        /// Writes the selected objects to the drawing file (WBLOCK); an existing file of that name
        /// is reused as the target. The objects keep their coordinates.
        /// </summary>
        public void JWBlock_do(PromptSelectionResult res, string dwgPath, string insertMode, bool isSave)
        {
            Database db = Application.DocumentManager.MdiActiveDocument.Database;
            using (Database target = new Database(true, true))
            {
                if (File.Exists(dwgPath)) target.ReadDwgFile(dwgPath, FileOpenMode.OpenForReadAndAllShare, true, "");
                db.Wblock(target, new ObjectIdCollection(res.Value.GetObjectIds()), Point3d.Origin, DuplicateRecordCloning.Replace);
                if (isSave) target.SaveAs(dwgPath, DwgVersion.Current);
            }
        }

        /// <summary>Opens a drawing chosen in the folder as the active document.</summary>
        public void OpenDrawing(string folder)
        {
            using (OpenFileDialog dialog = new OpenFileDialog { InitialDirectory = folder, Filter = "dwg|*.dwg" })
            {
                if (dialog.ShowDialog() == DialogResult.OK)
                    DocumentCollectionExtension.Open(Application.DocumentManager, dialog.FileName, false);
            }
        }

        /// <summary>The block at one picked point.</summary>
        public void draw_elec_inline_onepoint(string blockName, string mode)
        {
            PromptPointResult p = Application.DocumentManager.MdiActiveDocument.Editor.GetPoint("\n삽입점 클릭: ");
            if (p.Status == PromptStatus.OK) Util.InsertBlock_do(p.Value, blockName, 0);
        }

        /// <summary>The block at the first point, turned towards the second.</summary>
        public void draw_elec_inline_twopoint(string blockName, string mode)
        {
            Editor ed = Application.DocumentManager.MdiActiveDocument.Editor;
            PromptPointResult p1 = ed.GetPoint("\n첫번째 점 클릭: ");
            if (p1.Status != PromptStatus.OK) return;
            PromptPointResult p2 = ed.GetPoint(new PromptPointOptions("\n두번째 점 클릭: ") { BasePoint = p1.Value, UseBasePoint = true });
            if (p2.Status == PromptStatus.OK) Util.InsertBlock_do(p1.Value, blockName, Vector3d.XAxis.GetAngleTo(p2.Value - p1.Value) * (p2.Value.Y < p1.Value.Y ? -1 : 1));
        }

        /// <summary>The block at each of up to pointCount picked points; Enter ends early.</summary>
        public void draw_elec_inline_mulpoint(string blockName, string mode, int pointCount)
        {
            Editor ed = Application.DocumentManager.MdiActiveDocument.Editor;
            for (int i = 0; i < pointCount; i++)
            {
                PromptPointResult p = ed.GetPoint("\n삽입점 클릭 (" + (i + 1) + "/" + pointCount + "): ");
                if (p.Status != PromptStatus.OK) return;
                Util.InsertBlock_do(p.Value, blockName, 0);
            }
        }
    }
}
