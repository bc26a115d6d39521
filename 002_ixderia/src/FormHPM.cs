using System.Windows.Forms;

namespace ixderia
{
    /// <summary>
    /// Opened only by code that nothing calls (WUtil.Call_FormHPM): it has just the members that
    /// code uses.
    /// </summary>
    public class FormHPM : Form
    {
        public string paramtype { get; set; } = "";
        public string ReturnValue1 { get; set; } = "";
    }
}
