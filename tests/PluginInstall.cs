using System.IO;
using Microsoft.Win32;

namespace Tests
{
    // The plug-in installed as setup leaves it: its drawings in <install>/BinA/ and DWG/ (the menu
    // is left for bm to build) and HKCU\SOFTWARE\ixderia pointing at them.
    static class PluginInstall
    {
        public static string Prepare(string open = "yes")
        {
            string install = Repo.TempDir() + "/";
            string shipped = Path.Combine(Repo.Root, "002_ixderia");
            foreach (string file in Directory.GetFiles(shipped, "*.dwg", SearchOption.AllDirectories))
            {
                string target = install + file.Substring(shipped.Length + 1);
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target);
            }
            using (RegistryKey k = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\ixderia"))
            {
                k.SetValue("path", install + "BinA\\");
                k.SetValue("open", open);
                k.SetValue("updatepath", install);
                k.SetValue("PrgDirFile", @"C:\Program Files\Autodesk\AutoCAD 2024\Support\acad2024.lsp");
                k.SetValue("installdt", "2020-01-01");
            }
            return install;
        }
    }
}
