extern alias plugin;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Xunit;

namespace Tests
{
    public class NumberEditTests
    {
        readonly Database db = new Database(true, false);
        readonly Dictionary<string, string> h = new Dictionary<string, string>();

        public NumberEditTests()
        {
            // ixderia does not run here (open = "no"): the install folder is set as its login check sets it.
            plugin::ixderia.dbconn.ExePath = PluginInstall.Prepare("no") + "BinA\\";
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                var layers = (LayerTable)tr.GetObject(db.LayerTableId, OpenMode.ForWrite);
                layers.Add(new LayerTableRecord { Name = "NUM" });
                var styles = (TextStyleTable)tr.GetObject(db.TextStyleTableId, OpenMode.ForWrite);
                styles.Add(new TextStyleTableRecord { Name = "ROMANS" });
                var space = (BlockTableRecord)tr.GetObject(db.CurrentSpaceId, OpenMode.ForWrite);
                foreach (var t in new[] { ("120", 0.0), ("4", 10.0), ("abc", 20.0), ("0", 30.0), ("1,000.5", 40.0) })
                    h[t.Item1] = space.AppendEntity(new DBText { Position = new Point3d(0, t.Item2, 0), TextString = t.Item1, Height = 3, Layer = "NUM", ColorIndex = 4 }).Handle.ToString();
                tr.Commit();
            }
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

        string Run(string input, Func<Form, bool> answer = null) => PluginTests.Run(db, input, answer);

        // The objects a run added, but for layers (APY and VUD make their layer AREA first).
        static string[] Added(string output) => output.Replace("\r", "").Split('\n').Where(l => l.StartsWith("added:") && !l.StartsWith("added:   LAYER")).ToArray();

        // Answers FormOption: sets its boxes by name and presses OK.
        static Func<Form, bool> Option(params (string box, string value)[] values) => f =>
        {
            foreach (var v in values)
            {
                Control c = Dialogs.Get<Control>(f, v.box);
                if (c is CheckBox cb) cb.Checked = v.value == "1";
                else if (c is NumericUpDown n) n.Value = decimal.Parse(v.value);
                else c.Text = v.value;
            }
            Dialogs.Click(f, "btnOk_Click");
            return true;
        };

        [Fact]
        public void Divide_places_the_quotient_like_the_last_picked_text_and_keeps_the_decimals()
        {
            string output = Run("/\n2\n" + h["120"] + "\n" + h["4"] + "\n50,50\n*cancel*\n");

            string added = Added(output).Single();
            Assert.Contains("TEXT\t", added);
            Assert.Contains("layer=NUM\tcolor=4", added);
            Assert.Contains("align=50,50,0\thmode=TextRight", added);
            Assert.Contains("height=3\t", added);
            Assert.EndsWith("text=30.00", added);
            Assert.Equal("2", plugin::ixderia.Util.read_ini("SHORT", "sosu", "", 32, plugin::ixderia.dbconn.ExePath + "optutil.ini").ToString());
        }

        [Fact]
        public void The_number_filter_refuses_a_text_without_digits_and_a_zero_divisor_places_nothing()
        {
            Assert.Contains("오류입니다.", Run("/\n2\n" + h["abc"] + "\n" + h["4"] + "\n*cancel*\n"));
            Assert.Empty(Added(Run("/\n2\n" + h["120"] + "\n" + h["0"] + "\n*cancel*\n")));
            Assert.EndsWith("text=1000.5", Added(Run("-\n1\n" + h["1,000.5"] + "\n" + h["0"] + "\n5,5\n*cancel*\n")).DefaultIfEmpty("").Single());
        }

        [Fact]
        public void Plus_and_times_place_the_sum_and_the_product_of_the_selection()
        {
            Assert.EndsWith("text=124", Added(Run("+\n0\n" + h["120"] + " " + h["4"] + "\n5,5\n\n")).Single());
            Assert.EndsWith("text=480", Added(Run("*\n0\n" + h["120"] + " " + h["4"] + "\n5,5\n\n")).Single());
        }
    
        [Fact]
        public void Z0_brings_lines_and_3d_polylines_to_z0_and_lifts_others_by_their_lowest_point()
        {
            string line = Add(new Line(new Point3d(0, 0, 5), new Point3d(10, 0, 7)));
            string poly = "F00";
            PluginTests.AddLines(db, "POLYLINE\thandle=F00\tlayer=0\tvertices=0,0,3 5,5,4");
            string circle = Add(new Circle(new Point3d(0, 0, 2), Vector3d.ZAxis, 1));

            string output = Run("Z0\n" + line + " " + poly + " " + circle + "\n");

            var d = HostSession.Describe(db);
            Assert.Contains("start=0,0,0\tend=10,0,0", d[line]);
            Assert.Contains("vertices=0,0,0 5,5,0", d[poly]);
            Assert.Contains("center=0,0,0", d[circle]);
        }

        [Fact]
        public void Br_jl_and_jc_break_join_and_close()
        {
            string line = Add(new Line(new Point3d(0, 0, 0), new Point3d(100, 0, 0)) { Layer = "NUM" });
            Assert.Equal(new[] { "start=0,0,0\tend=20,0,0", "start=40,0,0\tend=100,0,0" },
                Added(Run("br\n" + line + "\n20,0\n40,0\n")).Select(a => a.Substring(a.IndexOf("start="))).ToArray());

            string a1 = Add(new Line(new Point3d(0, 10, 0), new Point3d(10, 10, 0)) { Layer = "NUM", ColorIndex = 2, Linetype = "Continuous" });
            string a2 = Add(new Line(new Point3d(12, 10, 0), new Point3d(30, 10, 0)));
            string joined = Added(Run("jl\n" + a1 + " " + a2 + "\n")).Single();
            Assert.Contains("layer=NUM\tcolor=2\tlinetype=Continuous\tstart=0,10,0\tend=30,10,0", joined);
            // Of three lines in a row, the first two are joined once and the third is left.
            string[] row = { Add(new Line(new Point3d(0, 20, 0), new Point3d(10, 20, 0))), Add(new Line(new Point3d(12, 20, 0), new Point3d(20, 20, 0))),
                Add(new Line(new Point3d(22, 20, 0), new Point3d(30, 20, 0))) };
            string output = Run("jl\n" + string.Join(" ", row) + "\n");
            Assert.Contains("start=0,20,0\tend=20,20,0", Added(output).Single());
            Assert.DoesNotContain("ALERT", output);
            Assert.Contains("start=22,20,0", HostSession.Describe(db)[row[2]]);

            string arc = "F10";
            PluginTests.AddLines(db, "ARC\thandle=F10\tlayer=NUM\tcenter=5,5,0\tradius=3\tstart=0\tend=3.14159265358979");
            string circle = Added(Run("jc\n" + arc + "\n")).Single();
            Assert.Contains("CIRCLE\t", circle);
            Assert.Contains("layer=NUM\tcolor=BYLAYER", circle);
            Assert.Contains("center=5,5,0\tradius=3", circle);
        }

        [Fact]
        public void Cs_and_ct_change_the_style_and_the_text_of_the_selection()
        {
            string styled = Add(new DBText { Position = new Point3d(0, 50, 0), TextString = "model", Height = 3 });
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                db.TryGetObjectId(new Handle(Convert.ToInt64(styled, 16)), out ObjectId id);
                ((DBText)tr.GetObject(id, OpenMode.ForWrite)).TextStyleId = ((TextStyleTable)tr.GetObject(db.TextStyleTableId, OpenMode.ForRead))["ROMANS"];
                tr.Commit();
            }
            Run("CS\n" + h["120"] + "\n" + styled + "\n");
            Assert.Contains("style=ROMANS", HostSession.Describe(db)[h["120"]]);

            Run("CS\n" + h["4"] + "\n*cancel*\n", Option(("text1", "ROMANS")));
            Assert.Contains("style=ROMANS", HostSession.Describe(db)[h["4"]]);

            string mtext = Add(new MText { Location = new Point3d(0, 60, 0), Contents = "old plan" });
            Run("CT\n" + h["abc"] + " " + mtext + "\n", Option(("text1", "b"), ("text2", "B")));
            Assert.EndsWith("text=aBc", HostSession.Describe(db)[h["abc"]]);
            Run("CT\n" + mtext + "\n", Option(("text1", "old"), ("text2", "new")));
            Assert.EndsWith("text=new plan", HostSession.Describe(db)[mtext]);
        }

        [Fact]
        public void Apy_writes_the_area_in_m2_and_pyeong_and_vud_turns_m2_texts_into_pyeong()
        {
            var square = new Polyline();
            int n = 0;
            foreach (var p in new[] { (0, 0), (10000, 0), (10000, 10000), (0, 10000) }) square.AddVertexAt(n++, new Point2d(p.Item1, p.Item2), 0, 0, 0);
            string sq = Add(square);

            string[] added = Added(Run("APY\n" + sq + "\n500,500\n*cancel*\n", Option(("decM2", "1"), ("sufM2", "m2"), ("decPy", "2"), ("sufPy", "py"))));

            Assert.Equal(2, added.Length);
            Assert.Contains("layer=AREA", added[0]);
            Assert.EndsWith("text=100.0m2", added[0]);
            Assert.EndsWith("text=30.25py", added[1]);

            string m2 = Add(new DBText { Position = new Point3d(0, 70, 0), TextString = "100", Height = 3 });
            Run("VUD\n2\n" + m2 + "\n");
            Assert.EndsWith("text=30.25", HostSession.Describe(db)[m2]);
        }

        [Fact]
        public void By_and_c1_to_c4_send_autocads_own_commands()
        {
            string by = Run("by\n" + h["120"] + "\n");
            Assert.Contains("Command: _.CHANGE", by);
            Assert.Contains("Command: lt\nCommand: bylayer\nCommand: c\nCommand: bylayer", by.Replace("\r", ""));

            string c = Run("C1\nC2\nC3\nC4\n");
            Assert.Equal(4, c.Replace("\r", "").Split('\n').Count(l => l == "Command: _.OSNAP"));
            Assert.Contains("Command: int,mid,cen,end,node", c);
        }

        [Fact]
        public void Esc_or_an_empty_selection_at_the_first_prompt_changes_nothing()
        {
            string output = Run("/\n*cancel*\n*cancel*\n+\n2\n\nZ0\n\nbr\n*cancel*\njl\n\njc\n\nCS\n\nCT\n\nVUD\n2\n\nby\n\n");

            Assert.Empty(Added(output));
            Assert.DoesNotContain("changed:", output);
            Assert.DoesNotContain("erased:", output);
        }
    }
}
