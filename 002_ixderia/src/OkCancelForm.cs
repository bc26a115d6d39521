using System;
using System.Windows.Forms;

namespace ixderia
{
    /// <summary>
    /// A plain dialog with 확인 and 취소 at the bottom right: 확인 runs btnOk_Click, which sets
    /// ReturnValue1 and closes with OK; 취소 and Esc close with Cancel.
    /// </summary>
    public class OkCancelForm : Form
    {
        public string paramtype { get; set; } = "";
        public string ReturnValue1 { get; set; } = "";

        protected OkCancelForm(string title, int width, int height)
        {
            Text = title;
            ClientSize = new System.Drawing.Size(width, height);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Button btnOk = new Button { Left = width - 168, Top = height - 34, Text = "확인" };
            Button btnCancel = new Button { Left = width - 87, Top = height - 34, Text = "취소" };
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            btnOk.Click += btnOk_Click;
            btnCancel.Click += (s, e) => { DialogResult = DialogResult.Cancel; Close(); };
            Controls.AddRange(new Control[] { btnOk, btnCancel });
        }

        public virtual void btnOk_Click(object sender, EventArgs e) { }

        int rows;

        /// <summary>A labelled text box on the next row.</summary>
        protected TextBox AddField(string label, string value)
        {
            int top = 12 + 28 * rows++;
            TextBox box = new TextBox { Left = 130, Top = top, Width = ClientSize.Width - 142, Text = value };
            Controls.AddRange(new Control[] { new Label { Left = 12, Top = top + 3, Width = 115, Text = label }, box });
            return box;
        }

        protected void Reply(string value)
        {
            ReturnValue1 = value;
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
