using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using CAD_Setup;
using Microsoft.Win32;

namespace Tests
{
    // What setup finds on a machine: its own files, an AutoCAD 2024 install with a signed startup
    // script, the CAD profile in the registry, and a Firestore data folder (the working folder).
    public abstract class SetupWorld
    {
        protected const string Profile = @"SOFTWARE\Autodesk\AutoCAD\R24.3\ACAD-7101:412\Profiles\<<Unnamed Profile>>";
        protected readonly string Dir = Repo.TempDir() + "/";
        protected readonly string Bin = Application.StartupPath + "/";
        protected readonly string Lsp;

        protected SetupWorld()
        {
            Environment.CurrentDirectory = Dir;
            FSMain.ExePath = Application.StartupPath + @"\";  // as in a new process; the main window moves it
            File.Copy(Path.Combine(Repo.Root, "001_CADSetup/opt.ini"), Bin + "opt.ini", true);
            File.Delete(Bin + "Configinput.ini");
            File.Delete(Bin + "lic.txt");
            Registry.CurrentUser.DeleteSubKeyTree(@"SOFTWARE\ixderia", false);

            Lsp = Dir + "cad2024/Support/acad2024.lsp";
            Directory.CreateDirectory(Dir + "cad2024/Support");
            File.WriteAllLines(Lsp, new[] { "(princ \"acad\")", ";;;-----BEGIN-SIGNATURE-----", ";;;abc" });
            using (var lm = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
            {
                lm.CreateSubKey(@"SOFTWARE\Autodesk\AutoCAD\R24.3\InstalledProducts").SetValue("", Dir + "cad2024/");
                lm.DeleteSubKeyTree(@"SOFTWARE\Autodesk\AutoCAD\R24.2", false);
            }
            Registry.CurrentUser.CreateSubKey(Profile + @"\Variables").SetValue("TRUSTEDPATHS", Dir + "other/");
            CadProfile(Dir + "plotters/");
            string plotters = Path.GetDirectoryName(Path.GetDirectoryName(Bin)) + "/Plotters";
            Directory.CreateDirectory(plotters);
            foreach (string pc3 in Directory.GetFiles(Path.Combine(Repo.Root, "001_CADSetup/Plotters")))
                File.Copy(pc3, Path.Combine(plotters, Path.GetFileName(pc3)), true);
        }

        // AutoCAD 2024's current profile in HKCU, with the folder of its plot configurations.
        internal static void CadProfile(string printerConfigDir)
        {
            Registry.CurrentUser.CreateSubKey(@"SOFTWARE\Autodesk\AutoCAD").SetValue("CurVer", "R24.3");
            Registry.CurrentUser.CreateSubKey(@"SOFTWARE\Autodesk\AutoCAD\R24.3").SetValue("CurVer", "ACAD-7101:412");
            Registry.CurrentUser.CreateSubKey(@"SOFTWARE\Autodesk\AutoCAD\R24.3\ACAD-7101:412\Profiles").SetValue("", "<<Unnamed Profile>>");
            Registry.CurrentUser.CreateSubKey(Profile + @"\General").SetValue("PrinterConfigDir", printerConfigDir);
        }

        // A registered account with its user document, signed in as setup's user when asked.
        protected static string Account(string email, string password, string maxcount = "3", string gr_cd = null)
        {
            string id = FSMain.CreateFirestoreDbWithEmailAuthentication(email, password, FireStoreUpload.ApiKey, FireStoreUpload.ProjectId, "", "");
            FSMain.Add_Document_with_CustomID(FSMain.get_areauser(), id, new Dictionary<string, object> {
                { "userid", id }, { "email", email }, { "password", password }, { "name", "회사" + email[0] }, { "tel", "0101234567" },
                { "centerid", "대구" }, { "gr_cd", gr_cd ?? id }, { "hpmodel", "L-001" }, { "maxcount", maxcount },
                { "desc2", "2027-12-31" }, { "project", "ixderia" }, { "uuid", "" } }).GetAwaiter().GetResult();
            return id;
        }

        protected static void SaveLogin(string email, string password)
        {
            ixderia.Util.add_ini("Login", "email", email, FSMain.ExePath + "opt.ini");
            ixderia.Util.add_ini("Login", "passwd", password, FSMain.ExePath + "opt.ini");
        }

        protected static string Ini(string section, string key, string file) => ixderia.Util.read_ini(section, key, "", 256, file).ToString();
    }
}
