using System.Windows.Forms;

namespace ixderia
{
    /// <summary>
    /// Opened only by code that nothing calls (WUtil.Call_FormUnionLine): it has just the members that
    /// code uses.
    /// </summary>
    public class FormUnionLine : Form
    {
        public string paramtype { get; set; } = "";
        public string ReturnValue1 { get; set; } = "";
    }
}
