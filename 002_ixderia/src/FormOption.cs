using System;
using System.Linq;
using System.Windows.Forms;

namespace ixderia
{
    /// <summary>
    /// The options of one command, by paramtype: LEN (switched-off layers to switch on), COLOR
    /// (hidden colours to show), TCS (a text style), CT (the text to replace and its new text),
    /// APY (area in m² and/or pyeong, decimals and suffixes). ReturnValue1 is "paramtype=values":
    /// "LEN=A;B;", "COLOR=1;5;", "TCS=Standard", "CT=old;new", "APY=1;2;m²;1;2;평".
    /// </summary>
    public class FormOption : OkCancelForm
    {
        CheckedListBox list = new CheckedListBox { Left = 12, Top = 12, Width = 260, Height = 200, CheckOnClick = true };
        TextBox text1 = new TextBox { Left = 120, Top = 12, Width = 150 };
        TextBox text2 = new TextBox { Left = 120, Top = 40, Width = 150 };
        CheckBox m2 = new CheckBox { Left = 12, Top = 12, Width = 100, Text = "m²", Checked = true };
        NumericUpDown decM2 = new NumericUpDown { Left = 120, Top = 12, Width = 50, Maximum = 6, Value = 2 };
        TextBox sufM2 = new TextBox { Left = 180, Top = 12, Width = 90, Text = "m²" };
        CheckBox py = new CheckBox { Left = 12, Top = 40, Width = 100, Text = "평", Checked = true };
        NumericUpDown decPy = new NumericUpDown { Left = 120, Top = 40, Width = 50, Maximum = 6, Value = 2 };
        TextBox sufPy = new TextBox { Left = 180, Top = 40, Width = 90, Text = "평" };

        public FormOption() : base("Option", 284, 256)
        {
            Load += FormOption_Load;
        }

        private void FormOption_Load(object sender, EventArgs e)
        {
            Text = paramtype;
            switch (paramtype)
            {
                case "LEN":
                    list.Items.AddRange(Util.layer_list.Cast<object>().ToArray());
                    Controls.Add(list);
                    break;
                case "COLOR":
                    list.Items.AddRange(pubvar.listlco.Distinct().Cast<object>().ToArray());
                    Controls.Add(list);
                    break;
                case "TCS":
                    text1.Text = "Standard";
                    Controls.AddRange(new Control[] { new Label { Left = 12, Top = 15, Text = "문자스타일" }, text1 });
                    break;
                case "CT":
                    Controls.AddRange(new Control[] { new Label { Left = 12, Top = 15, Text = "찾을 문자" }, text1, new Label { Left = 12, Top = 43, Text = "바꿀 문자" }, text2 });
                    break;
                case "APY":
                    Controls.AddRange(new Control[] { m2, decM2, sufM2, py, decPy, sufPy });
                    break;
            }
        }

        /// <summary>The reply for the choices made.</summary>
        public override void btnOk_Click(object sender, EventArgs e)
        {
            string value;
            switch (paramtype)
            {
                case "LEN":
                case "COLOR":
                    value = string.Concat(list.CheckedItems.Cast<object>().Select(i => i + ";"));
                    break;
                case "CT":
                    value = text1.Text + ";" + text2.Text;
                    break;
                case "APY":
                    value = (m2.Checked ? "1" : "0") + ";" + decM2.Value + ";" + sufM2.Text + ";" + (py.Checked ? "1" : "0") + ";" + decPy.Value + ";" + sufPy.Text;
                    break;
                default:
                    value = text1.Text;
                    break;
            }
            Reply(paramtype + "=" + value);
        }
    }
}
