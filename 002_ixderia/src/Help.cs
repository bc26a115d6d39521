using System;
using System.Net;
using System.Text;
using System.Windows.Forms;

namespace ixderia
{
    /// <summary>
    /// The help texts. Setup writes their address to Configinput.ini [HELP] TXT in the install
    /// folder (registry ixderia\path); in that text each topic starts with a line "[topic]".
    /// </summary>
    class Help
    {
        public static void fileread_server_tag(string tag)
        {
            try
            {
                string ini = new RegisterTool().RegReadUser("ixderia", "path") + "Configinput.ini";
                string address = Util.read_ini("HELP", "TXT", "", 512, ini).ToString();
                string text;
                using (WebClient client = new WebClient { Encoding = Encoding.UTF8 })
                {
                    text = client.DownloadString(address);
                }

                StringBuilder part = new StringBuilder();
                bool inTag = false;
                foreach (string line in text.Split(new[] { "\r\n", "\n" }, StringSplitOptions.None))
                {
                    if (line.StartsWith("[") && line.TrimEnd().EndsWith("]"))
                    {
                        inTag = line.Trim().Equals("[" + tag + "]");
                        continue;
                    }
                    if (inTag) part.AppendLine(line);
                }
                MessageBox.Show(part.ToString().Trim(), tag);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
    }
}
