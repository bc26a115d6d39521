using System;
using System.Windows.Forms;

namespace ixderia
{
    /// <summary>The plug-in's short commands to run one; ReturnValue1 is its name.</summary>
    public class FormShortCmd : OkCancelForm
    {
        // The names Main's scmd runs, in its order.
        static readonly string[] commands = { "Z0", "C2", "VUD", "C4", "+", "BBD", "-", "CS", "CT", "LED", "*", "SDR", "JC", "SDS", "/", "DU", "APY",
            "BR", "BY", "DC", "JL", "C1", "C3", "SCC", "SCO", "LC", "LF", "LE", "SCE", "LO", "SCF", "SLM", "SMENU", "DH" };

        ListBox list = new ListBox { Left = 12, Top = 12, Width = 160, Height = 300 };

        public FormShortCmd() : base("Short Command", 184, 354)
        {
            list.Items.AddRange(commands);
            list.DoubleClick += btnOk_Click;
            Controls.Add(list);
        }

        public override void btnOk_Click(object sender, EventArgs e)
        {
            if (list.SelectedItem != null) Reply((string)list.SelectedItem);
        }
    }
}
