extern alias plugin;
using System.IO;
using System.Linq;
using System;
using AcadHost;
using Microsoft.Win32;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Xunit;

namespace Tests
{
    public class PluginTests
    {
        // A drawing with the layers 0, WALL (current), TEXT and DIM and a line on each.
        static Database Drawing()
        {
            var db = new Database(true, false);
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                var layers = (LayerTable)tr.GetObject(db.LayerTableId, OpenMode.ForWrite);
                var space = (BlockTableRecord)tr.GetObject(db.CurrentSpaceId, OpenMode.ForWrite);
                foreach (string name in new[] { "WALL", "TEXT", "DIM" })
                    layers.Add(new LayerTableRecord { Name = name, Color = Color.FromColorIndex(ColorMethod.ByAci, 3) });
                foreach (string name in new[] { "0", "WALL", "TEXT", "DIM" })
                    space.AppendEntity(new Line(new Point3d(0, 0, 0), new Point3d(10, 0, 0)) { Layer = name });
                db.Clayer = layers["WALL"];
                tr.Commit();
            }
            return db;
        }

        // Runs the host's loop on the input, as the host program does, and gives its output; the
        // windows it opens go to answer (by default, a message box is closed).
        internal static string Run(Database db, string input, Func<System.Windows.Forms.Form, bool> answer = null)
        {
            var output = new StringWriter();
            HostSession.Input = new StringReader(input);
            HostSession.Output = output;
            Application.DocumentManager.MdiActiveDocument = new Document(db, "test.dwg");
            var host = new Host(typeof(plugin::ixderia.Commands2).Assembly);
            host.Initialize();
            Dialogs.Answer(host.Loop, answer ?? (f => { if (Dialogs.IsMessageBox(f)) f.Close(); return true; }));
            return output.ToString();
        }

        // Adds entities, given as lines of the drawing file format with their handles, to model space:
        // the drawing is saved and read back, as the plug-in reads drawings.
        internal static void AddLines(Database db, params string[] entities)
        {
            string file = Path.Combine(Repo.TempDir(), "drawing.dwg");
            db.SaveAs(file, DwgVersion.Current);
            var lines = File.ReadAllLines(file).ToList();
            lines.InsertRange(lines.FindIndex(l => l.Contains("name=*Model_Space")) + 1, entities);
            File.WriteAllLines(file, lines);
            db.ReadDwgFile(file, FileOpenMode.OpenForReadAndAllShare, false, "");
        }

        // A sheet frame block, FRAME: a w x h rectangle.
        internal static ObjectId Frame(Transaction tr, Database db, double w, double h)
        {
            var frame = new BlockTableRecord { Name = "FRAME" };
            ((BlockTable)tr.GetObject(db.BlockTableId, OpenMode.ForWrite)).Add(frame);
            var outline = new Polyline();
            int n = 0;
            foreach (var p in new[] { (0, 0), (w, 0), (w, h), (0, h) }) outline.AddVertexAt(n++, new Point2d(p.Item1, p.Item2), 0, 0, 0);
            frame.AppendEntity(outline);
            return frame.ObjectId;
        }

        static string[] Locked(Database db)
        {
            using (Transaction tr = db.TransactionManager.StartTransaction())
                return ((LayerTable)tr.GetObject(db.LayerTableId, OpenMode.ForRead)).Cast<ObjectId>()
                    .Select(id => (LayerTableRecord)tr.GetObject(id, OpenMode.ForRead)).Where(l => l.IsLocked).Select(l => l.Name).ToArray();
        }

        [Fact]
        public void LL_locks_every_layer_but_the_current_one_and_0_and_UL_unlocks_them()
        {
            Database db = Drawing();

            Assert.Contains("changed: LAYER\thandle=", Run(db, "LL\n"));
            Assert.Equal(new[] { "TEXT", "DIM" }, Locked(db));

            Run(db, "UL\n");
            Assert.Empty(Locked(db));
        }

        [Fact]
        public void Lu11_prints_its_message()
        {
            Assert.Equal("Command: lu11\nHello World NEO  lineunit  quavanex!!!\n", Run(Drawing(), "lu11\n").Replace("\r", ""));
        }

        [Fact]
        public void Ixderia_runs_the_login_check_on_a_prepared_install_and_trusts_an_install_of_today()
        {
            string bin = PluginInstall.Prepare() + "BinA\\";
            Registry.CurrentUser.CreateSubKey(@"SOFTWARE\ixderia").SetValue("installdt", DateTime.Now.ToString("yyyy-MM-dd"));
            plugin::ixderia.dbconn.Authok = false;
            Database db = Drawing();

            string output = Run(db, "ixderia\n");

            Assert.Contains("Hello Autocad Cad alnono!", output);
            Assert.Equal((short)3, Convert.ToInt16(Application.GetSystemVariable("CMDINPUTHISTORYMAX")));
            Assert.Contains((bin + "ixderian.cuix").ToLower(), File.ReadAllText(Application.GetSystemVariable("MENUNAME") + ".cuix"));
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                var layers = (LayerTable)tr.GetObject(db.LayerTableId, OpenMode.ForRead);
                Assert.All(new[] { "DIM", "AREA", "LED", "TEX", "ASLAYER", "ASLAYER2", "BLOCKSCAN", "BLOCKMAKE" }, name => Assert.True(layers.Has(name)));
            }
            Assert.Contains("Command: (load ", output);
            Assert.Equal("2024", plugin::ixderia.dbconn.CadVer);
            Assert.True(plugin::ixderia.dbconn.Authok);
        }
    }
}
