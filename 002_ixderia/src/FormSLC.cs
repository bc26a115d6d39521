using System;
using System.Windows.Forms;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Application = Autodesk.AutoCAD.ApplicationServices.Application;

namespace ixderia
{
    /// <summary>The drawing's layers to choose one from; ReturnValue1 is its name.</summary>
    public class FormSLC : Form
    {
        public string ReturnValue1 { get; set; } = "";

        ListBox list = new ListBox { Left = 12, Top = 12, Width = 260, Height = 200 };
        Button btnOk = new Button { Left = 116, Top = 222, Text = "확인" };
        Button btnCancel = new Button { Left = 197, Top = 222, Text = "취소" };

        public FormSLC()
        {
            Text = "Layer";
            ClientSize = new System.Drawing.Size(284, 256);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            btnOk.Click += btnOk_Click;
            btnCancel.Click += (s, e) => { DialogResult = DialogResult.Cancel; Close(); };
            list.DoubleClick += btnOk_Click;
            Controls.AddRange(new Control[] { list, btnOk, btnCancel });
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

        public void btnOk_Click(object sender, EventArgs e)
        {
            if (list.SelectedItem == null) return;
            ReturnValue1 = (string)list.SelectedItem;
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
