using System.IO;
using Microsoft.Win32;
using UnInstallixderia;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public class UninstallTests
    {
        const string Profile = @"SOFTWARE\Autodesk\AutoCAD\R24.3\ACAD-7101:412\Profiles\<<Unnamed Profile>>\Variables";

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void Removes_the_startup_lines_the_trusted_path_and_the_key(bool withFolder)
        {
            string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName + "/";
            string lsp = dir + "acad2024.lsp";
            File.WriteAllLines(lsp, new[] { "(princ)", ";;;[ixderia_START]", "(command \"netload\" \"" + dir + "ixderia.dll\")",
                "(command \"ixderia\"  \"\") ", ";;;[ixderia_END]", ";;;-----BEGIN-SIGNATURE-----" });
            using (var k = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\ixderia"))
            {
                k.SetValue("PrgDirFile", lsp);
                foreach (var name in new[] { "PrgDir", "PrgDir2" }) k.SetValue(name, dir);
                k.SetValue("PrgDir3", withFolder ? dir : "");
                k.SetValue("TRUSTEDPATHS", Profile.Substring("SOFTWARE\\".Length));
            }
            using (var v = Registry.CurrentUser.CreateSubKey(Profile)) v.SetValue("TRUSTEDPATHS", "/a/;" + dir + ";/b/");

            var texts = Dialogs.CloseBoxes(() => new FormMain().Show());

            Assert.Equal(new[] { "SASAC오토플롯 정상제거성공!\n종료합니다." }, texts);
            Assert.Equal(new[] { "(princ)", ";;;-----BEGIN-SIGNATURE-----" }, File.ReadAllText(lsp).Split('\n'));
            Assert.Single(Directory.GetFiles(dir, "acad2024.lsp*.bak"));
            // Without PrgDir3 the trusted paths stay as they are; no key but the profile's is written.
            using (var v = Registry.CurrentUser.OpenSubKey(Profile)) Assert.Equal(withFolder ? "/a/;/b/" : "/a/;" + dir + ";/b/", v.GetValue("TRUSTEDPATHS"));
            Assert.Null(Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Autodesk\AutoCAD\Profiles"));
            Assert.Null(Registry.CurrentUser.OpenSubKey(@"SOFTWARE\ixderia"));
        }

        [Fact]
        public void Says_there_is_nothing_to_remove_without_the_key()
        {
            Registry.CurrentUser.DeleteSubKeyTree(@"SOFTWARE\ixderia", false);

            var texts = Dialogs.CloseBoxes(() => new FormMain().Show());

            Assert.Equal(new[] { "제거할자료 없음!" }, texts);
        }
    }
}
