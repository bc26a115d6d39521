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
        [Fact]
        public void Downloads_and_extracts_the_update_then_starts_the_program()
        {
            int port = Repo.FreePort();
            string www = Repo.TempDir();
            var server = Repo.Start("bash", Path.Combine(Repo.Root, "stubs/update-server/serve.sh") + " " + port + " " + www, Repo.Root);
            try
            {
                string url = "http://127.0.0.1:" + port + "/";
                for (int i = 0; i < 300; i++)
                {
                    try { new WebClient().DownloadString(url + "update.txt"); break; }
                    catch (WebException) { Thread.Sleep(100); }
                }
                string dir = Repo.TempDir();
                foreach (string f in Directory.GetFiles(Path.Combine(Repo.Root, "004_UpdateIxderia/bin/Debug")))
                    File.Copy(f, Path.Combine(dir, Path.GetFileName(f)));
                string config = Path.Combine(dir, "UpdateIxderia.exe.config");
                File.WriteAllText(config, File.ReadAllText(config).Replace("https://updates.example/", url)
                    .Replace("http://www.msftncsi.com/", url).Replace("dns.msftncsi.com", "localhost").Replace("131.107.255.255", "127.0.0.1"));

                var updater = Repo.Start("mono", "UpdateIxderia.exe", dir);
                Assert.True(updater.WaitForExit(120000));

                Assert.True(File.Exists(Path.Combine(dir, "BinA", "sasacpm.exe")));
                Assert.True(File.Exists(Path.Combine(dir, "BinA", "도움말.txt")));
                // The programs that the updater started have ended before their starts are counted.
                foreach (var p in System.Diagnostics.Process.GetProcesses())
                    try { if (File.ReadAllText("/proc/" + p.Id + "/cmdline").Contains(dir)) p.WaitForExit(); } catch (IOException) { }
                Assert.Equal(new[] { "started" }, File.ReadAllLines(Path.Combine(dir, "started.txt")));
            }
            finally { server.Kill(); }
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
