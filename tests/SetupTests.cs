using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CAD_Setup;
using Microsoft.Win32;
using Xunit;

namespace Tests
{
    public class SetupTests : SetupWorld
    {
        [Google.Cloud.Firestore.FirestoreData]
        public class LogEntry
        {
            [Google.Cloud.Firestore.FirestoreProperty] public string CadDir { get; set; }
            [Google.Cloud.Firestore.FirestoreProperty] public string desc5 { get; set; }
        }

        static void RunProgram() => typeof(FSMain).Assembly.GetType("CAD_Setup.Program").GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);

        FormMain Started()
        {
            string id = Account("lead@mail.example", "secret1");
            FSMain.SignFirestoreDbWithEmailAuthentication("lead@mail.example", "secret1", FireStoreUpload.ApiKey, FireStoreUpload.ProjectId);
            FSMain.Susers = new CAD_Setup.Module.Users { maxcount = "0" };
            var form = new FormMain { email = "lead@mail.example", passwd = "secret1" };
            Dialogs.CloseBoxes(() => form.Show());
            return form;
        }

        [Fact]
        public void Start_signs_in_with_the_saved_account_and_shows_the_main_window()
        {
            Account("lead@mail.example", "secret1");
            FSMain.Add_Document_with_CustomID("config", "ixderia", new System.Collections.Generic.Dictionary<string, object> {
                { "update_help_url", "u" }, { "update_help_pdf", "p" }, { "update_help_txt", Dir + "help.txt" } }).GetAwaiter().GetResult();
            SaveLogin("lead@mail.example", "secret1");
            Registry.CurrentUser.CreateSubKey(@"SOFTWARE\ixderia").SetValue("PrgDirFile", @"C:\Program Files\Autodesk\AutoCAD 2024\Support\acad2024.lsp");
            string title = null;
            bool api = false;
            var texts = new System.Collections.Generic.List<string>();

            Dialogs.Answer(RunProgram, f =>
            {
                if (Dialogs.IsMessageBox(f)) { texts.Add(Dialogs.Text(f)); f.Close(); }
                else if (f is FormMain m)
                {
                    // The main window is closed once its Load, which shows uptxt.txt, is over.
                    if (texts.Count == 0) return false;
                    title = m.Text;
                    api = Dialogs.Get<RadioButton>(m, "rb2").Checked;
                    m.BeginInvoke(new Action(m.Close));
                }
                return true;
            });

            Assert.Equal(File.ReadAllText(Path.Combine(Repo.Root, "001_CADSetup/uptxt.txt")), texts.Single());
            Assert.Equal("SASAC오토플롯 설치", title);
            Assert.True(api);
            Assert.Equal(Dir + "help.txt", Ini("HELP", "TXT", Bin + "Configinput.ini"));
            Assert.Equal("대구", FSMain.Fcenterid);
            var log = FSMain.database.Collection("log").GetSnapshotAsync().GetAwaiter().GetResult().Documents;
            Assert.Equal(new[] { "AutoCAD 2024" }, log.Select(d => d.ConvertTo<LogEntry>().CadDir).Distinct());
            Assert.Equal("AutoCAD 2024", FSMain.database.Collection("users").Document(FSMain.Fuserid).GetSnapshotAsync().GetAwaiter().GetResult().ConvertTo<LogEntry>().desc5);
        }

        [Fact]
        public void Start_with_a_wrong_password_opens_sign_up()
        {
            Account("lead@mail.example", "secret1");
            SaveLogin("lead@mail.example", "wrong!");
            var opened = new System.Collections.Generic.List<Form>();

            Dialogs.Answer(RunProgram, f => { opened.Add(f); f.Close(); return true; });

            Assert.IsType<FormInsUsers>(opened.Single());
        }

        [Fact]
        public void Install_writes_the_startup_lines_the_registry_and_the_plotters()
        {
            FormMain form = Started();

            var texts = Dialogs.CloseBoxes(() => Dialogs.Click(form, "btnInstall_Click"));

            Assert.Equal(new[] { "SASAC오토플롯 설치성공!" }, texts);
            Assert.Equal(new[] { "(princ \"acad\")", "", ";;;[ixderia_START]", "(command \"netload\"  \"" + Bin + "ixderia.dll\"  \"\")",
                "(command \"ixderia\"  \"\") ", ";;;[ixderia_END]", "", ";;;-----BEGIN-SIGNATURE-----", ";;;abc" }, File.ReadAllLines(Lsp));
            Assert.Single(Directory.GetFiles(Dir + "cad2024/Support", "*.bak"));
            var rt = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\ixderia");
            Assert.Equal(Lsp.Replace("cad2024/Support/", "cad2024/Support\\"), rt.GetValue("PrgDirFile"));
            Assert.Equal(DateTime.Now.ToString("yyyy-MM-dd"), rt.GetValue("installdt"));
            Assert.Equal(Path.GetDirectoryName(Bin.TrimEnd('/')) + "/", rt.GetValue("updatepath"));
            Assert.NotEqual("lead@mail.example", rt.GetValue("email"));
            Assert.True(File.Exists(Dir + "plotters/ALNONO DWG To PDF.pc3"));
            Assert.Equal(Dir + "other/;" + Bin.TrimEnd('/') + "\\", Registry.CurrentUser.OpenSubKey(Profile + @"\Variables").GetValue("TRUSTEDPATHS"));

            Assert.Equal(new[] { "SASAC오토플롯 이미설치완료!" }, Dialogs.CloseBoxes(() => Dialogs.Click(form, "btnInstall_Click")));
            Dialogs.Get<ComboBox>(form, "CVER").Text = "2023";
            Assert.Equal(new[] { "R24.2 해당버전이 설치 되어있지 않습니다!." }, Dialogs.CloseBoxes(() => Dialogs.Click(form, "btnInstall_Click")));

            // AutoCAD 2023 beside the current 2024: its own product key, profile and plotter folder.
            const string profile23 = @"SOFTWARE\Autodesk\AutoCAD\R24.2\ACAD-6101:412\Profiles\<<Unnamed Profile>>";
            Directory.CreateDirectory(Dir + "cad2023/Support");
            File.WriteAllLines(Dir + "cad2023/Support/acad2023.lsp", new[] { "(princ)", ";;;-----BEGIN-SIGNATURE-----" });
            using (var lm = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
                lm.CreateSubKey(@"SOFTWARE\Autodesk\AutoCAD\R24.2\InstalledProducts").SetValue("", Dir + "cad2023/");
            Registry.CurrentUser.CreateSubKey(@"SOFTWARE\Autodesk\AutoCAD\R24.2").SetValue("CurVer", "ACAD-6101:412");
            Registry.CurrentUser.CreateSubKey(@"SOFTWARE\Autodesk\AutoCAD\R24.2\ACAD-6101:412\Profiles").SetValue("", "<<Unnamed Profile>>");
            Registry.CurrentUser.CreateSubKey(profile23 + @"\Variables").SetValue("TRUSTEDPATHS", Dir + "other/");
            Registry.CurrentUser.CreateSubKey(profile23 + @"\General").SetValue("PrinterConfigDir", Dir + "plotters2023/");

            Assert.Equal(new[] { "SASAC오토플롯 설치성공!" }, Dialogs.CloseBoxes(() => Dialogs.Click(form, "btnInstall_Click")));
            Assert.True(File.Exists(Dir + "plotters2023/ALNONO DWG To PDF.pc3"));
            Assert.Equal(Dir + "other/;" + Bin.TrimEnd('/') + "\\", Registry.CurrentUser.OpenSubKey(profile23 + @"\Variables").GetValue("TRUSTEDPATHS"));
        }

        [Fact]
        public void Uninstall_removes_the_lines_and_the_key_and_clears_the_licence()
        {
            FormMain form = Started();
            Assert.Equal(new[] { "제거할자료 없음!" }, Dialogs.CloseBoxes(() => Dialogs.Click(form, "btnUnInstall_Click")));
            Dialogs.CloseBoxes(() => Dialogs.Click(form, "btnInstall_Click"));
            foreach (string bak in Directory.GetFiles(Dir + "cad2024/Support", "*.bak")) File.Delete(bak);

            var texts = Dialogs.CloseBoxes(() => Dialogs.Click(form, "btnUnInstall_Click"));

            Assert.Equal(new[] { "SASAC오토플롯 제거성공!\n종료합니다." }, texts);
            Assert.Equal(new[] { "(princ \"acad\")", "", "", ";;;-----BEGIN-SIGNATURE-----", ";;;abc" }, File.ReadAllLines(Lsp));
            Assert.Single(Directory.GetFiles(Dir + "cad2024/Support", "*.bak"));
            Assert.Null(Registry.CurrentUser.OpenSubKey(@"SOFTWARE\ixderia"));
            Assert.Equal("0", File.ReadAllText(Bin + "lic.txt"));
            Assert.True(form.IsDisposed);
        }

        [Fact]
        public void Plot_version_help_and_licence_buttons()
        {
            FormMain form = Started();
            File.WriteAllText(Dir + "help.txt", "[라이센스]\n라이센스 도움말\n[DWG결합]\n결합");
            ixderia.Util.add_ini("HELP", "TXT", Dir + "help.txt", Bin + "Configinput.ini");

            Dialogs.Click(form, "rb1_Click");
            Assert.Equal("LISP", Ini("PLOT", "PLOT", Bin + "Configinput.ini"));
            Dialogs.Click(form, "rb2_Click");
            Assert.Equal("API", Ini("PLOT", "PLOT", Bin + "Configinput.ini"));

            Assert.Equal(new[] { "라이센스 도움말" }, Dialogs.CloseBoxes(() => Dialogs.Click(form, "btnHelp_Click")));
            Assert.StartsWith("알림 관리자이거나 또는 정식 버전을 구매", Dialogs.CloseBoxes(() => Dialogs.Click(form, "btnLicense_Click")).Single());
        }
    }
}
