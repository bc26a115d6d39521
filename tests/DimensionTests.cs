extern alias plugin;
using System;
using System.Linq;
using System.Windows.Forms;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Xunit;

namespace Tests
{
    public class DimensionTests
    {
        // An install with the plug-in's block drawings, after ixderia; the current layer is WALL.
        readonly Database db = new Database(true, false);
        readonly string ini;

        public DimensionTests()
        {
            ini = PluginInstall.Prepare() + "BinA/optutil.ini";
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                var layers = (LayerTable)tr.GetObject(db.LayerTableId, OpenMode.ForWrite);
                db.Clayer = layers.Add(new LayerTableRecord { Name = "WALL" });
                tr.Commit();
            }
            PluginTests.Run(db, "ixderia\n");
        }

        string Run(string input, Func<Form, bool> answer = null) => PluginTests.Run(db, input, answer ?? (f => { f.Close(); return true; }));

        static string[] Added(string output, string kind) =>
            output.Replace("\r", "").Split('\n').Where(l => l.StartsWith("added:   " + kind + "\t")).ToArray();

        string Current() => ((SymbolTableRecord)db.Clayer.GetType().GetField("obj", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(db.Clayer)).Name;

        // Answers a settings dialog: its boxes by key, then OK (or the given button).
        static Func<Form, bool> Settings(string button, params (string key, string value)[] values) => f =>
        {
            if (!(f is plugin::ixderia.IniOptionsForm o)) { f.Close(); return true; }
            foreach (var v in values) Dialogs.Get<System.Collections.Generic.Dictionary<string, TextBox>>(o, "boxes")[v.key].Text = v.value;
            if (button == null) o.btnOk_Click(null, null);
            else f.Controls.OfType<Button>().First(b => b.Text == button).PerformClick();
            return true;
        };

        [Fact]
        public void Sdr_chains_dimensions_on_dim_and_adds_the_overall_one_further_out()
        {
            string output = Run("sdr\nH\n0,0\n100,0\n50,-20\n250,0\n\nD\n");

            string[] dims = Added(output, "DIMENSION");
            Assert.Equal(3, dims.Length);
            Assert.All(dims, d => Assert.Contains("layer=DIM", d));
            Assert.All(dims, d => Assert.Contains("style=sasacdim", d));
            Assert.Contains("xline1=100,0,0\txline2=250,0,0", dims[1]);
            Assert.Contains("xline1=0,0,0\txline2=250,0,0", dims[2]);
            Assert.Equal("WALL", Current());
        }

        [Fact]
        public void Sds_saves_the_dialog_and_numbers_each_measured_point()
        {
            string output = Run("sds\nH\n0,0\n100,0\n50,-20\n\nS\n",
                Settings(null, ("dds_bbd", "1"), ("bbd_dec1", "A1"), ("dds_sacle", "50")));

            Assert.Equal("A1", plugin::ixderia.Util.read_ini("FormDDS", "bbd_dec1", "", 32, ini).ToString());
            Assert.Contains("dimscale=50", Added(output, "DIMENSION").Single());
            Assert.Equal(new[] { "A1", "A2" }, Added(output, "TEXT").Select(t => t.Substring(t.IndexOf("text=") + 5)).ToArray());
            Assert.All(Added(output, "TEXT"), t => Assert.Contains("layer=TEX", t));
        }

        [Fact]
        public void Sds_abort_takes_the_scale_from_a_picked_block()
        {
            string block;
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                var bt = (BlockTable)tr.GetObject(db.BlockTableId, OpenMode.ForWrite);
                var frame = new BlockTableRecord { Name = "FRAME" };
                bt.Add(frame);
                frame.AppendEntity(new Line(Point3d.Origin, new Point3d(10, 10, 0)));
                block = ((BlockTableRecord)tr.GetObject(db.CurrentSpaceId, OpenMode.ForWrite))
                    .AppendEntity(new BlockReference(Point3d.Origin, bt["FRAME"]) { ScaleFactors = new Scale3d(30) }).Handle.ToString();
                tr.Commit();
            }

            Run("sds\n" + block + "\n*cancel*\n", Settings("블록축척"));

            Assert.Equal("30", plugin::ixderia.Util.read_ini("FormDDS", "dds_sacle", "", 32, ini).ToString());
        }

        [Fact]
        public void Du_dh_and_dc_change_the_selected_dimensions_only()
        {
            // A dimension whose text was moved away from its default place.
            string dim = "F00";
            PluginTests.AddLines(db, "DIMENSION\thandle=F00\tlayer=DIM\tdimtype=rotated\trotation=0\txline1=0,0,0\txline2=100,0,0\tdimline=50,-20,0\ttextpos=70,-30,0");
            plugin::ixderia.Util.add_ini("FormDDS", "dds_sacle", "50", ini);

            Run("du\nall\n");
            Assert.Contains("dimscale=50", HostSession.Describe(db)[dim]);
            Run("dh\nall\n");
            Assert.DoesNotContain("textpos=", HostSession.Describe(db)[dim]);
            Run("dc\nall\n2 x 50\n");
            Assert.Contains("text=2 x 50\t", HostSession.Describe(db)[dim]);
            Run("dc\nall\n\n");
            Assert.Contains("text=\t", HostSession.Describe(db)[dim]);

            string other = Add(new Line(Point3d.Origin, new Point3d(1, 1, 0)));
            string before = HostSession.Describe(db)[other];
            Run("du\n" + other + "\ndc\n" + other + "\nX\n");
            Assert.Equal(before, HostSession.Describe(db)[other]);
        }

        // How many entities of the type model space holds (block definitions aside).
        int Space<T>() where T : Entity
        {
            using (Transaction tr = db.TransactionManager.StartTransaction())
                return ((BlockTableRecord)tr.GetObject(db.CurrentSpaceId, OpenMode.ForRead)).Cast<ObjectId>().Count(id => tr.GetObject(id, OpenMode.ForRead) is T);
        }

        string Add(Entity e)
        {
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                string handle = ((BlockTableRecord)tr.GetObject(db.CurrentSpaceId, OpenMode.ForWrite)).AppendEntity(e).Handle.ToString();
                tr.Commit();
                return handle;
            }
        }

        string[] Bubbles(string code)
        {
            string output = Run("BBD\n0,0\n100,0\n200,0\n300,0\n\n", Settings(null, ("bbd_dec1", code)));
            return Added(output, "TEXT").Select(t => t.Substring(t.IndexOf("text=") + 5)).ToArray();
        }

        [Fact]
        public void Bbd_numbers_a_bubble_per_point_by_the_start_code_rules()
        {
            string output = Run("BBD\n0,0\n100,0\n200,5\n\n", Settings(null, ("bbd_dec1", "A1")));
            Assert.Equal(2, Space<Circle>());
            Assert.Equal(new[] { "A1", "A2" }, Added(output, "TEXT").Select(t => t.Substring(t.IndexOf("text=") + 5)));
            Assert.All(Added(output, "TEXT"), t => Assert.Contains("layer=TEX", t));
            // Each number stands inside its bubble's circle.
            Func<string, string, double[]> xyz = (line, key) => line.Split('\t').First(p => p.StartsWith(key + "=")).Substring(key.Length + 1).Split(',').Select(double.Parse).ToArray();
            Assert.All(Added(output, "TEXT"), t => Assert.Contains(Added(output, "CIRCLE"), c =>
                Math.Abs(xyz(c, "center")[0] - xyz(t, "align")[0]) < 1 && Math.Abs(xyz(c, "center")[1] - xyz(t, "align")[1]) < 1));

            Assert.Equal(new[] { "5", "6", "7" }, Bubbles("5"));
            Assert.Equal(new[] { "B", "C", "D" }, Bubbles("B"));
            Assert.Empty(Bubbles("ABC"));
        }

        [Fact]
        public void Led_draws_the_leader_its_texts_and_leaves_no_temporary_lines()
        {
            string output = Run("LED\n0,0\n20,20\n50,20\nfirst line\nsecond line\n\n", Settings(null));

            Assert.Single(Added(output, "INSERT").Where(i => i.Contains("layer=LED")));
            Assert.Contains("vertices=0,0,0,0,0 20,20,0,0,0", Added(output, "LWPOLYLINE").Single());
            Assert.Equal(new[] { "first line", "second line" }, Added(output, "TEXT").Select(t => t.Substring(t.IndexOf("text=") + 5)).ToArray());
            Assert.DoesNotContain(HostSession.Describe(db).Values, l => l.StartsWith("LINE\t"));
        }

        [Fact]
        public void Led_esc_at_a_later_point_leaves_nothing_and_at_the_text_ends_the_texts()
        {
            string output = Run("LED\n0,0\n*cancel*\nLED\n0,0\n20,20\n*cancel*\n", Settings(null));
            Assert.Empty(Added(output, "LWPOLYLINE"));
            Assert.DoesNotContain(HostSession.Describe(db).Values, l => l.StartsWith("LINE\t"));

            output = Run("LED\n0,0\n20,20\n50,20\nfirst line\n*cancel*\n", Settings(null));
            Assert.Contains("vertices=0,0,0,0,0 20,20,0,0,0", Added(output, "LWPOLYLINE").Single());
            Assert.Equal("first line", Added(output, "TEXT").Single().Split('=').Last());
            Assert.DoesNotContain(HostSession.Describe(db).Values, l => l.StartsWith("LINE\t"));
        }

        [Fact]
        public void Esc_at_the_first_prompt_adds_nothing_and_restores_the_layer()
        {
            string output = Run("sdr\n*cancel*\nBBD\n*cancel*\nLED\n*cancel*\n", Settings(null));

            Assert.Empty(new[] { "DIMENSION", "TEXT", "INSERT", "LWPOLYLINE" }.SelectMany(k => Added(output, k)));
            Assert.Equal(0, Space<Entity>());
            Assert.Equal("WALL", Current());
        }
    }
}
