using System;
using System.Windows.Forms;

namespace ixderia
{
    /// <summary>The plug-in's short commands to run one; ReturnValue1 is its name.</summary>
    public class FormShotCmd : Form
    {
        // The names Main's scmd runs, in its order.
        static readonly string[] commands = { "Z0", "C2", "VUD", "C4", "+", "BBD", "-", "CS", "CT", "LED", "*", "SDR", "JC", "SDS", "/", "DU", "APY",
            "BR", "BY", "DC", "JL", "C1", "C3", "SCC", "SCO", "LC", "LF", "LE", "SCE", "LO", "SCF", "SLM", "SMENU", "DH" };

        public string ReturnValue1 { get; set; } = "";

        ListBox list = new ListBox { Left = 12, Top = 12, Width = 160, Height = 300 };
        Button btnOk = new Button { Left = 12, Top = 320, Text = "확인" };
        Button btnCancel = new Button { Left = 97, Top = 320, Text = "취소" };

        public FormShotCmd()
        {
            Text = "Short Command";
            ClientSize = new System.Drawing.Size(184, 354);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            list.Items.AddRange(commands);
            btnOk.Click += btnOk_Click;
            btnCancel.Click += (s, e) => { DialogResult = DialogResult.Cancel; Close(); };
            list.DoubleClick += btnOk_Click;
            Controls.AddRange(new Control[] { list, btnOk, btnCancel });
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
