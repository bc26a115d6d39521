using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using UpdateIxderia;
using Xunit;

namespace Tests
{
    public class UpdaterTests
    {
        // The local update server on a free port (its files in www), once it answers.
        static Process Serve(out string url, out string www)
        {
            int port = Repo.FreePort();
            www = Repo.TempDir();
            url = "http://127.0.0.1:" + port + "/";
            var server = Repo.Start("bash", Path.Combine(Repo.Root, "stubs/update-server/serve.sh") + " " + port + " " + www, Repo.Root);
            for (int i = 0; i < 300; i++)
            {
                try { new WebClient().DownloadString(url + "update.txt"); break; }
                catch (WebException) { Thread.Sleep(100); }
            }
            return server;
        }

        // The updater's files in a folder of their own, its config pointed at the server.
        static string Install(string url)
        {
            string dir = Repo.TempDir();
            foreach (string f in Directory.GetFiles(Path.Combine(Repo.Root, "004_UpdateIxderia/bin/Debug")))
                File.Copy(f, Path.Combine(dir, Path.GetFileName(f)));
            string config = Path.Combine(dir, "UpdateIxderia.exe.config");
            File.WriteAllText(config, File.ReadAllText(config).Replace("https://updates.example/", url)
                .Replace("http://www.msftncsi.com/", url).Replace("dns.msftncsi.com", "localhost").Replace("131.107.255.255", "127.0.0.1"));
            return dir;
        }

        [Fact]
        public void Downloads_and_extracts_the_update_then_starts_the_program()
        {
            Process server = Serve(out string url, out _);
            try
            {
                string dir = Install(url);

                var updater = Repo.Start("mono", "UpdateIxderia.exe", dir);
                Assert.True(updater.WaitForExit(120000));

                Assert.True(File.Exists(Path.Combine(dir, "BinA", "sasacpm.exe")));
                Assert.True(File.Exists(Path.Combine(dir, "BinA", "도움말.txt")));
                // The programs that the updater started have ended before their starts are counted.
                foreach (var p in Process.GetProcesses())
                    try { if (File.ReadAllText("/proc/" + p.Id + "/cmdline").Contains(dir)) p.WaitForExit(); } catch (IOException) { }
                Assert.Equal(new[] { "started" }, File.ReadAllLines(Path.Combine(dir, "started.txt")));
            }
            finally { server.Kill(); }
        }

        // Runs the updater in a domain of its own, with its own config, against the local server
        // whose files break changes first; gives what it showed (see InDomain) and its folder.
        static string[] RunInDomain(Action<string> breakServer, out string dir)
        {
            Process server = Serve(out string url, out string www);
            try
            {
                breakServer(www);
                dir = Install(url);
                string cwd = Environment.CurrentDirectory;
                AppDomain domain = AppDomain.CreateDomain("updater", null, new AppDomainSetup
                    { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = Path.Combine(dir, "UpdateIxderia.exe.config") });
                Environment.CurrentDirectory = dir;
                try { return ((InDomain)domain.CreateInstanceAndUnwrap(typeof(InDomain).Assembly.FullName, typeof(InDomain).FullName)).Run(); }
                finally { Environment.CurrentDirectory = cwd; AppDomain.Unload(domain); }
            }
            finally { server.Kill(); }
        }

        static void Edit(string file, string from, string to) => File.WriteAllText(file, File.ReadAllText(file).Replace(from, to));

        [Fact]
        public void Another_updater_version_shows_the_reinstall_notice_and_update_starts_the_setup()
        {
            string[] shown = RunInDomain(www => Edit(Path.Combine(www, "update.txt"), "codeupdate=1.0.0.0", "codeupdate=9.9.9.9"), out string dir);

            Assert.Equal(new[] { "재설치할 업데이트 할자료가 있읍니다.업데이트하세요.", "프로그램을 다시 설치 합니다!" }, shown);
            for (int i = 0; i < 300 && !File.Exists(Path.Combine(dir, "started.txt")); i++) Thread.Sleep(20);
            Assert.True(File.Exists(Path.Combine(dir, "started.txt")));
        }

        [Theory]
        [InlineData("codeupdate=1.0.0.0", "Index was outside the bounds of the array.")]
        [InlineData("code=1.0.0.3", "서버Url error  : http://127.0.0.1:")]
        [InlineData("BinA.zip", "오류 : The remote server returned an error: (404) File not found.")]
        public void A_broken_update_list_or_a_failed_download_is_told_and_the_updater_ends(string missing, string told)
        {
            string[] shown = RunInDomain(www =>
            {
                if (missing == "BinA.zip") File.Delete(Path.Combine(www, missing));
                else Edit(Path.Combine(www, "update.txt"), missing, "");
            }, out _);

            // The failure is told once, and no window stays after it.
            Assert.StartsWith(told, Assert.Single(shown));
        }

        // Opens the updater, presses Update on its re-install notice, and gives the notice and the
        // boxes shown, then "still open" where the updater's window stayed after a box.
        public class InDomain : MarshalByRefObject
        {
            public string[] Run()
            {
                var shown = new List<string>();
                Dialogs.Answer(() => new FormUpdate().ShowDialog(), f =>
                {
                    if (Dialogs.IsMessageBox(f)) { shown.Add(Dialogs.Text(f)); f.Close(); return true; }
                    string notice = Dialogs.Get<Label>(f, "lMes").Text;
                    if (!notice.StartsWith("재설치"))
                    {
                        if (shown.Count == 0 || !f.Visible) return false;
                        shown.Add("still open");
                        f.Close();
                        return true;
                    }
                    shown.Add(notice);
                    // Pressed from a timer of its own, so that the boxes it opens are answered too.
                    var press = new System.Windows.Forms.Timer { Interval = 20 };
                    press.Tick += (s, e) => { press.Stop(); Dialogs.Click(f, "btnUpdate_Click"); };
                    press.Start();
                    return true;
                });
                return shown.ToArray();
            }
        }

        [Fact]
        public void Extraction_skips_an_entry_that_would_land_outside_the_folder()
        {
            string dir = Repo.TempDir();
            string zip = Path.Combine(dir, "u.zip");
            using (var archive = ZipFile.Open(zip, ZipArchiveMode.Create))
            {
                foreach (string name in new[] { "../outside.txt", "inside.txt" })
                    using (var w = new StreamWriter(archive.CreateEntry(name).Open())) w.Write(name);
            }

            new FormUpdate().ExtractZipByIonic(zip, Path.Combine(dir, "u"));

            Assert.True(File.Exists(Path.Combine(dir, "u", "inside.txt")));
            Assert.False(File.Exists(Path.Combine(dir, "outside.txt")));
        }

        [Fact]
        public void An_unreachable_server_says_so_and_closes()
        {
            var form = new FormUpdate();
            DialogResult result = DialogResult.None;

            var texts = Dialogs.CloseBoxes(() => result = form.ShowDialog());

            Assert.Equal(new[] { "인터넷연결을 확인 하세요!" }, texts);
            Assert.Equal(DialogResult.OK, result);
        }
    }
}
