/*
 * Installs and removes a plugin DLL in a CAD application by editing that application's startup
 * Lisp file and registry settings. On load the form guesses the installed release from the
 * registry, reads plugin settings from opt.ini and Configinput.ini, and sends usage records
 * through FSMain. The Install and Uninstall buttons set the hidden cb1 checkbox as a mode flag,
 * and both then run button1_Click. That handler maps the chosen release to a registry version key,
 * finds the .lsp file, and either inserts a marked netload block with AddDoc or strips it with
 * DelDoc. Install also writes paths and encoded credentials under the "ixderia" key, adds AppDir
 * to the profile's TRUSTEDPATHS and copies plotter files. CurVer, ffCurVer, Profiles and DocDir
 * are fields that later steps read, so they must be set in that order.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics;

using System.Text;
using System.IO;
using Microsoft.Win32;

using Firebase.Auth;
using CAD_Setup;
using System.Threading.Tasks;


using System.Management;


namespace CAD_Setup
{
    public partial class FormMain : Form
    {

        string dllname = "CADAlnonoR"; // 플러그인 dll명
        /// <summary>
        /// Set in FormMain_Load to dllname plus ".dll"; button1_Click appends it to AppDir to build
        /// the path that the netload line loads.
        /// </summary>
        string appNamePath = "";
        string cadCommand = "APD"; // 플러그인 실행되는 CAD명령
        /// <summary>
        /// Holds the index of the last line that AddDoc found containing the signature marker;
        /// nothing in this class reads it back.
        /// </summary>
        private int signatureIndex;

        /// <summary>
        /// AppDir is the startup folder with a trailing backslash, set in FormMain_Load; install,
        /// uninstall and the ini paths all build on it.
        /// </summary>
        string AppDir = "";
        string CadDir = "";
        string ACadDir = "";
        string DocDir = "";
        string PrgDir = "";
        string ArrDir = "";
        string Variables = "";
        /// <summary>
        /// Registry version key such as "R24.3"; GetCadVer fills it from the registry and
        /// button1_Click overwrites it from the CVER selection.
        /// </summary>
        string CurVer = "";
        /// <summary>
        /// The product subkey read under CurVer; together with CurVer and Profiles it forms every
        /// profile registry path used below.
        /// </summary>
        string ffCurVer = "";
        string Profiles = "";
        string ffLanguage = "";
        string PrinterConfigDir = "";
        string PrinterDescDir = "";
        string PrinterStyleSheetDir = "";
        string ExePath3 = "";
        public string email = "";
        public string passwd = "";
        public string mac = "";

        string FCadVer = "";

        /// <summary>
        /// Diagnostic lines collected during GetCadVer and an install or uninstall; button1_Click
        /// writes them into richTextBox1 when it finishes without returning early.
        /// </summary>
        List<string> MsgTxt = new List<string>();
        RegisterTool rt = new RegisterTool();


        string nowdt = "";

        public FormMain()
        {
            InitializeComponent();
        }

        private void FormMain_Load(object sender, EventArgs e)
        {

            // The form icon comes from an embedded resource bitmap via its handle rather than from
            // the designer.
            Icon = System.Drawing.Icon.FromHandle(CAD_Setup.Properties.Resources.alnono2.Handle);


            // Runs first so that CVER already shows the detected release before the user presses
            // Install or Uninstall.
            GetCadVer();


            richTextBox1.AppendText("Lincese     To=>  " + FSMain.Fcenterid + "\n");
            richTextBox1.AppendText("Lincese Number=>  " + FSMain.Susers.hpmodel + "\n");
            richTextBox1.AppendText("-----------------------------------------\n\n");
            richTextBox1.AppendText("AutoCAD 2016 - 2024까지만 설치가능합니다.\n");
            richTextBox1.AppendText("AutoCAD LT 버전과 ZWCAD는 설치불가합니다\n");
            richTextBox1.AppendText("-----------------------------------------\n");
            richTextBox1.AppendText("SASAC오토플롯 제거시 반드시 하단에있는 제거를한후\n");
            richTextBox1.AppendText("Uninstall을 실행바랍니다.\n");
            richTextBox1.AppendText("CAD 오작동으로 인한경우 책임지지 않습니다..");

            // Marks the "ixderia" key as opened; the same key later receives the install paths
            // that save_user_log and save_cad_ver read back.
            rt.WriteUserReg("ixderia", "open", "yes");


            AppDir = Application.StartupPath + @"\";
            rt.WriteUserReg("ixderia\\", "path", AppDir);

            // These values replace the field initializers, so opt.ini in the startup folder
            // decides the DLL name and command placed in the Lisp block.
            dllname = Util.read_ini("FormSetup", "dllname", "0", 32, AppDir + "opt.ini").ToString();
            cadCommand = Util.read_ini("FormSetup", "cadCommand", "0", 32, AppDir + "opt.ini").ToString();

            this.Text = Util.read_ini("FormSetup", "pgname", "0", 32, AppDir + "opt.ini").ToString();
            this.Text = Util.read_ini("FormSetup", "pgname", "0", 32, AppDir + "opt.ini").ToString();

            // appNamePath is derived only here, so it depends on dllname having been read from
            // opt.ini on the line above.
            appNamePath = dllname + ".dll";


            FileVersionInfo fileVersion = FileVersionInfo.GetVersionInfo(Application.ExecutablePath);
            // The fourth status label (index 3) shows the executable's file version in place of
            // its designer text.
            statusStrip1.Items[3].Text = fileVersion.FileVersion;


            string uptxt = Util.read_txt(AppDir + "uptxt.txt");
            // The update notes are both shown in a message box and placed in richTextBox1,
            // replacing the licence and warning lines appended above.
            MessageBox.Show(uptxt);
            richTextBox1.Text = uptxt;


            string startupPath = Application.StartupPath + @"\";
            // Removes the last five characters of the startup path, which gives the enclosing
            // install folder when the startup folder's own name is four characters plus a
            // backslash; the result is shared through FSMain.ExePath.
            ExePath3 = startupPath.Substring(0, startupPath.Length - 5);
            FSMain.ExePath = ExePath3;

            string zip = ExePath3 + @"BinA.zip";
            // A leftover BinA.zip in the install folder is deleted on every start.
            if (File.Exists(zip)) {
                File.Delete(zip);
            }

            // The PLOT setting picks the radio button: "API" selects rb2 (Ver 2) and any other
            // value selects rb1 (Ver 1). rb1_Click and rb2_Click write the value back.
            if (Util.read_ini("PLOT", "PLOT", "API", 132, AppDir + "Configinput.ini").ToString().Equals("API"))
            {
                rb2.Checked = true;
                rb1.Checked = false;
            }
            else
            {
                rb1.Checked = true;
                rb2.Checked = false;
            }

            // Copies the three help settings held in FSMain.Saconfig into Configinput.ini, so that
            // file reflects them each time the form loads.
            Util.add_ini("HELP", "URL", FSMain.Saconfig.update_help_url, AppDir + "Configinput.ini");
            Util.add_ini("HELP", "PDF", FSMain.Saconfig.update_help_pdf, AppDir + "Configinput.ini");
            Util.add_ini("HELP", "TXT", FSMain.Saconfig.update_help_txt, AppDir + "Configinput.ini");

            // Both calls depend on PrgDirFile from an earlier install and do nothing when it is
            // missing or short; save_cad_ver also calls save_user_log again after its update.
            save_user_log();
            save_cad_ver();

        }



        /// <summary>
        /// Derives FCadVer, ffCurVer and ffLanguage from the registry's current CAD version and
        /// sets CVER.Text. For example, CurVer "R23.1" gives "2020", and "R19.1" gives "2015"
        /// through Contains.
        /// </summary>
        private void GetCadVer()
        {
            MsgTxt.Clear();


            CurVer = rt.RegReadUser("Autodesk\\AutoCAD", "CurVer");
            MsgTxt.Add("CurVer:" + CurVer);

            // "2024" is the fallback, so an empty or unknown CurVer still preselects 2024 in CVER.
            FCadVer = "2024";
            if (CurVer.Equals("R24.3"))
            {
                FCadVer = "2024";
            }
            if (CurVer.Equals("R24.2"))
            {
                FCadVer = "2023";
            }
            if (CurVer.Equals("R24.1"))
            {
                FCadVer = "2022";
            }
            if (CurVer.Equals("R24.0"))
            {
                FCadVer = "2021";
            }
            if (CurVer.Equals("R23.1"))
            {
                FCadVer = "2020";
            }
            if (CurVer.Equals("R23.0"))
            {
                FCadVer = "2019";
            }
            if (CurVer.Equals("R22.0"))
            {
                FCadVer = "2018";
            }
            if (CurVer.Equals("R21.0"))
            {
                FCadVer = "2017";
            }
            if (CurVer.Equals("R20.1"))
            {
                FCadVer = "2016";
            }
            if (CurVer.Contains("R19"))
            {
                FCadVer = "2015";
            }
            if (CurVer.Contains("R18"))
            {
                FCadVer = "2014";
            }

            CVER.Text = FCadVer;


            // The product subkey and language are read under the detected CurVer; button1_Click
            // reads them again for whatever release the user chooses.
            ffCurVer = rt.RegReadUser(@"Autodesk\AutoCAD\" + CurVer, "CurVer");
            MsgTxt.Add("ffCurVer:" + ffCurVer);

            ffLanguage = rt.RegReadUser(@"Autodesk\AutoCAD\" + CurVer, "LastLaunchedLanguage");
            MsgTxt.Add("ffLanguage:" + ffLanguage);


        }

        /// <summary>
        /// Sends one record of the user and install folder: it splits the stored PrgDirFile on
        /// backslashes and uses the fourth segment. For "C:\a\b\c\Support\x.lsp" the pieces are C:,
        /// a, b, c… so CadDir is "c".
        /// </summary>
        private void save_user_log()
        {


            string prgDirFile = rt.RegReadUser("ixderia", "PrgDirFile");
            // Paths of five characters or fewer, including the empty value before any install,
            // skip logging entirely.
            if (prgDirFile.Length > 5)
            {
                string[] addr = prgDirFile.Split(new string[] { "\\" }, StringSplitOptions.None);
                // The second-resolution timestamp is both the record's dtc field and the custom id
                // passed to FSMain.Add_Document_with_CustomID, so two calls in the same second
                // share one id.
                string dt = DateTime.Now.ToString("yyyyMMdd-HHmmss");
                // At least four segments are needed so that addr[3] exists.
                if (addr.Length > 3)
                {
                    Dictionary<string, object> data = new Dictionary<string, object> {
                        { "userid", Util.ConSpaceZero(FSMain.Fuserid) },
                         { "email", Util.ConSpaceZero(FSMain.Femail) },
                         { "name",  Util.ConSpaceZero(FSMain.FName)},
                         { "dtc",  dt },
                        { "CadDir", addr[3] }
                    };

                    FSMain.Add_Document_with_CustomID("log", dt, data);

                }
            }

        }

        /// <summary>
        /// Declared async void, so FormMain_Load continues without waiting for it.
        /// </summary>
        private async void save_cad_ver()
        {
            // Uses the same PrgDirFile rule as save_user_log and sends the fourth path segment as
            // field desc5 through FSMain.Update_Field_1.
            string prgDirFile = rt.RegReadUser("ixderia", "PrgDirFile");
            if (prgDirFile.Length > 5)
            {
                string[] addr = prgDirFile.Split(new string[] { "\\" }, StringSplitOptions.None);
                
                if (addr.Length > 3)
                {
                    Dictionary<string, object> data = new Dictionary<string, object> {
                        { "desc5", addr[3] }
                    };

                    // Task.WhenAny over a single task finishes when that task finishes and does
                    // not rethrow its exception, so save_user_log runs even if the update faults.
                    await Task.WhenAny(FSMain.Update_Field_1(FSMain.get_areauser(), FSMain.Fuserid, data));
                    save_user_log();
                }
            }

        }


        public void kill_process()
        {
            kill_process_do("Updateaasacap");
        }

        /// <summary>
        /// Kills every process with the given name except the current process, so the caller can
        /// share that executable name without ending itself.
        /// </summary>
        public void kill_process_do(string exename)
        {
             Process[] procUpdater = Process.GetProcessesByName(exename);
            if (procUpdater.Length > 0)
            {
                Process myProc = Process.GetCurrentProcess();
                foreach (Process p in procUpdater)
                {
                    if (p.Id != myProc.Id)
                    {
                        p.Kill();
                    }
                }
            }
        }



        /// <summary>
        /// Clearing the box and checking cb1 before the shared handler selects install mode;
        /// btnUnInstall_Click clears cb1 for remove mode.
        /// </summary>
        private void btnInstall_Click(object sender, EventArgs e)
        {
            richTextBox1.Text = "";
            cb1.Checked = true;
            button1_Click(sender, e);
        }

        private void btnUnInstall_Click(object sender, EventArgs e)
        {
            cb1.Checked = false;
            button1_Click(sender, e);
        }

        /// <summary>
        /// Shared install and uninstall path; cb1.Checked chooses which. The release from CVER
        /// picks the registry version key, the Lisp file path and the profile paths. Any exception
        /// ends in one failure message box.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {

            try
            {

                // Maps the CVER text back to its registry version key, the reverse of GetCadVer.
                // Text that matches none of these keeps CurVer from GetCadVer or from an earlier
                // click.
                if (CVER.Text.Equals("2024"))
                {
                    CurVer = "R24.3";
                }
                if (CVER.Text.Equals("2023"))
                {
                    CurVer = "R24.2";
                }
                if (CVER.Text.Equals("2022"))
                {
                    CurVer = "R24.1";
                }
                if (CVER.Text.Equals("2021"))
                {
                    CurVer = "R24.0";
                }
                if (CVER.Text.Equals("2020"))
                {
                    CurVer = "R23.1";
                }
                if (CVER.Text.Equals("2019"))
                {
                    CurVer = "R23.0";
                }
                if (CVER.Text.Equals("2018"))
                {
                    CurVer = "R22.0";
                }
                if (CVER.Text.Equals("2017"))
                {
                    CurVer = "R21.0";
                }
                if (CVER.Text.Equals("2016"))
                {
                    CurVer = "R20.1";
                }
                if (CVER.Text.Contains("2015"))
                {
                    CurVer = "R19";
                }
                if (CVER.Text.Contains("2014"))
                {
                    CurVer = "R18";
                }
                // The product key and language are those of the release chosen here.
                ffCurVer = rt.RegReadUser(@"Autodesk\AutoCAD\" + CurVer, "CurVer");
                ffLanguage = rt.RegReadUser(@"Autodesk\AutoCAD\" + CurVer, "LastLaunchedLanguage");


                // The default value of InstalledProducts is used as the CAD install folder. It is
                // joined directly to "Support\", so it needs a trailing backslash.
                CadDir = rt.RegReadLocal(@"SOFTWARE\Autodesk\AutoCAD\" + CurVer + @"\InstalledProducts", "");


                // An empty value means that release has no install record; the handler stops
                // before touching any file or registry value.
                if (CadDir.Length < 1)
                {
                    MessageBox.Show(CurVer + " 해당버전이 설치 되어있지 않습니다!.");
                    return;
                }


                // With cbkr checked the target is the per-language acadNNNNdoc.lsp under
                // Support\<language>; otherwise it is acadNNNN.lsp directly in Support. No match
                // leaves DocDir unchanged.
                if (cbkr.Checked)
                {
                    if (CVER.Text.Equals("2024"))
                    {
                        DocDir = CadDir + @"Support\" + ffLanguage + @"\acad2024doc.lsp";
                    }
                    if (CVER.Text.Equals("2023"))
                    {
                        DocDir = CadDir + @"Support\" + ffLanguage + @"\acad2023doc.lsp";
                    }
                    if (CVER.Text.Equals("2022"))
                    {
                        DocDir = CadDir + @"Support\" + ffLanguage + @"\acad2022doc.lsp";
                    }
                    if (CVER.Text.Equals("2021"))
                    {
                        DocDir = CadDir + @"Support\" + ffLanguage + @"\acad2021doc.lsp";
                    }
                    if (CVER.Text.Equals("2020"))
                    {
                        DocDir = CadDir + @"Support\" + ffLanguage + @"\acad2020doc.lsp";
                    }
                    if (CVER.Text.Equals("2019"))
                    {
                        DocDir = CadDir + @"Support\" + ffLanguage + @"\acad2019doc.lsp";
                    }
                    if (CVER.Text.Equals("2018"))
                    {
                        DocDir = CadDir + @"Support\" + ffLanguage + @"\acad2018doc.lsp";
                    }
                    if (CVER.Text.Equals("2017"))
                    {
                        DocDir = CadDir + @"Support\" + ffLanguage + @"\acad2017doc.lsp";
                    }
                    if (CVER.Text.Equals("2016"))
                    {
                        DocDir = CadDir + @"Support\" + ffLanguage + @"\acad2016doc.lsp";
                    }
                    if (CVER.Text.Contains("2015"))
                    {
                        DocDir = CadDir + @"Support\" + ffLanguage + @"\acad2015doc.lsp";
                    }
                    if (CVER.Text.Contains("2014"))
                    {
                        DocDir = CadDir + @"Support\" + ffLanguage + @"\acad2014doc.lsp";
                    }
                }
                else
                {

                    if (CVER.Text.Equals("2024"))
                    {
                        DocDir = CadDir + @"Support\acad2024.lsp";
                    }
                    if (CVER.Text.Equals("2023"))
                    {
                        DocDir = CadDir + @"Support\acad2023.lsp";
                    }
                    if (CVER.Text.Equals("2022"))
                    {
                        DocDir = CadDir + @"Support\acad2022.lsp";
                    }
                    if (CVER.Text.Equals("2021"))
                    {
                        DocDir = CadDir + @"Support\acad2021.lsp";
                    }
                    if (CVER.Text.Equals("2020"))
                    {
                        DocDir = CadDir + @"Support\acad2020.lsp";
                    }
                    if (CVER.Text.Equals("2019"))
                    {
                        DocDir = CadDir + @"Support\\acad2019.lsp";
                    }
                    if (CVER.Text.Equals("2018"))
                    {
                        DocDir = CadDir + @"Support\\acad2018.lsp";
                    }
                    if (CVER.Text.Equals("2017"))
                    {
                        DocDir = CadDir + @"Support\\acad2017.lsp";
                    }
                    if (CVER.Text.Equals("2016"))
                    {
                        DocDir = CadDir + @"Support\\acad2016.lsp";
                    }
                    if (CVER.Text.Contains("2015"))
                    {
                        DocDir = CadDir + @"Support\\acad2015.lsp";
                    }
                    if (CVER.Text.Contains("2014"))
                    {
                        DocDir = CadDir + @"Support\\acad2014.lsp";
                    }
                }


                ACadDir = CadDir;

                MsgTxt.Add("ProfilesBef:SOFTWARE\\Autodesk\\AutoCAD\\" + CurVer + "\\" + ffCurVer + @"\Profiles");
                // The default value of the Profiles key is taken as the active profile name, which
                // later builds the Variables and General paths.
                Profiles = rt.RegReadUser(@"Autodesk\AutoCAD\" + CurVer + @"\" + ffCurVer + @"\Profiles", "");
                MsgTxt.Add("Profiles:" + Profiles);

                // Install and uninstall both set PLOT to API here, whatever radio button is
                // selected.
                Util.add_ini("PLOT", "PLOT", "API", AppDir + "Configinput.ini");


                MsgTxt.Add("AppDir:" + AppDir);
                MsgTxt.Add("CadDir:" + CadDir);
                MsgTxt.Add("DocDir:" + DocDir);


                // PrgDir is first the Windows path of the DLL (stored as PrgDir2); its slash form
                // is stored as PrgDir and used in the netload line.
                PrgDir = AppDir + appNamePath;
                // PrgDirFile holds the edited Lisp file path, the value that save_user_log and
                // save_cad_ver later split on backslashes.
                rt.WriteUserReg("ixderia", "PrgDirFile", DocDir);
                rt.WriteUserReg("ixderia", "PrgDir3", AppDir);
                // The updater and the BinA\ folder it extracts stand in the install folder above AppDir.
                rt.WriteUserReg("ixderia", "updatepath", AppDir.Substring(0, AppDir.Length - 5));
                rt.WriteUserReg("ixderia", "PrgDir2", PrgDir);
                // Forward slashes are used because a backslash in a Lisp string literal starts an
                // escape sequence.
                PrgDir = PrgDir.Replace(@"\", "/");
                rt.WriteUserReg("ixderia", "PrgDir", PrgDir);
                MsgTxt.Add("PrgDir:" + PrgDir);

                ArrDir = AppDir;
                MsgTxt.Add("ArrDir:" + ArrDir);


                // The four lines form the block that AddDoc inserts. The markers contain dllname,
                // and so does PrgDir through the DLL file name, which lets DelDoc find those lines
                // by dllname.
                string startMarker = ";;;[" + dllname + "_START]";
                string netloadLine = "(command \"netload\"  \"" + PrgDir + "\"  \"\")";
                string commandLine = "(command \"" + cadCommand + "\"  \"\") ";
                string endMarker = ";;;[" + dllname + "_END]";




                if (File.Exists(DocDir))
                {

                    // The file is read and later written with Encoding.Default, the system ANSI
                    // code page, so its non-ASCII text keeps the same bytes.
                    string[] lines = File.ReadAllLines(DocDir, Encoding.Default);

                    // Each check is a substring test on any line, so hasDll is true wherever
                    // dllname appears, including inside the markers.
                    bool hasStart = CheckDoc(lines, startMarker);
                    bool hasDll = CheckDoc(lines, dllname);
                    bool hasCommand = CheckDoc(lines, commandLine);
                    bool hasEnd = CheckDoc(lines, endMarker);

                    if (cb1.Checked)
                    {
                        // A file counts as installed only when all four pieces are present; a
                        // partial block leads to another insertion.
                        if (hasStart && hasDll && hasCommand && hasEnd)
                        {
                            MessageBox.Show("SASAC오토플롯 이미설치완료!");
                            return;
                        }

                        // Edits the Lisp file first, then stores the encoded credentials and
                        // copies plotter files. CopyFolder_plotter needs the Profiles value read
                        // above.
                        AddDoc(lines, "", startMarker, netloadLine, commandLine, endMarker);
                        AddAuth();
                        CopyFolder_plotter();


                        // TRUSTEDPATHS is a semicolon-separated list. With "A;B" and AppDir
                        // "D:\p\" the result is "A;B;D:\p\", and repeating the install gives the
                        // same string. An empty list becomes ";D:\p\".
                        Variables = rt.RegReadUser(@"Autodesk\AutoCAD\" + CurVer + @"\" + ffCurVer + @"\Profiles\" + Profiles + @"\Variables", "TRUSTEDPATHS");
                        // Removing an existing AppDir entry first keeps a repeated install from
                        // appending the folder twice.
                        Variables = string.Join(";", Array.FindAll(Variables.Split(';'), p => p != AppDir));
                        MsgTxt.Add("Variables:" + Variables);
                        rt.WriteUserReg(@"Autodesk\AutoCAD\" + CurVer + @"\" + ffCurVer + @"\Profiles\" + Profiles + @"\Variables", "TRUSTEDPATHS", Variables + ";" + AppDir);


                        // Stores the profile Variables key path under "ixderia" so the
                        // trusted-path entry can be located later.
                        string variablesKey = @"Autodesk\AutoCAD\" + CurVer + @"\" + ffCurVer + @"\Profiles\" + Profiles + @"\Variables";
                        rt.WriteUserReg("ixderia", "TRUSTEDPATHS", variablesKey);
                    }
                    else
                    {
                        // Removal is refused only when none of the four pieces is found; any one
                        // of them is enough to proceed.
                        if (!hasStart && !hasDll && !hasCommand && !hasEnd)
                        {
                            MessageBox.Show("제거할자료 없음!");
                            return;
                        }

                        // All four patterns are dllname, so every line containing dllname is
                        // dropped. DelDoc then closes the form, and the lines below still run
                        // afterward.
                        DelDoc(lines, "", dllname, dllname, dllname, dllname);
                        Variables = rt.RegReadUser(@"Autodesk\AutoCAD\" + CurVer + @"\" + ffCurVer + @"\Profiles\" + Profiles + "\\Variables", "TRUSTEDPATHS");
                        // Removes the exact AppDir entry from the list, so an entry written with
                        // different case or without the trailing backslash stays.
                        Variables = string.Join(";", Array.FindAll(Variables.Split(';'), p => p != AppDir));
                        // Collapses a doubled separator left in the list.
                        Variables = Variables.Replace(";;", ";");
                        rt.WriteUserReg(@"Autodesk\AutoCAD\" + CurVer + @"\" + ffCurVer + @"\Profiles\" + Profiles + @"\Variables", "TRUSTEDPATHS", Variables);

                    }

                }
                else
                {
                    // A missing Lisp file only shows its path; the registry writes above have
                    // already happened by this point.
                    MessageBox.Show(DocDir + "\n파일없음!");
                }

                richTextBox1.Text = "";
                // Shows the collected diagnostic lines in place of whatever the box held.
                for (int i = 0; i < MsgTxt.Count; i++)
                {
                    richTextBox1.Text = richTextBox1.Text + MsgTxt[i] + "\n";
                }

            }
            catch (Exception ee)
            {
                MessageBox.Show("SASAC오토플롯 설치실패\n" + ee.Message.ToString());
            }
        }



        /// <summary>
        /// Rebuilds the file as one string joined with CRLF and inserts a blank line, r1 to r4 and
        /// a blank line before each line containing the signature marker. keyName is unused.
        /// Leading empty lines are dropped, and the first kept line is never tested for the marker.
        /// </summary>
        public bool AddDoc(string[] lines, string keyName, string r1, string r2, string r3, string r4)
        {

            bool oBool = false;
            bool chk = false;
            try
            {

                string result = "";
                int lineIndex = 0;

                foreach (string item in lines)
                {
                    // Until result holds text, each line replaces it, which is why empty leading
                    // lines vanish.
                    if (result == "")
                    {
                        result = item;
                    }
                    else
                    {

                        if (item.Contains(";;;-----BEGIN-SIGNATURE-----"))
                        {
                            signatureIndex = lineIndex;
                            result += "\r\n";
                            result = result + "\r\n" + r1;
                            result = result + "\r\n" + r2;
                            result = result + "\r\n" + r3;
                            result = result + "\r\n" + r4;
                            result += "\r\n";
                            chk = true;
                        }
                        result = result + "\r\n" + item;
                    }
                    lineIndex++;
                }



                // The file is rewritten only if a signature line was found; otherwise it stays
                // unchanged and a failure message is shown.
                if (chk)
                {
                    // The backup name is the Lisp file path followed by a yyyyMMddHHmmss stamp and
                    // ".bak". File.Copy without overwrite throws if that name already exists, and
                    // the catch then reports the error before anything is written.
                    string backupFile = DocDir + DateTime.Now.ToString("yyyyMMddHHmmss") + ".bak";
                    File.Copy(DocDir, backupFile);

                    File.WriteAllText(DocDir, result, Encoding.Default);
                    MessageBox.Show("SASAC오토플롯 설치성공!");
                }
                else
                {
                    MessageBox.Show("SASAC오토플롯 파일은 존재하나 실제 적용실패!");
                }



            }
            catch (Exception e)
            {
                oBool = false;
                System.Windows.Forms.MessageBox.Show(e.Message.ToString());
            }
            return oBool;
        }

        /// <summary>
        /// Writes back every line that contains none of r1 to r4, joined with CRLF, after making a
        /// timestamped backup. It then clears the "ixderia" registry entries, writes "0" to lic.txt
        /// and closes the form. keyName is unused.
        /// </summary>
        public bool DelDoc(string[] lines, string keyName, string r1, string r2, string r3, string r4)
        {



            bool oBool = false;
            try
            {

                string result = "";

                foreach (string item in lines)
                {
                    // Empty lines at the top are skipped while result is still empty, the same way
                    // AddDoc drops them.
                    if (result == "" && !item.Contains(r1) && !item.Contains(r2) && !item.Contains(r3) && !item.Contains(r4))
                    {
                        result = item;
                    }
                    else
                    {

                        if (item.Contains(r1) || item.Contains(r2) || item.Contains(r3) || item.Contains(r4))
                        {
                            // skip
                        }
                        else
                        {
                            result = result + "\r\n" + item;
                        }
                    }
                }

                string backupFile = DocDir + DateTime.Now.ToString("yyyyMMddHHmmss") + ".bak";
                File.Copy(DocDir, backupFile);

                File.WriteAllText(DocDir, result, Encoding.Default);
                // Runs only after the Lisp file is rewritten, so a failed write leaves the
                // "ixderia" values in place.
                rt.RegDeleteUser("ixderia", "");


                //라이센스제거
                UtilWF.Add_Text2(FSMain.exepathbin + @"lic.txt", "0");

                MessageBox.Show("SASAC오토플롯 제거성공!\n종료합니다.");



                // Closing the main form raises FormClosing, which calls Application.Exit.
                this.Close();

            }
            catch (Exception e)
            {
                oBool = false;
                System.Windows.Forms.MessageBox.Show(e.Message.ToString());
            }
            return oBool;
        }

        /// <summary>
        /// Returns true at the first line containing keyName as a substring and false for an empty
        /// array. The match is case-sensitive.
        /// </summary>
        public bool CheckDoc(string[] lines, string keyName)
        {
            bool oBool = false;


            foreach (string item in lines)
            {
                if (item.Contains(keyName))
                {
                    oBool = true;
                    break;
                }
            }


            return oBool;

        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        private void btnCopy_Click(object sender, EventArgs e)
        {
        }

        private void btnLicense_Click(object sender, EventArgs e)
        {
            // Only accounts whose maxcount is above zero get the modal licence dialog, seeded with
            // the center id; others see a notice.
            if (Convert.ToInt32(FSMain.Susers.maxcount) > 0) {
                using (FormLicense f = new FormLicense()) {
                    f.centerid = FSMain.Fcenterid;
                    f.ShowDialog();
                }
            } else {
                Util.InfoMsg("알림", "관리자이거나 또는 정식 버전을 구매 하시길 바랍니다(사삭오토플롯)!\n 사삭전화(000 - 000 - 0000)");
               
            }
            
        }


        /// <summary>
        /// Stores the email and password fields encoded with Util.en and the install date as
        /// yyyy-MM-dd under "ixderia". Both fields are empty unless set before install.
        /// </summary>
        public void AddAuth()
        {

            nowdt = DateTime.Now.ToString("yyyy-MM-dd");
            rt.WriteUserReg("ixderia", "email", Util.en(email));
            rt.WriteUserReg("ixderia", "passwd", Util.en(passwd));
            rt.WriteUserReg("ixderia", "installdt", nowdt);
        }

        /// <summary>
        /// Locates the CAD executable folder through the class registry. AutoCAD.Drawing\CurVer
        /// names a class, and the directory of that class's protocol\StdFileEditing\server default
        /// value is the destination. It then copies AppDir there.
        /// </summary>
        public void CopyFolder_firebase()
        {
            rt.WriteUserReg("ixderia\\", "use", "yes");

            string sourceFolder = AppDir;
            string destFolder = "";
            RegistryKey key;
            key = Registry.ClassesRoot.OpenSubKey(@"AutoCAD.Drawing")?.OpenSubKey("CurVer");
            if (key != null)
            {
                string drawingClass = key.GetValue("").ToString();
                destFolder = Path.GetDirectoryName(Registry.ClassesRoot.OpenSubKey(drawingClass).OpenSubKey("protocol").OpenSubKey("StdFileEditing").OpenSubKey("server").GetValue("").ToString());
            }


            //Copy all files and directories
            CopyDirectory(sourceFolder, destFolder);

        }


        /// <summary>
        /// Reads the profile's three printer folders for the log, but copies the Plotters folder
        /// next to ExePath3 only into PrinterConfigDir.
        /// </summary>
        public void CopyFolder_plotter() {
            rt.WriteUserReg("ixderia\\", "use", "yes");
            //프린터 레지스트리 찾기
            PrinterConfigDir = rt.RegReadUser(@"Autodesk\AutoCAD\" + CurVer + @"\" + ffCurVer + @"\Profiles\" + Profiles + @"\General", "PrinterConfigDir");
            MsgTxt.Add("PrinterConfigDir:" + PrinterConfigDir);

            PrinterDescDir = rt.RegReadUser(@"Autodesk\AutoCAD\" + CurVer + @"\" + ffCurVer + @"\Profiles\" + Profiles + @"\General", "PrinterDescDir");
            MsgTxt.Add("PrinterDescDir:" + PrinterDescDir);

            PrinterStyleSheetDir = rt.RegReadUser(@"Autodesk\AutoCAD\" + CurVer + @"\" + ffCurVer + @"\Profiles\" + Profiles + @"\General", "PrinterStyleSheetDir");
            MsgTxt.Add("PrinterStyleSheetDir:" + PrinterStyleSheetDir);

            string sourceFolder = ExePath3 + @"Plotters\";

            //Copy all files and directories
            CopyDirectory(sourceFolder, PrinterConfigDir);

        }




        /// <summary>
        /// Copies a tree recursively, creating each destination folder as needed. An existing file
        /// of the same name is deleted first, because File.Copy without overwrite would throw.
        /// Files in the destination that are absent from the source are kept.
        /// </summary>
        public void CopyDirectory(string sourceFolder, string destFolder)
        {
            if (!Directory.Exists(destFolder))
                Directory.CreateDirectory(destFolder);

            string[] files = Directory.GetFiles(sourceFolder);
            string[] folders = Directory.GetDirectories(sourceFolder);

            foreach (string file in files)
            {
                string name = Path.GetFileName(file);
                string dest = Path.Combine(destFolder, name);

                if (File.Exists(dest)) {
                    File.Delete(dest);
                }

                File.Copy(file, dest);
            }
            foreach (string folder in folders)
            {
                string name = Path.GetFileName(folder);
                string dest = Path.Combine(destFolder, name);
                CopyDirectory(folder, dest);
            }
        }


        private void FormMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Under Mono, Application.Exit raises FormClosing again: end the program once.
            if (e.CloseReason != CloseReason.ApplicationExitCall) Application.Exit();
        }

        private void rb1_Click(object sender, EventArgs e)
        {
            // Ver 1 stores LISP and Ver 2 stores API as the PLOT setting; FormMain_Load reads it
            // back to choose the radio button.
            Util.add_ini("PLOT", "PLOT", "LISP", AppDir + "Configinput.ini");
        }

        private void rb2_Click(object sender, EventArgs e)
        {
            Util.add_ini("PLOT", "PLOT", "API", AppDir + "Configinput.ini");
        }



        private void btnHelp_Click(object sender, EventArgs e)
        {

            // Help content is requested by a tag string.
            Help.fileread_server_tag("라이센스");

        }
    }
}
