/*
 * Keeps a desktop program current. At load it stops if another copy of itself or of sasacpm is
 * running, checks connectivity, ends stray copies, records its folder in the registry and clears
 * old archives, then reads update.txt from the configured server. That text gives the wanted
 * versions and file names. An updater file whose version differs shows the form for a reinstall, a
 * matching main executable is simply started, and otherwise the listed files are downloaded one by
 * one. Each finished zip is unpacked beside the program, while a downloaded .exe is run as an
 * installer and the form closes. IsDown, downver, ExePath, ExeFile and FileList carry state from
 * the check to the download handlers and Launch_Exe.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Data;
using System.Linq;
using Microsoft.Win32;
using Ionic.Zip;
using System.Text;
using System.Net;
using System.ComponentModel;
using System.Diagnostics;
using System.Threading.Tasks;

namespace UpdateIxderia
{
    public partial class FormUpdate : Form
    {
        /// <summary>
        /// Set true only when FirstCheck takes the download path; Shown and Launch_Exe read it.
        /// </summary>
        private bool IsDown = false;
        private int downcnt = 0;
        /// <summary>
        /// FirstCheck replaces this with the startup folder and a trailing backslash before any
        /// file is read or written. Paths are built by plain concatenation, so that trailing
        /// backslash matters.
        /// </summary>
        public string ExePath = @"aC:\gallerex\";
        public string ExeFile = @"aC:\gallerex\";
        private string ExportFilePath = @"C:\Program Files\program\program.exe";
        /// <summary>
        /// Appended directly to GV_UPGRADE_URL, so the configured URL must end with a separator.
        /// </summary>
        public string File0 = "update.txt";
        public string File1 = "uuid.txt";
        string downfiles = "";
        string downver = "0";
        string FileList = "";
        /// <summary>
        /// Base address from the application config; every request is this string followed by a
        /// file name.
        /// </summary>
        string GV_UPGRADE_URL = System.Configuration.ConfigurationManager.AppSettings["GV_UPGRADE_URL"];

        public FormUpdate()
        {
            InitializeComponent();
        }
        private bool loaded = false;
        private void FormUpdate_Load(object sender, EventArgs e)
        {
            // Mono raises Load again when a window property set during Load recreates the window.
            if (loaded) return;
            loaded = true;
            // isduplicate_exe leaves out the current process, so only another copy of either name
            // stops the updater.
            bool programRunning = isduplicate_exe("sasacpm");
            bool updaterRunning = isduplicate_exe("UpdateIxderia");
            if (programRunning || updaterRunning)
            {
                MessageBox.Show("이미 ALNONO 이 실행되어있습니다!");
                DialogResult = DialogResult.OK;
                Close();
                return;
            }

            if (IsInternetConnected())
            {
                // Runs only once connectivity is confirmed, and before FirstCheck, so other copies
                // are ended and old archives removed before new ones arrive.
                kill_process();//전에 업데이트를 종료시킨다.
                // FirstCheck awaits nothing itself, so its check and the start of
                // btnUpdate_Click_proc run inside Load until the first download is awaited.
                FirstCheck();
            }else
            {
                MessageBox.Show("인터넷연결을 확인 하세요!");
                DialogResult = DialogResult.OK;
                Close();              
                return;
            }
        }
        private void FormUpdate_Shown(object sender, EventArgs e)
        {
            // Mono raises Shown after a Close() during Load; Windows does not.
            if (DialogResult != DialogResult.None) return;
            // IsDown true means a download was started. Launch_Exe then starts the program only if
            // its version already equals downver; otherwise nothing happens here, and the download
            // loop calls it again after the last file.
            if(IsDown)
            {
                Util.DelaySystem(1000);
                Launch_Exe();
            }
            else
            {
                Util.DelaySystem(5000);
            }
        }
        private async void FirstCheck()
        {
            // The form stays hidden unless the user must act; the reinstall branch makes it
            // visible.
            ShowInTaskbar = false;
            WindowState = FormWindowState.Minimized;
            Opacity = 0;

            try
            {
                // These ServicePointManager settings apply to requests made afterwards in this
                // process, including the downloads.
                System.Net.ServicePointManager.Expect100Continue = true;
                System.Net.ServicePointManager.SecurityProtocol
                = System.Net.SecurityProtocolType.Tls12;

                string contents = "";
                using (var client = new WebClient())
                {
                    using (var stream = new
                   StreamReader((client.OpenRead(GV_UPGRADE_URL + File0))))
                    {                       
                        contents = stream.ReadToEnd();
                        
                        // A response without this key is treated as a wrong server URL, and the
                        // updater ends.
                        if (!contents.Contains("code="))
                        {
                            MessageBox.Show("서버Url error  : " + GV_UPGRADE_URL + File0);
                            DialogResult = DialogResult.OK;
                            Close();
                            return;
                        }
                        downver = contents.Split(new string[] { "code=" }, StringSplitOptions.None)[1].Split(new string[] { "[url]" }, StringSplitOptions.None)[0].Trim();
                    }
                }

                //다운로드 파일명
                ExePath = Application.StartupPath + "\\";
                // Each read takes the text after a key up to the next bracketed marker. A missing
                // key makes index [1] throw, and the catch below reports it and closes.
                string[] suname = contents.Split(new string[] { "ExeFile=" }, StringSplitOptions.None)[1].Split(new string[] { "[urlupdate]" }, StringSplitOptions.None);
                ExeFile = suname[0].Trim();
                string codeupdate = contents.Split(new string[] { "codeupdate=" }, StringSplitOptions.None)[1].Split(new string[] { "[setupfile]" }, StringSplitOptions.None)[0].Trim();
                string ExeFileupdate = contents.Split(new string[] { "ExeFileupdate=" }, StringSplitOptions.None)[1].Split(new string[] { "[updatever]" }, StringSplitOptions.None)[0].Trim();

                string setupname = contents.Split(new string[] { "setupname=" }, StringSplitOptions.None)[1].Split(new string[] { "[file]" }, StringSplitOptions.None)[0].Trim();


                // Throws if the file named by ExeFileupdate is missing, which ends in the catch.
                System.Diagnostics.FileVersionInfo fv = System.Diagnostics.FileVersionInfo.GetVersionInfo(ExePath + ExeFileupdate);


                if (!codeupdate.Equals(fv.FileVersion))
                { 
                    Visible = true;
                    WindowState = FormWindowState.Normal;
                    ShowInTaskbar = true;
                    Opacity = 1;
                    //UpdateIxderia.exe를 다시 설치해야합니다.
                    FileList = setupname;
                    lMes.Text = "재설치할 업데이트 할자료가 있읍니다.업데이트하세요.";
                    // The form stays open. Pressing Update downloads setupname, and the completion
                    // handler runs it as an .exe.
                    IsDown = false;
                    return;
                }


                //프로그램 실행
                if (System.IO.File.Exists(ExePath + ExeFile))
                {
                    System.Diagnostics.FileVersionInfo fvinfo = System.Diagnostics.FileVersionInfo.GetVersionInfo(ExePath + ExeFile);
                    // The main program is started without any download only when it exists and its
                    // version equals downver.
                    if (downver.Equals(fvinfo.FileVersion))
                    {
                        Process.Start(ExePath + ExeFile);
                        DialogResult = DialogResult.OK;
                        Close();
                        return;
                    }
                }

                // Everything after the first "name=" that follows "[file]" becomes the
                // comma-separated list: "[file] name=BinA.zip,ReadExcel.zip" gives two downloads.
                string[] flist = contents.Split(new string[] { "[file]" }, StringSplitOptions.None)[1].Split(new string[] { "name=" }, StringSplitOptions.None);
                FileList = flist[1].Trim();
                IsDown = true;
                btnUpdate_Click_proc();
            }
            catch (Exception ex)
            {
                // Any failure here, whether network, parsing or file lookup, is shown and ends the
                // updater.
                MessageBox.Show(ex.Message.ToString());
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        private void Launch_Exe()
        {
            // The program is started once: after that the form has ended.
            if (DialogResult != DialogResult.None) return;
            //프로그램 실행
            if (System.IO.File.Exists(ExePath + ExeFile))
            {
                System.Diagnostics.FileVersionInfo fvinfo = System.Diagnostics.FileVersionInfo.GetVersionInfo(ExePath + ExeFile);
                if (downver.Equals(fvinfo.FileVersion))
                {
                    Process.Start(ExePath + ExeFile);
                    DialogResult = DialogResult.OK;
                    Close();
                    return;
                }
            }
            if (IsDown && System.IO.File.Exists(ExePath + ExeFile))
            {
                System.Diagnostics.FileVersionInfo fvinfo = System.Diagnostics.FileVersionInfo.GetVersionInfo(ExePath + ExeFile);
                if (downver.Equals(fvinfo.FileVersion))
                {
                    Process.Start(ExePath + ExeFile);
                    DialogResult = DialogResult.OK;
                    Close();
                    return;
                }
            }
        }

        private async void btnUpdate_Click(object sender, EventArgs e)
        {
            // Disabled so a second click cannot start a parallel download pass.
            btnUpdate.Enabled = false;
            btnUpdate_Click_proc();
        }

        private async void btnUpdate_Click_proc()
        {
            // Files are downloaded in list order, each awaited before the next starts.
            string[] files = FileList.Split(new string[] { "," }, StringSplitOptions.None);
            int ok = 0;
            if (files.Length >= 1)
            {
                for (int i = 0; i < files.Length; i++)
                {
                    var btask = await Task.WhenAny(btnUpdate_Do(files[i]));
                    Util.DelaySystem(300);

                    // ok counts successes, so it can equal files.Length only on the last file and
                    // only if none failed. With two zips, the launch comes after the second.
                    if (btask.Result) ok++;
                    if (ok.Equals(files.Length))
                    {
                        // An .exe entry goes to the completion handler, which runs it as an
                        // installer and closes the form, so no launch happens here.
                        if (!files[i].Contains(".exe"))
                        {
                            Launch_Exe();
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Downloads one file into ExePath under the same name and returns true. On failure it
        /// shows the error, closes the form and returns false.
        /// </summary>
        public async Task<bool> btnUpdate_Do(string file)
        {
            try
            {
                using (var fileDownloader = new WebClient())
                {
                    string outputPath = Path.Combine(ExePath, file);

                    // WebClient appends this to the request URL, and the completion handler reads
                    // it back to learn which file finished.
                    fileDownloader.QueryString.Add("file", file);
                    // The handlers are attached before the download starts, so progress and
                    // completion of this request reach the form.
                    fileDownloader.DownloadProgressChanged += new DownloadProgressChangedEventHandler(fileDownloader_DownloadProgressChanged);
                    fileDownloader.DownloadFileCompleted += new AsyncCompletedEventHandler(fileDownloader_DownloadFileCompleted);

                    // Done when the file is: a failed download throws here.
                    await fileDownloader.DownloadFileTaskAsync(new System.Uri(GV_UPGRADE_URL + file), outputPath);
                }
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show("오류 : " + ex.Message);
                Close();
                return false;
            }
        }

        private void fileDownloader_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // Reset on every completion, whether it succeeded or not, so the bar starts from zero
            // for the next file.
            labelProgressBar1.Value = 0;
            // A failed or cancelled download is reported where it was awaited.
            if (e.Error != null || e.Cancelled) return;
            downcnt = downcnt + 1;
            string filename = ((WebClient)sender).QueryString["file"];
            
            string fileDownload = ExePath + filename;
            // The folder name drops the last four characters: "BinA.zip" (8 characters) unpacks
            // into ExePath + "BinA".
            string fDestination = ExePath + filename.Substring(0, filename.Length-4);

            // An installer is run instead of unpacked, and the updater ends at once.
            if(filename.Contains(".exe"))
            {
                MessageBox.Show("프로그램을 다시 설치 합니다!");
                Process.Start(ExePath + filename);
                DialogResult = DialogResult.OK;
                Close();
                return;
            }
            this.ExtractZipByIonic(fileDownload, fDestination);
        }

        /// <summary>
        /// Unpacks every entry whose converted name stays inside destinationPath, replacing files
        /// already there. Any error is shown and stops the remaining entries.
        /// </summary>
        public void ExtractZipByIonic(string zipPath, string destinationPath)
        {
            try
            {
                if (!Directory.Exists(destinationPath))
                {
                    Directory.CreateDirectory(destinationPath);
                }
                using (ZipFile zip = new ZipFile(zipPath))
                {

                    for (int i = 0; i < zip.Entries.Count; i++)
                    {
                        ZipEntry e = zip[i];

                        // The name is turned back into bytes with code page 437 and read as
                        // EUC-KR, so names stored in that Korean encoding unpack with correct
                        // characters. The entry is renamed to the result.
                        Byte[] NameBytes = System.Text.Encoding.GetEncoding(437).GetBytes(zip[i].FileName);
                        String zName = System.Text.Encoding.GetEncoding("euc-kr").GetString(NameBytes);
                        zip[i].FileName = zName;

                        // Entries whose path would land outside the folder, such as one containing
                        // "..\", are skipped.
                        if (!IsInsideFolder(destinationPath, zName))
                        {
                            continue;
                        }

                        // The existing file is removed first, and extraction is also told to
                        // overwrite.
                        if (File.Exists(destinationPath + "\\" + zName))
                        {
                            File.Delete(destinationPath + "\\" + zName);
                        }

                        e.Extract(destinationPath, ExtractExistingFileAction.OverwriteSilently);
                    }
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message + Environment.NewLine + "압축 해제 실패");
            }
        }

        private static bool IsInsideFolder(string baseFolder, string name)
        {
            // The root gets exactly one trailing separator, so "C:\app\BinA" does not accept
            // "C:\app\BinA2\x". The comparison ignores case, as Windows paths do.
            string root = Path.GetFullPath(baseFolder).TrimEnd('\\', '/') + Path.DirectorySeparatorChar;
            string full = Path.GetFullPath(Path.Combine(baseFolder, name));
            return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }
         
        private void fileDownloader_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            // ProgressPercentage runs from 0 to 100 for the current file only, so the bar restarts
            // with each download.
            labelProgressBar1.Value = e.ProgressPercentage;
        }

        private void kill_process()
        {
            //이전에업데이트시 업데이트시 생긴문제 불일치로 인한 오류정리
            kill_process_do("UpdateIxderia");
            kill_process_do("sasacpm");
            register_path();
        }
        private void kill_process_do(string exename)
        { 
            // Every process with this name except the current one is killed.
            Process[] process = Process.GetProcessesByName(exename);
            if (process.Length > 0)
            {
                Process Me = Process.GetCurrentProcess();
                foreach (Process pro in process)
                {
                    if (pro.Id != Me.Id) pro.Kill();
                }
            }
        }
        /// <summary>
        /// Returns true at the first process of that name that is not the current one. It returns
        /// false when no process, or only this one, has the name.
        /// </summary>
        private bool isduplicate_exe(string exename)
        {
            bool ret = false;
            Process[] process = Process.GetProcessesByName(exename);
            if (process.Length > 0)
            {
                Process Me = Process.GetCurrentProcess();
                foreach (Process pro in process)
                {
                    if (pro.Id != Me.Id)
                    {
                        ret = true;
                        return ret;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// sasacpm 경로 레지스트리 등록
        /// </summary>
        public void register_path()
        {
            // This local hides the field. It holds the startup folder with a trailing backslash
            // and is stored under HKCU\Software\sasacpm as "path".
            string ExePath = System.Windows.Forms.Application.StartupPath + "\\";
            try
            {
                RegistryKey rk = Registry.CurrentUser.CreateSubKey("Software").CreateSubKey("sasacpm");
                rk.SetValue("path", ExePath);
                rk.Close();
            }
            catch (Exception)
            {
            }
            // Registry errors are ignored, and the archive cleanup runs either way.
            proc_delete(ExePath);

        }
        private void proc_delete(string ExePath_)
        {

            // Downloaded archives stay in the program folder after extraction. These three fixed
            // names are deleted at startup, and a missing one is skipped.
            string filename = ExePath_ + "BinA.zip";
            if (System.IO.File.Exists(filename))
            {
                System.IO.File.Delete(filename);
            }

            filename = ExePath_ + "ReadExcel.zip";
            if (System.IO.File.Exists(filename))
            {
                System.IO.File.Delete(filename);
            }

            filename = ExePath_ + "ReadExcel2.zip";
            if (System.IO.File.Exists(filename))
            {
                System.IO.File.Delete(filename);
            }
        }

        //www.msftncsi.com/ncsi.txt
        private bool IsInternetConnected()
        {
            // Counts as connected only if NcsiUrl returns exactly "Microsoft NCSI" and the first
            // DNS address of NcsiHost equals NcsiAddress, all three read from the config.
            try
            {
                //Check the response of the connecting webpage.
                WebClient webcli = new WebClient();
                if (webcli.DownloadString(System.Configuration.ConfigurationManager.AppSettings["NcsiUrl"]) != "Microsoft NCSI")
                {
                    return false;
                }  
                //Check the address.
                System.Net.IPHostEntry check = System.Net.Dns.GetHostEntry(System.Configuration.ConfigurationManager.AppSettings["NcsiHost"]);
                // An empty address list makes [0] throw, which the catch turns into false like any
                // other error.
                if (check.AddressList.Count() < 0 || check.AddressList[0].ToString() != System.Configuration.ConfigurationManager.AppSettings["NcsiAddress"])
                {
                    return false;
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }
    }



}
