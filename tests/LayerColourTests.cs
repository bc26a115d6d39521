extern alias plugin;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Xunit;

namespace Tests
{
    public class LayerColourTests
    {
        // Layers 0, WALL (current, red), TEXT (green), DIM (yellow); on each a ByLayer line, and a
        // blue line on DIM. The handles by name: the layer's name, or "blue".
        readonly Database db = new Database(true, false);
        readonly Dictionary<string, string> h = new Dictionary<string, string>();

        public LayerColourTests()
        {
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                var layers = (LayerTable)tr.GetObject(db.LayerTableId, OpenMode.ForWrite);
                var space = (BlockTableRecord)tr.GetObject(db.CurrentSpaceId, OpenMode.ForWrite);
                foreach (var l in new[] { ("WALL", 1), ("TEXT", 3), ("DIM", 2) })
                    layers.Add(new LayerTableRecord { Name = l.Item1, Color = Color.FromColorIndex(ColorMethod.ByAci, (short)l.Item2) });
                foreach (string name in new[] { "0", "WALL", "TEXT", "DIM" })
                    h[name] = space.AppendEntity(new Line(new Point3d(0, 0, 0), new Point3d(10, 0, 0)) { Layer = name }).Handle.ToString();
                h["blue"] = space.AppendEntity(new Line(new Point3d(0, 5, 0), new Point3d(10, 5, 0)) { Layer = "DIM", ColorIndex = 5 }).Handle.ToString();
                db.Clayer = layers["WALL"];
                tr.Commit();
            }
            PluginTests.Run(db, "ixderia\n");
        }

        string Run(string input, System.Func<Form, bool> answer = null) => PluginTests.Run(db, input, answer);

        T Get<T>(string handle) where T : DBObject
        {
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                db.TryGetObjectId(new Handle(long.Parse(handle, System.Globalization.NumberStyles.HexNumber)), out ObjectId id);
                return (T)tr.GetObject(id, OpenMode.ForRead);
            }
        }

        string[] Off()
        {
            using (Transaction tr = db.TransactionManager.StartTransaction())
                return ((LayerTable)tr.GetObject(db.LayerTableId, OpenMode.ForRead)).Cast<ObjectId>()
                    .Select(id => (LayerTableRecord)tr.GetObject(id, OpenMode.ForRead)).Where(l => l.IsOff).Select(l => l.Name).OrderBy(n => n).ToArray();
        }

        // Every layer but those given, sorted: ixderia may have added the plug-in's layers.
        string[] AllBut(params string[] names)
        {
            using (Transaction tr = db.TransactionManager.StartTransaction())
                return ((LayerTable)tr.GetObject(db.LayerTableId, OpenMode.ForRead)).Cast<ObjectId>()
                    .Select(id => ((LayerTableRecord)tr.GetObject(id, OpenMode.ForRead)).Name).Except(names).OrderBy(n => n).ToArray();
        }

        string[] Hidden() => h.Where(x => !Get<Entity>(x.Value).Visible).Select(x => x.Key).OrderBy(n => n).ToArray();

        // Checks the named items of the dialog's list and presses its OK.
        static System.Func<Form, bool> Choose(params string[] items) => f =>
        {
            if (Dialogs.IsMessageBox(f)) { f.Close(); return true; }
            var list = f.Controls.OfType<CheckedListBox>().First();
            for (int i = 0; i < list.Items.Count; i++) list.SetItemChecked(i, items.Contains(list.Items[i].ToString()));
            Dialogs.Click(f, "btnOk_Click");
            return true;
        };

        [Fact]
        public void Le_switches_off_every_layer_but_those_of_the_picked_objects()
        {
            Run("le\n" + h["WALL"] + "\n");

            Assert.Equal(AllBut("WALL"), Off());
        }

        [Fact]
        public void Lf_switches_off_the_layers_of_the_picked_objects()
        {
            Run("lf\n" + h["TEXT"] + " " + h["blue"] + "\n");

            Assert.Equal(new[] { "DIM", "TEXT" }, Off());
        }

        [Fact]
        public void Lo_switches_on_the_layers_chosen_from_those_switched_off()
        {
            Run("le\n" + h["WALL"] + "\nlo\n", Choose("TEXT"));

            Assert.Equal(AllBut("WALL", "TEXT"), Off());
            Assert.Equal(AllBut("WALL", "TEXT"), plugin::ixderia.pubvar.listleo.OrderBy(n => n));

            Run("ixderia\n");
            Assert.Empty(plugin::ixderia.pubvar.listleo);
        }

        [Fact]
        public void Lo_without_switched_off_layers_says_so()
        {
            string output = Run("lo\n");

            Assert.Contains("OFF 된 레이어가 없습니다.", output);
        }

        [Fact]
        public void Lc_moves_the_selection_to_the_picked_layer_or_the_chosen_one()
        {
            Run("lc\n" + h["0"] + " " + h["WALL"] + "\n" + h["DIM"] + "\n");
            Assert.Equal("DIM", Get<Entity>(h["WALL"]).Layer);

            Run("lc\n" + h["WALL"] + "\n\n", f =>
            {
                var list = f.Controls.OfType<ListBox>().First();
                list.SelectedItem = "TEXT";
                Dialogs.Click(f, "btnOk_Click");
                return true;
            });
            Assert.Equal(new[] { "DIM", "TEXT" }, new[] { Get<Entity>(h["0"]).Layer, Get<Entity>(h["WALL"]).Layer });
        }

        [Fact]
        public void Scc_gives_the_selection_the_picked_colour_or_the_chosen_one()
        {
            Run("scc\n" + h["0"] + "\n" + h["TEXT"] + "\n");
            Assert.Equal(3, Get<Entity>(h["0"]).ColorIndex);

            Run("scc\n" + h["0"] + "\n\n", f =>
            {
                f.Controls.OfType<NumericUpDown>().First().Value = 6;
                f.Controls.OfType<Button>().First(b => b.DialogResult == DialogResult.OK).PerformClick();
                return true;
            });
            Assert.Equal(6, Get<Entity>(h["0"]).ColorIndex);
        }

        [Fact]
        public void Sce_scf_and_sco_hide_and_show_by_effective_colour()
        {
            // The ByLayer line on TEXT counts as green (3), the blue line on DIM as blue (5).
            Run("sce\n" + h["TEXT"] + " " + h["blue"] + "\n");
            Assert.Equal(new[] { "0", "DIM", "WALL" }, Hidden());

            Run("sco\n", Choose("1", "2", "7"));
            Assert.Empty(Hidden());

            Run("scf\n" + h["WALL"] + "\n");
            Assert.Equal(new[] { "WALL" }, Hidden());
        }

        [Fact]
        public void Sco_without_hidden_colours_says_so_and_slm_keeps_the_current_layer()
        {
            Assert.Contains("OFF 된 색상이 없습니다.", Run("sco\n"));

            Run("slm\n");
            Assert.Equal("WALL", ((LayerTableRecord)Get<LayerTableRecord>(db.Clayer.Handle.ToString())).Name);
        }

        [Fact]
        public void An_empty_selection_changes_nothing()
        {
            Run("le\n\nlf\n*cancel*\nsce\n\nscc\n\n");

            Assert.Empty(Off());
            Assert.Empty(Hidden());
        }
    }
}
