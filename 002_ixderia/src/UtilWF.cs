/*
 * Static helpers that read a text file's non-empty lines into a ComboBox or into one joined
 * string, optionally keeping only lines that contain a tag, and that overwrite a file with given
 * text. A missing file gives an empty ComboBox or an empty string.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Text;
using System.IO;

namespace ixderia
{
    class UtilWF
    {
        public static void Get_ReadText_combo(string path, ComboBox cb)
        {
            // Items are cleared first, so even a missing file leaves the list empty.
            cb.Items.Clear();
            if (File.Exists(path))
            {
                foreach (string str in File.ReadAllLines(path))
                {
                    if (str.Length > 0)
                    {
                        cb.Items.Add(str);
                    }
                }
            }

        }
        public static void Get_ReadText_combo(string path, ComboBox cb, string tag)
        {
            cb.Items.Clear();
            if (File.Exists(path))
            {
                foreach (string str in File.ReadAllLines(path))
                {
                    if (str.Length > 0)
                    {
                        // Contains is an ordinal, case-sensitive match anywhere in the line.
                        if (str.Contains(tag))
                        {
                            cb.Items.Add(str);
                        }

                    }
                }
            }

        }
        public static string Get_ReadText(string path)
        {
            string text = "";
            if (File.Exists(path))
            {
                foreach (string line in File.ReadAllLines(path))
                {
                    if (line.Length > 0)
                    {
                        // Lines are joined with no separator: ab and cd give abcd.
                        text = text + line;
                    }
                }

            }
            return text;
        }
        public static string Get_ReadText(string path,string tag)
        {
            string text = "";
            if (File.Exists(path))
            {
                foreach (string line in File.ReadAllLines(path))
                {
                    if (line.Length > 0)
                    {
                        if (line.Contains(tag))
                        {
                            text = text + line;
                        }
                    }
                }
                
            }
            return text;
        }
        public static void Add_Text(string path, string value)
        {
            try
            {
                // The last character is dropped, then the rest is split on commas, one line each:
                // a,b,c, becomes the lines a, b and c. An empty value throws in Substring and goes
                // to the catch.
                string[] lines = value.Substring(0, value.Length - 1).Split(new string[] { "," }, StringSplitOptions.None);
                // WriteAllLines replaces any existing file.
                File.WriteAllLines(path, lines);
            }
            catch (Exception ex)
            {
                Util.InfoMsg("", ex.Message.ToString());
            }
            

        }
        public static void Add_Text2(string path, string value)
        {
            try
            {
                // Writes value as it is, replacing the file; failures are reported through
                // Util.InfoMsg.
                File.WriteAllText(path, value);
            }
            catch (Exception exception)
            {
                Util.InfoMsg("", exception.Message.ToString());
            }
        }
    }
}
