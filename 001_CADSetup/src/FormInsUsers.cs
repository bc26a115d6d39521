/*
 * Registers a new account. The create button validates the form, creates an email/password user
 * through FSMain, writes a user document and a group document keyed by the new FSMain.Fuserid,
 * then signs in and requests a verification email. Closing, by button or after sign-up, stores the
 * email and a DPAPI-protected password in opt.ini under FSMain.ExePath and returns
 * DialogResult.OK. FSMain's static fields (Fuserid, Fproject, Fcenterid, Femail, database) are
 * shared state: Fuserid must be set by the create call before either save method runs, because
 * both use it as the document ID.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Forms;

using Google.Cloud.Firestore;
using System.Reflection;
using Firebase.Auth;

using CAD_Setup.Module;
using System.Text.RegularExpressions;
using System.Security.Cryptography;
using System.Text;

namespace CAD_Setup
{
    public partial class FormInsUsers : Form
    {
        /// <summary>
        /// Records the Name of each TextBox whose change reaches centerid_TextChanged; the Load
        /// handler empties it, so each showing of the form starts with an empty list.
        /// </summary>
        List<string> edtEventKey = new List<string>();

        public FormInsUsers()
        {
            InitializeComponent();
        }

        private void FormInsUsers_Load(object sender, EventArgs e)
        {
            edtEventKey.Clear();
        }

        /// <summary>
        /// Checks the fields in order and stops at the first failure, showing a message with the
        /// offending text appended. Email passes if it contains any "@": "a@" splits into two parts
        /// and passes, while "abc" gives one part and fails. Lengths are measured after Trim, so "
        /// ab  " counts as 2.
        /// </summary>
        bool Proc_sign_Auth_Cr()
        {
            bool rs = true;
            if (email.Text.Trim().Split(new string[] { "@" }, StringSplitOptions.None).Length < 2)
            {
                MessageBox.Show("이메일 폼이 아닙니다" + email.Text);
                rs = false; return rs;
            }
            if (password.Text.Trim().Length < 6)
            {
                MessageBox.Show("비밀번호는 6자 이상 이어야 합니다" + password.Text);
                rs = false; return rs;
            }
            if (name.Text.Trim().Length < 2)
            {
                MessageBox.Show("회사명은  2자 이상 이어야 합니다" + name.Text);
                rs = false; return rs;
            }
            if (dae.Text.Trim().Length < 2)
            {
                MessageBox.Show("대표자는  2자 이상 이어야 합니다" + dae.Text);
                rs = false; return rs;
            }

            // Ten trimmed characters are needed, so "0101234567" passes; no check here enforces
            // the digits-only hint shown in label2.
            if (tel.Text.Trim().Length < 10)
            {
                MessageBox.Show("전화번호는 10자 이상 이어야 합니다" + tel.Text);
                rs = false; return rs;
            }
            

            return rs;
        }
        /// <summary>
        /// Clears Fuserid first so the length test below reflects only this sign-in. A non-null
        /// result plus an id longer than 10 characters counts as success. The form then closes
        /// whether or not the verification email call returned true.
        /// </summary>
        void Proc_sign_Auth()
        {
            FSMain.Fuserid = "";
            if (FSMain.SignFirestoreDbWithEmailAuthentication(email.Text.Trim(), password.Text.Trim(), FireStoreUpload.ApiKey, FireStoreUpload.ProjectId) != null)
            {
                if (FSMain.Fuserid.Length > 10)
                {
                    MessageBox.Show("검증중 접속키 성공=>" + FSMain.Fuserid);
                    if (FSMain.SendEmailVerificationAsync(email.Text.Trim(), password.Text.Trim(), FireStoreUpload.ApiKey))
                    {
                        MessageBox.Show("인증확인 이메일을 보냈습니다! 이메일에 들어가서 사삭오토플롯 에서 보낸 이메일을  인증확인을  실행 하세요!\n이메일인증후에 인증확인 버튼을 클릭하세요!");
                    }
                    btnClose_do();
                }
                
            }
        }

        /// <summary>
        /// Reads one document; if it exists the form closes, otherwise it waits about a second
        /// through Util.DelaySystem(1000) and returns without reading again.
        /// </summary>
        async void GetSpecificData_Groups(string coll,string docu)
        {
            DocumentReference docRef = FSMain.database.Collection(coll).Document(docu);
            DocumentSnapshot snapshot = await docRef.GetSnapshotAsync();
            if (snapshot.Exists)
            {
                btnClose_do();
            }
            else
            {
                Util.DelaySystem(1000);
                
            }
        }
        /// <summary>
        /// Same single read as GetSpecificData_Groups, but a missing document produces a failure
        /// message instead of a wait.
        /// </summary>
        async void GetSpecificData_Groups2(string coll, string docu)
        {
            DocumentReference docRef = FSMain.database.Collection(coll).Document(docu);
            DocumentSnapshot snapshot = await docRef.GetSnapshotAsync();
            if (snapshot.Exists)
            {
                btnClose_do();
            }
            else
            {
                MessageBox.Show("생성실패! 약 1분에 후에 다시  회사 다시 실행 바람");
            }

        }
        /// <summary>
        /// Deletes the auth account for the given credentials through FSMain; the returned flag is
        /// not acted on.
        /// </summary>
        void Del_User_Auth(string email_, string password_, bool IsSingle = true)
        {
            if (FSMain.DeleteFirestoreDbWithEmailAuthentication2(email_, password_, FireStoreUpload.ApiKey, true))
            {               
            }

        }

        /// <summary>
        /// The end date is today's date at midnight plus 31 days. Its string form follows the
        /// machine's short date format, and that same string goes to both the registry and the
        /// document.
        /// </summary>
        async Task<bool> save_user()
        {
            string YMD = DateTime.Now.ToString("yyyy-MM-dd");
            DateTime thirtyDaysFromNow = Convert.ToDateTime(YMD).AddDays(31);
            string thirtyDaysFromNowStr = thirtyDaysFromNow.ToShortDateString();

            RegisterTool regTool = new RegisterTool();
            // The value is encoded by Util.en and written before the Firestore save, so it remains
            // in the registry even if the save returns false.
            regTool.WriteUserReg("ixderia\\", "mandt", Util.en(thirtyDaysFromNowStr));//제어판 등록을위해서

            // Most values pass through Util.ConSpaceZero, but div, gr_cd, desc5 and maxcount are
            // written as they stand. gr_cd is the user's own id, and desc1 holds the start date
            // while desc2 and desc3 hold the end date.
            Dictionary<string, object> user = new Dictionary<string, object>
            {
                {"userid",  FSMain.Fuserid},
                {"name",  Util.ConSpaceZero(name.Text)},	
                {"email",  Util.ConSpaceZero(email.Text)},
                {"tel",  Util.ConSpaceZero(tel.Text) },
                {"etc", Util.ConSpaceZero("leader") },
                {"regid", Util.ConSpaceZero(regid.Text )},
                {"profileImageUrl", Util.ConSpaceZero(profileImageUrl.Text )},
                {"div", "leader" },
                {"gr_cd", FSMain.Fuserid},
                {"centerid", Util.ConSpaceZero(FSMain.Fcenterid)},
                {"div_use", Util.ConSpaceZero(div_use.Text)},
                {"hpmodel", Util.ConSpaceZero(hpmodel.Text)},
                {"uuid", Mac.GetOsID()},
                {"project", Util.ConSpaceZero(FSMain.Fproject)},
                {"opt1", Util.ConSpaceZero(opt1.Text)},
                {"opt2", Util.ConSpaceZero(opt2.Text)},
                {"opt3", Util.ConSpaceZero(opt3.Text)},
                {"desc1", Util.ConSpaceZero(YMD) },
                {"desc2", Util.ConSpaceZero(thirtyDaysFromNowStr) },
                {"desc3", Util.ConSpaceZero(thirtyDaysFromNowStr) },
                {"desc4", Util.ConSpaceZero(desc4.Text) },
                {"desc5", "1" },
                {"maxcount", "0" },

            };
            return await FSMain.Add_Document_with_CustomID(FSMain.get_areauser(), FSMain.Fuserid, user);
            

        }
        /// <summary>
        /// Passes the pairs ("usersc", Fuserid) and ("groupsc", Fuserid) to
        /// Add_Document_with_CustomID_2 and blocks on its Result. The email comes from
        /// FSMain.Femail, not from the text box.
        /// </summary>
        async Task<bool> save_user_check()
        {
            Dictionary<string, object> group = new Dictionary<string, object>
            {
                {"userid",  Util.ConSpaceZero(FSMain.Fuserid)},
                {"email",  Util.ConSpaceZero(FSMain.Femail)},
                {"gr_cd", FSMain.Fuserid},
                {"gr_nm",  Util.ConSpaceZero(name.Text)},
                {"dae", Util.ConSpaceZero(dae.Text) },
            };
            return FSMain.Add_Document_with_CustomID_2("usersc", FSMain.Fuserid, "groupsc", FSMain.Fuserid, group).Result;

        }



        /// <summary>
        /// Fproject is set first because it leads the string passed at account creation. That
        /// string joins Fproject, dae, name, the +30-day date and tel with "_" and ends in "_au".
        /// </summary>
        async void button1_Click(object sender, EventArgs e)
        {
            FSMain.Fproject = "ixderia";
            DateTime toDay = DateTime.Now;//현재일을 구한다
            toDay = Convert.ToDateTime(toDay.ToString("yyyy-MM-dd"));
            DateTime thirtyDaysFromNow = toDay.AddDays(30);
            string thirtyDaysFromNowStr = thirtyDaysFromNow.ToShortDateString();

            if (Proc_sign_Auth_Cr())
            {
                string usrchk = FSMain.CreateFirestoreDbWithEmailAuthentication(email.Text.Trim(), password.Text.Trim(), FireStoreUpload.ApiKey, FireStoreUpload.ProjectId, FSMain.Fproject + "_" + dae.Text + "_" + name.Text + "_"  + thirtyDaysFromNowStr +"_"  + tel.Text + "_au", "");
                if(usrchk != null)
                {
                    // Only when creation leaves an id longer than 10 characters do the saves run,
                    // in order: user document, group document, then sign-in. Otherwise nothing
                    // further happens and the form stays open.
                    if (FSMain.Fuserid.Length > 10)
                    {
                        await save_user();
                        await save_user_check();
                        Proc_sign_Auth();
                    }
                }
            }

        }

        private void centerid_TextChanged(object sender, EventArgs e)
        {
            edtEventKey.Add(((TextBox)sender).Name);
        }

        private void panel1_Paint(object sender, PaintEventArgs e)
        {

        }

        private async void Proc_LoginCheck(string email, string passwd)
        {
            
            
        }
        /// <summary>
        /// Returns "yes" only when both the group document and its users/{docu} subdocument exist;
        /// these fill FSMain.Sgroup and FSMain.Susers. Returns "no" when the group is missing, and
        /// "" when the group exists but the subdocument does not.
        /// </summary>
        private async Task<string> GetSpecificData_Groups_C(string coll, string docu)
        {
            string rs = ""; 
            DocumentReference docRef = FSMain.database.Collection(coll).Document(docu);
            DocumentSnapshot snapshot = await docRef.GetSnapshotAsync();
            if (snapshot.Exists)
            {
                FSMain.Sgroup = snapshot.ConvertTo<CAD_Setup.Module.Group>();

                DocumentReference docRef2 = FSMain.database.Collection(coll).Document(docu).Collection("users").Document(docu);
                DocumentSnapshot snapshot2 = await docRef2.GetSnapshotAsync();
                if (snapshot2.Exists)
                {
                    FSMain.Susers = snapshot2.ConvertTo<CAD_Setup.Module.Users>();
                    rs = "yes";
                }
            }
            else
            {
                rs = "no";
            }
            return rs;
        }
        private void btnClose_Click(object sender, EventArgs e)
        {
            btnClose_do();
            
        }
        void btnClose_do()
        {

            // The trimmed email and password are the same values used for sign-up. Both are
            // written before DialogResult is set and the form is closed.
            Util.add_ini("Login", "email", email.Text.Trim(), FSMain.ExePath + "opt.ini");
            // The password is kept for this Windows user only (Program.Passwd reads it back).
            Util.add_ini("Login", "passwd", Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(password.Text.Trim()), null, DataProtectionScope.CurrentUser)), FSMain.ExePath + "opt.ini");
            DialogResult = System.Windows.Forms.DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Fills all five validated fields with sample values. tel gets only 6 characters, so
        /// Proc_sign_Auth_Cr still rejects the form until tel is lengthened to 10.
        /// </summary>
        private void lb_email_Click(object sender, EventArgs e)
        {
            email.Text = "tester@mail.example";
            password.Text = "123456";
            name.Text = "샘플회사A";
            tel.Text = "123456";
            dae.Text = "대표자";
        }
    }
}
