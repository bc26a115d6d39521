using System;
using System.Windows.Forms;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Application = Autodesk.AutoCAD.ApplicationServices.Application;

namespace ixderia
{
    /// <summary>The drawing's layers to choose one from; ReturnValue1 is its name.</summary>
    public class FormSLC : OkCancelForm
    {
        ListBox list = new ListBox { Left = 12, Top = 12, Width = 260, Height = 200 };

        public FormSLC() : base("Layer", 284, 256)
        {
            list.DoubleClick += btnOk_Click;
            Controls.Add(list);
            Load += FormSLC_Load;
        }

        private void FormSLC_Load(object sender, EventArgs e)
        {
            Database db = Application.DocumentManager.MdiActiveDocument.Database;
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                foreach (ObjectId id in (LayerTable)tr.GetObject(db.LayerTableId, OpenMode.ForRead))
                    list.Items.Add(((LayerTableRecord)tr.GetObject(id, OpenMode.ForRead)).Name);
            }
        }

        public override void btnOk_Click(object sender, EventArgs e)
        {
            if (list.SelectedItem != null) Reply((string)list.SelectedItem);
        }
    }
}
