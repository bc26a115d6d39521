/*
 * Removes a per-user add-on install as soon as the form loads. button1_Click reads install paths
 * from the user registry, strips PrgDir3 from the TRUSTEDPATHS list, and, if the text file at
 * PrgDirFile mentions dllname, passes its lines to DelDoc. DelDoc backs the file up, rewrites it
 * without those lines, removes the registry entry, filters TRUSTEDPATHS again and closes the form.
 * The path fields are filled in button1_Click and read again inside DelDoc, so DelDoc must run
 * after it.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;



namespace UnInstallixderia
{
    public partial class FormMain : Form
    {
        /// <summary>
        /// Used as the registry name for the reads, as the base of the marker strings and as the
        /// filter that decides which lines DelDoc drops.
        /// </summary>
        string dllname = "ixderia";
        string appNamePath = "";
        
        string cadCommand = "ixderia"; //메뉴명령어        
        string AppDir = "";
        string DocDir = "";
        string PrgDir = "";
        string PrgDir2 = "";
        string PrgDir3 = "";
        string PrgDirFile = "";
        string Variables = "";
        string CurVer = "";
        string ffCurVer = "";
        string Profiles = "";
        string keyname = "";
        public string email = "";
        public string passwd = "";
        public string mac = "";

        List<string> MsgTxt = new List<string>();
        RegisterTool rt = new RegisterTool();


        string nowdt = "";
        public FormMain()
        {
            InitializeComponent();
        }

        private void FormMain_Load(object sender, EventArgs e)
        {

            // Removal starts from Load with no click needed.
            button1_Click(sender, e);
        }


        /// <summary>
        /// 설치(완전제거)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button1_Click(object sender, EventArgs e)
        {
            cb1.Checked = false;
            try
            {
                //레지스트리설치확인
                PrgDirFile = rt.RegReadUser(dllname, "PrgDirFile");
                // The file named by PrgDirFile is both the text edited here and the base name of
                // its backup.
                DocDir = PrgDirFile;
                PrgDir = rt.RegReadUser(dllname, "PrgDir");
                PrgDir2 = rt.RegReadUser(dllname, "PrgDir2");
                PrgDir3 = rt.RegReadUser(dllname, "PrgDir3");
                keyname = rt.RegReadUser(dllname, "TRUSTEDPATHS");
                // The value read at 141 is itself a key name, and TRUSTEDPATHS is then read from
                // that key.
                Variables = rt.RegReadUser(keyname, "TRUSTEDPATHS");
                // Both values must be present, or nothing is changed at all.
                if (PrgDir.Length < 1 || PrgDir2.Length < 1)
                {
                    MessageBox.Show("제거할자료 없음!");
                    return;
                }

                string startMarker = ";;;[" + dllname + "_START]";
                string commandLine = "(command \"" + cadCommand + "\"  \"\") ";
                string endMarker = ";;;[" + dllname + "_END]";
                // Only the entry that is the folder itself leaves, wherever it stands in the
                // list; a subfolder or another path that contains it stays. Without a folder
                // there is nothing to take out.
                if (PrgDir3.Length > 0)
                {
                    Variables = string.Join(";", Array.FindAll(Variables.Split(';'), p => p != PrgDir3));
                    rt.WriteUserReg(keyname, "TRUSTEDPATHS", Variables);
                }

                // When the file is missing, the TRUSTEDPATHS edit above has already been written,
                // but DelDoc never runs, so the registry values stay.
                if (System.IO.File.Exists(DocDir))
                {
                    string[] lines = System.IO.File.ReadAllLines(DocDir, Encoding.Default);
                    bool hasStart = CheckDoc(lines, startMarker);
                    bool hasDll = CheckDoc(lines, dllname);
                    bool hasCommand = CheckDoc(lines, commandLine);
                    bool hasEnd = CheckDoc(lines, endMarker);

                    // startMarker, commandLine and endMarker each contain dllname, so hasDll alone
                    // decides this test.
                    if (hasStart == false && hasDll == false && hasCommand == false && hasEnd == false)
                    {
                        MessageBox.Show("제거할자료 없음!");
                        return;
                    }

                    // Passing dllname for all four filters drops every line containing it, which
                    // covers the marker and command lines.
                    DelDoc(lines, "", dllname, dllname, dllname, dllname);
                }
                else
                {
                    MessageBox.Show(DocDir + "\n" + "파일없음!");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("설치실패\n" + ex.Message.ToString());
            }
        }
        public bool DelDoc(string[] lines, string keyName, string r1, string r2, string r3, string r4)
        {
            bool fd = false;

            try
            {
                string res = "";
                foreach (string line in lines)
                {
                    // While res is still empty, each kept line replaces it, so blank lines at the
                    // top of the file vanish.
                    if (res == "" && !line.Contains(r1) && !line.Contains(r2) && !line.Contains(r3) && !line.Contains(r4))
                    {
                        res = line;
                    }
                    else
                    {
                        if (!line.Contains(r1) && !line.Contains(r2) && !line.Contains(r3) && !line.Contains(r4))
                        {
                            // Kept lines are rejoined with "\n" and no trailing line end.
                            res = res + "\n" + line;
                        }
                    }
                }


                // The name is the file path plus a 14-digit local time stamp plus ".bak", so a
                // file "x.lsp" backs up to "x.lspyyyyMMddHHmmss.bak".
                string backupFile = DocDir + System.DateTime.Now.ToString("yyyyMMddHHmmss") + ".bak";
                // The copy comes before the overwrite, so if it throws the original file is left
                // untouched.
                System.IO.File.Copy(DocDir, backupFile);
                System.IO.File.WriteAllText(DocDir, res, Encoding.Default);


                // This runs only after the rewrite succeeded, since any throw above jumps straight
                // to the catch.
                rt.RegDeleteUser(dllname, "");

                //파일삭제                                
                string keyfile = AppDir + "lic.txt";
                // AppDir is never assigned here, so this checks "lic.txt" in the current
                // directory.
                if (System.IO.File.Exists(keyfile))
                {
                    System.IO.File.Delete(keyfile);
                }

                // Setup registers its install folder (its AppDir) as PrgDir3.
                if (PrgDir3.Length > 0)
                {
                    Variables = rt.RegReadUser(keyname, "TRUSTEDPATHS");
                    // Filtering again covers changes made to the list since the first pass; for
                    // example "C:\a;C:\b;C:\a\sub" with PrgDir3 "C:\b" becomes "C:\a;C:\a\sub".
                    Variables = string.Join(";", Array.FindAll(Variables.Split(';'), p => p != PrgDir3));
                    // A single Replace pass turns "a;;b" into "a;b", but ";;;" only shrinks to
                    // ";;".
                    Variables = Variables.Replace(";;", ";");
                    rt.WriteUserReg(keyname, "TRUSTEDPATHS", Variables);
                }

                MessageBox.Show("SASAC오토플롯 정상제거성공!\n종료합니다.");
                // Closing the main form ends Application.Run and so the program.
                Close();

            }
            catch (Exception ex)
            {
                fd = false;
                MessageBox.Show(ex.Message.ToString());
            }
            return fd;
        }
        public bool CheckDoc(string[] lines, string keyName)
        {
            bool fd = false;
            foreach (string line in lines)
            {
                // Ordinal, case-sensitive substring match.
                if (line.Contains(keyName))
                {
                    fd = true;
                    break;
                }
            }
            return fd;
        }

      


    }
}
