using System.Windows.Forms;

namespace ixderia
{
    /// <summary>
    /// Opened only by code that nothing calls (blockm.block_pick through WUtil.Call_FormPickBlock): it has just the members that
    /// code uses.
    /// </summary>
    public class FormPickBlock : Form
    {
        public string paramtype { get; set; } = "";
        public string ReturnValue1 { get; set; } = "";
    }
}
