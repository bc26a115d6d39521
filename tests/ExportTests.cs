extern alias plugin;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Xunit;

namespace Tests
{
    public class ExportTests
    {
        // Two sheet frames (block FRAME, 420 x 297) at x 0 and 500, each with its title and a line.
        readonly Database db = new Database(true, false);
        readonly string folder = Repo.TempDir();
        readonly StringWriter output = new StringWriter();

        public ExportTests()
        {
            // The profile's plot configurations as setup installs them.
            SetupWorld.CadProfile(Path.Combine(Repo.Root, "001_CADSetup/Plotters"));
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                ObjectId frame = PluginTests.Frame(tr, db, 420, 297);
                var space = (BlockTableRecord)tr.GetObject(db.CurrentSpaceId, OpenMode.ForWrite);
                foreach (var s in new[] { (0.0, "SHEET-1"), (500.0, "SHEET-2") })
                {
                    space.AppendEntity(new BlockReference(new Point3d(s.Item1, 0, 0), frame));
                    space.AppendEntity(new DBText { Position = new Point3d(s.Item1 + 300, 20, 0), TextString = s.Item2, Height = 5 });
                    space.AppendEntity(new Line(new Point3d(s.Item1 + 10, 100, 0), new Point3d(s.Item1 + 200, 100, 0)));
                }
                tr.Commit();
            }
            Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument = new Document(db, "plan.dwg");
            HostSession.Output = output;
            plugin::ixderia.dbconn.ExePath = Repo.TempDir() + "/";
        }

        // Runs the export (as Main does once the licence check passes), the dialog answered by the test.
        List<string> Export(Action export, string input, params (string box, string value)[] values)
        {
            HostSession.Input = new StringReader(input);
            var alerts = new List<string>();
            Dialogs.Answer(export, f =>
            {
                if (Dialogs.IsMessageBox(f)) { alerts.Add(Dialogs.Text(f)); f.Close(); }
                else if (f is plugin::ixderia.OkCancelForm || f is plugin::ixderia.FormSelExport_union)
                {
                    foreach (var v in values) Dialogs.Get<Control>(f, v.box).Text = v.value;
                    Dialogs.Click(f, "btnOk_Click");
                }
                return true;
            });
            return alerts;
        }

        [Fact]
        public void Pdf_plots_each_frame_to_a_file_named_from_its_title()
        {
            Export(() => new plugin::ixderia.export().apd("PDF"), "-10,-10\n1000,400\n", ("eFrame", "FRAME"), ("eFolder", folder), ("eScale", "FIT"), ("eOrient", "L"));

            Assert.DoesNotContain("** ALERT", output.ToString());
            string[] sheet1 = File.ReadAllLines(Path.Combine(folder, "SHEET-1.pdf"));
            Assert.Contains("device=ALNONO DWG To PDF.pc3", sheet1);
            Assert.Contains("media=UserDefinedMetric (420.00 x 297.00MM)_1", sheet1);
            Assert.Contains("window=0,0 420,297", sheet1);
            Assert.Contains("scale=ScaleToFit", sheet1);
            Assert.Single(sheet1.Where(l => l.StartsWith("LINE\t")));
            Assert.Contains("window=500,0 920,297", File.ReadAllLines(Path.Combine(folder, "SHEET-2.pdf")));
        }

        [Fact]
        public void Print_sends_the_frames_to_the_device_without_files()
        {
            Export(() => new plugin::ixderia.export().apd("PRINT"), "-10,-10\n1000,400\n", ("eFrame", "FRAME"), ("eScale", "1=50"), ("eOrient", "L"));

            string[] pages = output.ToString().Replace("\r", "").Split('\n');
            Assert.Equal(2, pages.Count(l => l == "PLOT"));
            Assert.Contains("scale=1:50", pages);
            Assert.Contains("rotation=Degrees090", pages);
            Assert.Empty(Directory.GetFiles(folder));
        }

        [Fact]
        public void PrintTest1_plots_model_spaces_fixed_window_at_1_to_50()
        {
            string cwd = Environment.CurrentDirectory;
            Environment.CurrentDirectory = folder;
            try { Assert.Contains("Plotted: c:\\1\\temp.pdf", PluginTests.Run(db, "PrintTest1\n")); }
            finally { Environment.CurrentDirectory = cwd; }

            string[] page = File.ReadAllLines(Path.Combine(folder, "c:/1/temp.pdf"));
            Assert.Contains("layout=Model", page);
            Assert.Contains("scale=1:50.2", page);
            Assert.Equal(2, page.Count(l => l.StartsWith("LINE\t")));
        }

        [Fact]
        public void Dwg_writes_each_frames_objects_to_a_drawing_named_from_its_title()
        {
            Export(() => new plugin::ixderia.export().apd("DWG"), "-10,-10\n1000,400\n", ("eFrame", "FRAME"), ("eFolder", folder));

            Assert.Contains("** ALERT: SUCCESS 2 개 생성성공!", output.ToString());
            string[] sheet2 = File.ReadAllLines(Path.Combine(folder, "SHEET-2.dwg"));
            Assert.Contains(sheet2, l => l.StartsWith("TEXT\t") && l.EndsWith("text=SHEET-2"));
            Assert.Single(sheet2.Where(l => l.StartsWith("INSERT\t")));
        }

        [Fact]
        public void Dwgu_inserts_the_folders_drawings_side_by_side()
        {
            Export(() => new plugin::ixderia.export().apd("DWG"), "-10,-10\n1000,400\n", ("eFrame", "FRAME"), ("eFolder", folder));

            Export(() => new plugin::ixderia.export().apdu("DWGU"), "0,-1000\n", ("eFolder", folder));

            var inserts = HostSession.Describe(db).Values.Where(l => l.StartsWith("INSERT\t") && l.Contains("block=SHEET-")).ToList();
            Assert.Equal(2, inserts.Count);
            Assert.Contains("position=0,-1000,0", inserts.First(l => l.Contains("block=SHEET-1")));
            Assert.DoesNotContain("position=0,-1000,0", inserts.First(l => l.Contains("block=SHEET-2")));
        }

        [Fact]
        public void Ap_fontreplace_sets_the_font_of_every_text_style()
        {
            Export(() => PluginTests.Run(db, "ap_fontreplace\n"), "", ("eFont", "malgun.ttf"));

            Assert.All(HostSession.Describe(db).Values.Where(l => l.StartsWith("STYLE\t")), l => Assert.Contains("font=malgun.ttf", l));
        }

        [Fact]
        public void Cancel_or_esc_writes_nothing()
        {
            HostSession.Input = new StringReader("");
            Dialogs.Answer(() => new plugin::ixderia.export().apd("PDF"), f => { f.Close(); return true; });
            Export(() => new plugin::ixderia.export().apd("DWG"), "*cancel*\n", ("eFrame", "FRAME"), ("eFolder", folder));

            Assert.Empty(Directory.GetFiles(folder));
        }

        [Fact]
        public void The_exports_need_the_licence()
        {
            string result = PluginTests.Run(db, "ap_pdf\nap_dwg\nap_print\nap_dwgu\n");

            Assert.Equal(4, result.Replace("\r", "").Split('\n').Count(l => l == "** ALERT: 알림 관리자오트플롯에서 로그인을 하셔야 사용할수 있습니다."));
            Assert.DoesNotContain("added:", result);
        }

        [Fact]
        public void Mplot5_typed_with_nothing_queued_plots_no_page()
        {
            Assert.DoesNotContain("layout=", PluginTests.Run(db, "MPLOT5\n"));
        }

        [Fact]
        public void Mplot5_run_twice_plots_each_frames_window_both_times()
        {
            string pdf = Path.Combine(folder, "SHEET-1.pdf");
            var plot = new plugin::ixderia.PLOT5 { pdfPreview = { "0,0;420,297;FIT;" + pdf + ";L;0;" } };

            foreach (int run in new[] { 1, 2 })
            {
                File.Delete(pdf);
                Assert.Empty(Export(plot.MPLOT5, ""));
                Assert.Contains("window=0,0 420,297", File.ReadAllLines(pdf));
            }
        }

        [Fact]
        public void The_title_of_a_frame_reads_its_texts_top_row_first_then_left_to_right()
        {
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                var space = (BlockTableRecord)tr.GetObject(db.CurrentSpaceId, OpenMode.ForWrite);
                space.AppendEntity(new DBText { Position = new Point3d(100, 40, 0), TextString = "B", Height = 5 });
                // A text at B's place (rounded to whole units) is read once, as B.
                space.AppendEntity(new DBText { Position = new Point3d(100.3, 40.2, 0), TextString = "B2", Height = 5 });
                space.AppendEntity(new DBText { Position = new Point3d(50, 40, 0), TextString = "A", Height = 5 });
                tr.Commit();
            }
            Document doc = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;

            string title = new plugin::ixderia.export_gettext(doc, db, doc.Editor, "L", 2).get_Layer_text(new Point3d(0, 0, 0), new Point3d(420, 297, 0), "*");

            Assert.Equal("A B SHEET-1", title);
        }
    }
}
