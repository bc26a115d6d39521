using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ixderia
{
    /// <summary>
    /// The settings of one section of optutil.ini (in the install folder), one labelled box a key;
    /// 확인 saves them. The dimension, bubble and leader commands read them back.
    /// </summary>
    public class IniOptionsForm : OkCancelForm
    {
        readonly string section;
        readonly Dictionary<string, TextBox> boxes = new Dictionary<string, TextBox>();

        protected static string Ini => dbconn.ExePath + "optutil.ini";

        protected IniOptionsForm(string title, string section, string[,] keys) : base(title, 340, 48 + 28 * keys.GetLength(0))
        {
            this.section = section;
            for (int i = 0; i < keys.GetLength(0); i++)
                boxes[keys[i, 0]] = AddField(keys[i, 1], Util.read_ini(section, keys[i, 0], keys[i, 2], 132, Ini).ToString());
        }

        protected void Save()
        {
            foreach (var b in boxes) Util.add_ini(section, b.Key, b.Value.Text, Ini);
        }

        public override void btnOk_Click(object sender, EventArgs e)
        {
            Save();
            Reply(section);
        }
    }
}
