extern alias plugin;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Microsoft.Win32;
using Xunit;

namespace Tests
{
    public class StartMenuTests
    {
        // An install as setup leaves it: the registry values and the plug-in's files in BinA.
        readonly string install = PluginInstall.Prepare();
        string Bin => install + "BinA\\";
        readonly Database db = new Database(true, false);

        string Run(string input, Func<Form, bool> answer = null) => PluginTests.Run(db, input, answer);

        bool HasLayer(string name)
        {
            using (Transaction tr = db.TransactionManager.StartTransaction())
                return ((LayerTable)tr.GetObject(db.LayerTableId, OpenMode.ForRead)).Has(name);
        }

        [Fact]
        public void The_login_check_stops_when_open_is_no()
        {
            Registry.CurrentUser.CreateSubKey(@"SOFTWARE\ixderia").SetValue("open", "no");
            string output = Run("ixderia\n");
            Assert.False(HasLayer("DIM"));
            Assert.DoesNotContain("(load ", output);
        }

        [Fact]
        public void Bm_builds_the_menu_in_the_install_folder_and_smenu_reloads_it()
        {
            string output = Run("ixderia\nbm\nbm\nsmenu\n");

            Assert.Contains("\"" + Bin + "ixderian.cuix\" does not exist - building it.", output);
            Assert.Contains("\"" + Bin + "ixderian.cuix\" exists - loading it.", output);
            Assert.Contains("PopMenuItem Name=\"PDF생성\"", File.ReadAllText(install + "BinA/ixderian.cuix"));
            Assert.Contains("Menu unloaded: " + (Bin + "ixderian.cuix").ToLower() + "\nMenu loaded: " + (Bin + "ixderian.cuix").ToLower(), output.Replace("\r", ""));
            Autodesk.AutoCAD.ApplicationServices.Application.UnloadPartialMenu((Bin + "ixderian.cuix").ToLower());
            Assert.Contains("Command: bml\nMenu loaded: " + (Bin + "ixderian.cuix").ToLower(), Run("bml\n").Replace("\r", ""));
        }

        [Fact]
        public void Scmd_runs_the_chosen_short_command_next()
        {
            string output = Run("scmd\n", f =>
            {
                Dialogs.Get<ListBox>(f, "list").SelectedItem = "SLM";
                Dialogs.Click(f, "btnOk_Click");
                return true;
            });

            Assert.Contains("Command: SLM", output);
            Assert.True(HasLayer("BLOCKMAKE"));
        }

        [Fact]
        public void Ap_sample_opens_the_sample_form_or_says_it_is_missing()
        {
            Run("ixderia\nap_sample\n");
            Assert.EndsWith("A3샘플폼.dwg", Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.Name);

            File.Delete(install + "BinA/A3샘플폼.dwg");
            Assert.Contains("** ALERT:  파일이 존재하지 않습니다.", Run("ap_sample\n"));
        }

        [Fact]
        public void Ap_help_belbelor_and_aselupdate_r_start_their_programs()
        {
            File.WriteAllText(install + "UpdateIxderia.exe", "#!/bin/sh\necho updater started\n");
            Process.Start("chmod", "+x " + install + "UpdateIxderia.exe").WaitForExit();
            // The host program as a user starts it, stubs/bin on its PATH.
            var info = new ProcessStartInfo("mono", "stubs/AutoCAD/Host/bin/Debug/AcadHost.exe 002_ixderia/bin/Debug/ixderia.dll")
                { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true, WorkingDirectory = Repo.Root };
            info.EnvironmentVariables["PATH"] = Repo.Root + "/stubs/bin:" + Environment.GetEnvironmentVariable("PATH");
            string output;
            using (var host = Process.Start(info))
            {
                host.StandardInput.Write("ixderia\nap_help\nbelbelor\naselupdate_r\n");
                host.StandardInput.Close();
                output = host.StandardOutput.ReadToEnd();
            }

            Assert.Contains("chrome.exe https://docs.example/ixderia/ixderiahelp.pdf#page=1\n", output);
            Assert.Contains("explorer.exe https://www.toolmaker.example\n", output);
            Assert.Contains("updater started\n", output);
        }

        [Fact]
        public void Blom_writes_each_sheet_frame_to_its_own_drawing()
        {
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                ObjectId frame = PluginTests.Frame(tr, db, 100, 70);
                var space = (BlockTableRecord)tr.GetObject(db.CurrentSpaceId, OpenMode.ForWrite);
                foreach (double x in new[] { 0.0, 200.0 })
                {
                    space.AppendEntity(new BlockReference(new Point3d(x, 0, 0), frame));
                    space.AppendEntity(new Line(new Point3d(x + 10, 10, 0), new Point3d(x + 50, 10, 0)));
                }
                tr.Commit();
            }
            string folder = Repo.TempDir();
            Func<Form, bool> answer = f =>
            {
                if (Dialogs.IsMessageBox(f)) { f.Close(); return true; }
                Dialogs.Get<TextBox>(f, "eFolder").Text = folder;
                Dialogs.Get<TextBox>(f, "eFile").Text = "sheet";
                Dialogs.Click(f, "btnOk_Click");
                return true;
            };

            string output = Run("ixderia\nblom\n-10,-10\n320,80\n", answer);

            Assert.Contains("** ALERT: SUCCESS 2 개 생성성공!", output);
            foreach (int n in new[] { 1, 2 })
            {
                string[] lines = File.ReadAllLines(Path.Combine(folder, "sheet_" + n + ".dwg"));
                Assert.Single(lines.Where(l => l.StartsWith("INSERT\t")));
                Assert.Single(lines.Where(l => l.StartsWith("LINE\t")));
            }
            Assert.Contains("** ALERT: error 자료 없음!", Run("blom\n1000,1000\n1100,1100\n", answer));
        }
    
        [Fact]
        public void Bu_without_hyperlinked_lines_in_the_area_says_there_is_no_data()
        {
            Assert.Contains("** ALERT: error 자료 없음!", Run("ixderia\nbu\n0,0\n100,100\n"));
        }
    }
}
