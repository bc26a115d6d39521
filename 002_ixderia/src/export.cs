using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using ixderia.List;
using Application = Autodesk.AutoCAD.ApplicationServices.Application;

namespace ixderia
{
    /// <summary>
    /// The export commands. apd: PDF (a file named from each sheet frame's title text) and print
    /// queue each frame's window through Lisp for PLOT5; DWG writes each frame's objects to its
    /// own drawing.
    /// apdu inserts the drawings of a folder side by side; fontreplace sets the font of every
    /// text style.
    /// </summary>
    class export
    {
        public void apd(string type)
        {
            string reply = "";
            if (WUtil.Call_FormSelExport_Print(type, "Entity New  ", ref reply) != DialogResult.OK) return;
            // PDF and PRINT: frame;folder;scale;orientation   DWG: frame;folder
            string[] f = reply.Split(';');
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;
            PromptPointResult c1 = ed.GetPoint(new PromptPointOptions("\nSelect first corner of plot area: ") { AllowNone = false });
            if (c1.Status != PromptStatus.OK) return;
            PromptPointResult c2 = ed.GetCorner("\nSelect second corner of plot area: ", c1.Value);
            if (c2.Status != PromptStatus.OK) return;

            List<Extents3d> frames = Frames(ed, f[0], c1.Value, c2.Value);
            if (frames.Count == 0)
            {
                Util.InfoMsg("error", "자료 없음!");
                return;
            }
            string orientation = type.Equals("DWG") ? "L" : f[3];
            export_gettext reader = new export_gettext(doc, db, ed, orientation, 1);
            Lisp lisp = new Lisp();
            Draw draw = new Draw();
            int n = 0;
            foreach (Extents3d frame in frames)
            {
                n++;
                string title = reader.get_Layer_text(frame.MinPoint, frame.MaxPoint, "*");
                if (title.Length == 0) title = UtilP.GetFileName_Current("name") + "_" + n;
                string p1 = frame.MinPoint.X + "," + frame.MinPoint.Y, p2 = frame.MaxPoint.X + "," + frame.MaxPoint.Y;
                if (type.Equals("DWG"))
                    draw.JWBlock_do(ed.SelectWindow(frame.MinPoint, frame.MaxPoint), Path.Combine(f[1], title + ".dwg"), "0", true);
                else if (type.Equals("PRINT"))
                    lisp.OpenPrint_do("", p1, p2, "1", f[2], "", "", "", orientation);
                else
                    lisp.OpenPDF_do(Path.Combine(f[1], title + ".pdf"), p1, p2, "1", f[2], "", "", "", orientation);
            }
            if (type.Equals("DWG"))
            {
                Util.InfoMsg("SUCCESS", n + " 개 생성성공!");
                return;
            }
            PLOT5 plot = new PLOT5 { pdfPreview = lisp.pdfPreview, IsPrint = type.Equals("PRINT") };
            plot.MPLOT5();
        }

        /// <summary>
        /// The sheet frames between the corners, top row first and left to right: the references of
        /// the frame block ("*": any block), or else the closed polylines on the layer of that name.
        /// </summary>
        static List<Extents3d> Frames(Editor ed, string frame, Point3d c1, Point3d c2)
        {
            PromptSelectionResult res = ed.SelectCrossingWindow(c1, c2, new SelectionFilter(new[] {
                new TypedValue((int)DxfCode.Start, "INSERT"), new TypedValue((int)DxfCode.BlockName, frame) }));
            if (res.Status != PromptStatus.OK)
                res = ed.SelectCrossingWindow(c1, c2, new SelectionFilter(new[] {
                    new TypedValue((int)DxfCode.Start, "LWPOLYLINE"), new TypedValue((int)DxfCode.LayerName, frame) }));
            List<Extents3d> frames = new List<Extents3d>();
            if (res.Status != PromptStatus.OK) return frames;
            using (Transaction tr = ed.Document.Database.TransactionManager.StartTransaction())
            {
                foreach (ObjectId id in res.Value.GetObjectIds())
                    frames.Add(((Entity)tr.GetObject(id, OpenMode.ForRead)).GeometricExtents);
            }
            return frames.OrderByDescending(e => e.MaxPoint.Y).ThenBy(e => e.MinPoint.X).ToList();
        }

        /// <summary>Inserts each drawing of the chosen folder, side by side from a picked point.</summary>
        public void apdu(string type)
        {
            string reply = "";
            if (WUtil.Call_FormSelExport_Print(type, "Entity New  ", ref reply) != DialogResult.OK) return;
            // "1_0_0;0;0;0;<folder>;<name>;1;1;0;;"
            string folder = reply.Split(';')[4];
            Editor ed = Application.DocumentManager.MdiActiveDocument.Editor;
            PromptPointResult pt = ed.GetPoint("\n삽입점 클릭: ");
            if (pt.Status != PromptStatus.OK) return;
            Point3d at = pt.Value;
            foreach (string file in Directory.GetFiles(folder, "*.dwg").OrderBy(x => x))
            {
                string name = Path.GetFileNameWithoutExtension(file);
                ObjectId id = UtilP.InsertBlock(at, file, name, 0, 0, 0);
                using (Transaction tr = id.Database.TransactionManager.StartTransaction())
                {
                    Extents3d ext = ((Entity)tr.GetObject(id, OpenMode.ForRead)).GeometricExtents;
                    at = new Point3d(ext.MaxPoint.X + (ext.MaxPoint.X - ext.MinPoint.X) * 0.1, at.Y, at.Z);
                }
            }
        }

        /// <summary>Sets the chosen font as the font of every text style of the drawing.</summary>
        public void fontreplace(string type)
        {
            string font = "";
            if (WUtil.Call_FormSelExport_Print(type, "Entity New  ", ref font) != DialogResult.OK) return;
            Database db = Application.DocumentManager.MdiActiveDocument.Database;
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                foreach (ObjectId id in (TextStyleTable)tr.GetObject(db.TextStyleTableId, OpenMode.ForRead))
                    ((TextStyleTableRecord)tr.GetObject(id, OpenMode.ForWrite)).FileName = font;
                tr.Commit();
            }
        }
    }
}
