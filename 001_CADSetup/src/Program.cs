using System;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using CAD_Setup.Module;


namespace CAD_Setup
{
    static class Program
    {
        /// <summary>
        /// 해당 애플리케이션의 주 진입점입니다.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // The account that sign-up saved; without one, or when it cannot sign in, sign-up runs.
            if (SignIn() == null)
            {
                using (FormInsUsers f = new FormInsUsers())
                {
                    if (f.ShowDialog() != DialogResult.OK || SignIn() == null) return;
                }
            }

            FSMain.Susers = FSMain.database.Collection(FSMain.get_areauser()).Document(FSMain.Fuserid).GetSnapshotAsync().Result.ConvertTo<Users>();
            FSMain.Saconfig = FSMain.database.Collection("config").Document(FSMain.Fproject).GetSnapshotAsync().Result.ConvertTo<Aconfig>() ?? new Aconfig();
            FSMain.FName = FSMain.Susers.name;
            FSMain.Fcenterid = FSMain.Susers.centerid;
            FSMain.Fgr_cd = FSMain.Susers.gr_cd;

            FormMain form = new FormMain();
            form.email = Util.read_ini("Login", "email", "", 128, FSMain.ExePath + "opt.ini").ToString();
            form.passwd = Passwd();
            Application.Run(form);
        }

        static string SignIn()
        {
            string email = Util.read_ini("Login", "email", "", 128, FSMain.ExePath + "opt.ini").ToString();
            return email.Length < 1 ? null : FSMain.SignFirestoreDbWithEmailAuthentication(email, Passwd(), FireStoreUpload.ApiKey, FireStoreUpload.ProjectId);
        }

        // The saved password, which sign-up protects for this Windows user; one saved as plain text
        // before that is taken as it stands.
        static string Passwd()
        {
            string passwd = Util.read_ini("Login", "passwd", "", 1024, FSMain.ExePath + "opt.ini").ToString();
            try
            {
                return Encoding.UTF8.GetString(ProtectedData.Unprotect(Convert.FromBase64String(passwd), null, DataProtectionScope.CurrentUser));
            }
            catch (Exception)
            {
                return passwd;
            }
        }
    }
}
