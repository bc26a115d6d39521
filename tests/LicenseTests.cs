using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CAD_Setup;
using CAD_Setup.Module;
using Xunit;

namespace Tests
{
    public class LicenseTests : SetupWorld
    {
        readonly string lead, user2;

        public LicenseTests()
        {
            lead = Account("lead@mail.example", "secret1");
            user2 = Account("user2@mail.example", "secret2");
            FSMain.SignFirestoreDbWithEmailAuthentication("lead@mail.example", "secret1", FireStoreUpload.ApiKey, FireStoreUpload.ProjectId);
            FSMain.Susers = User(lead);
            FSMain.Fgr_cd = FSMain.Susers.gr_cd;
            FSMain.Fcenterid = FSMain.Susers.centerid;
        }

        static Users User(string id) => FSMain.database.Collection("users").Document(id).GetSnapshotAsync().GetAwaiter().GetResult().ConvertTo<Users>();

        static string Field(string id, string field)
        {
            Fields f = FSMain.database.Collection("users").Document(id).GetSnapshotAsync().GetAwaiter().GetResult().ConvertTo<Fields>();
            return (string)typeof(Fields).GetProperty(field).GetValue(f);
        }

        [Google.Cloud.Firestore.FirestoreData]
        public class Fields
        {
            [Google.Cloud.Firestore.FirestoreProperty] public string uuid { get; set; }
            [Google.Cloud.Firestore.FirestoreProperty] public string opt1 { get; set; }
            [Google.Cloud.Firestore.FirestoreProperty] public string desc2 { get; set; }
        }

        static FormLicense Open()
        {
            var form = new FormLicense();
            form.Show();
            return form;
        }

        static string[] Rows(FormLicense form) =>
            Dialogs.Get<ListView>(form, "listView1").Items.Cast<ListViewItem>().Select(i => i.SubItems[0].Text + " " + i.SubItems[4].Text).ToArray();

        static List<string> Add(FormLicense form, string email, string password)
        {
            Dialogs.Get<TextBox>(form, "email").Text = email;
            Dialogs.Get<TextBox>(form, "passwd").Text = password;
            return Dialogs.CloseBoxes(() => Dialogs.Click(form, "button1_Click"));
        }

        [Fact]
        public void The_window_shows_the_group_its_licences_and_the_accounts_of_the_centre()
        {
            Add(Open(), "lead@mail.example", "secret1");

            FormLicense form = Open();

            Assert.Equal("대구_회사l", form.Text);
            Assert.Equal(new[] { "2027-12-31", "3", "L-001", SystemInformation.ComputerName },
                new[] { "lmandt", "lMaxCnt", "lhpmodel", "eMyPC" }.Select(c => Dialogs.Get<Control>(form, c).Text));
            Assert.Equal(new[] { "lead@mail.example 2027-12-31" }, Rows(form));
            Assert.Equal(new[] { "lead@mail.example", "user2@mail.example" },
                Dialogs.Get<ComboBox>(form, "cemail").Items.Cast<string>().OrderBy(s => s));
        }

        [Fact]
        public void Adding_a_licence_needs_a_registered_account_and_room_in_the_group()
        {
            FormLicense form = Open();

            Assert.Empty(Add(form, "user2@mail.example", "secret2"));
            Assert.Equal(new[] { "user2@mail.example 2027-12-31" }, Rows(form));
            Users added = User(user2);
            Assert.Equal(new[] { "2027-12-31", lead, "L-001" }, new[] { added.desc2, added.gr_cd, added.hpmodel });

            Assert.Equal(new[] { "라이센스를 추가할수 없습니다." }, Add(form, "user2@mail.example", "wrong!"));
            form.maxcount = "1";
            Assert.Equal(new[] { "계약된 라이센스가 초과 하였습니다." }, Add(form, "lead@mail.example", "secret1"));
        }

        [Fact]
        public void Init_removes_the_checked_licences_but_not_the_leaders()
        {
            FormLicense form = Open();
            Add(form, "lead@mail.example", "secret1");
            Add(form, "user2@mail.example", "secret2");
            var list = Dialogs.Get<ListView>(form, "listView1");

            Assert.Equal(new[] { "라이센스 초기화하고자 하는 이메일을 를 먼저 선택 하세요." }, Dialogs.CloseBoxes(() => Dialogs.Click(form, "btnInit_Click")));
            foreach (ListViewItem item in list.Items) item.Checked = true;
            var texts = Dialogs.CloseBoxes(() => Dialogs.Click(form, "btnInit_Click"));

            Assert.Equal(new[] { "대표ID는 삭제 불가능합니다.", "라이센스 초기화를 성공적으로 수행하였습니다" }, texts);
            Assert.Equal(new[] { "lead@mail.example 2027-12-31" }, Rows(Open()));
            Assert.Equal("2000-01-01", User(user2).desc2);
        }

        [Fact]
        public void Location_reset_mac_expiry_and_the_email_list()
        {
            FormLicense form = Open();
            Add(form, "lead@mail.example", "secret1");
            Add(form, "user2@mail.example", "secret2");

            Dialogs.Click(form, "btnMacAdd_Click");
            Assert.Equal(new[] { ixderia.Mac.GetOsID(), SystemInformation.ComputerName }, new[] { Field(lead, "uuid"), Field(lead, "opt1") });

            FSMain.Update_Field_1("users", user2, new Dictionary<string, object> { { "uuid", "PC-2" }, { "opt1", "desk" } }).GetAwaiter().GetResult();
            form = Open();
            var items = Dialogs.Get<ListView>(form, "listView1").Items.Cast<ListViewItem>();
            items.Single(i => i.SubItems[1].Text == user2).Checked = true;
            items.Single(i => i.SubItems[1].Text == lead).Selected = true;
            Assert.Equal(new[] { "위치 초기화를 성공적으로 수행하였습니다" }, Dialogs.CloseBoxes(() => Dialogs.Click(form, "btninit_uuid_Click")));
            Assert.Equal(new[] { "", "" }, new[] { Field(user2, "uuid"), Field(user2, "opt1") });
            Assert.Equal(ixderia.Mac.GetOsID(), Field(lead, "uuid"));

            FSMain.Update_Field_1("users", user2, new Dictionary<string, object> { { "desc2", "2000-01-01" } }).GetAwaiter().GetResult();
            form.desc2 = "2028-06-30";
            Dialogs.Click(form, "btnManDt_Click");
            Assert.Contains("user2@mail.example 2028-06-30", Rows(Open()));
            Assert.Equal("2028-06-30", User(user2).desc2);

            var cemail = Dialogs.Get<ComboBox>(form, "cemail");
            cemail.SelectedItem = "lead@mail.example";
            Dialogs.Get<TextBox>(form, "passwd").Text = "secret1";
            cemail.SelectedItem = "user2@mail.example";
            Assert.Equal(new[] { "user2@mail.example", "" }, new[] { Dialogs.Get<TextBox>(form, "email").Text, Dialogs.Get<TextBox>(form, "passwd").Text });
        }
    }

    public class SignUpTests : SetupWorld
    {
        static List<string> SignUp(FormInsUsers form, string email, string password, string name, string dae, string tel)
        {
            var values = new[] { email, password, name, dae, tel };
            var fields = new[] { "email", "password", "name", "dae", "tel" };
            for (int i = 0; i < 5; i++) Dialogs.Get<TextBox>(form, fields[i]).Text = values[i];
            return Dialogs.CloseBoxes(() => Dialogs.Click(form, "button1_Click"));
        }

        [Fact]
        public void Each_field_rule_gives_its_message_and_creates_nothing()
        {
            var form = new FormInsUsers();

            Assert.Equal(new[] { "이메일 폼이 아닙니다new.mail.example" }, SignUp(form, "new.mail.example", "secret1", "회사", "대표", "0101234567"));
            Assert.Equal(new[] { "비밀번호는 6자 이상 이어야 합니다12345" }, SignUp(form, "new@mail.example", "12345", "회사", "대표", "0101234567"));
            Assert.Equal(new[] { "회사명은  2자 이상 이어야 합니다회" }, SignUp(form, "new@mail.example", "secret1", "회", "대표", "0101234567"));
            Assert.Equal(new[] { "대표자는  2자 이상 이어야 합니다대" }, SignUp(form, "new@mail.example", "secret1", "회사", "대", "0101234567"));
            Assert.Equal(new[] { "전화번호는 10자 이상 이어야 합니다010123" }, SignUp(form, "new@mail.example", "secret1", "회사", "대표", "010123"));
            Assert.False(File.Exists("firestore/accounts.json"));
        }

        [Fact]
        public void Good_input_creates_the_account_and_its_documents_and_saves_the_login()
        {
            var form = new FormInsUsers();
            form.Show();

            var texts = SignUp(form, "new@mail.example", "secret1", "새회사", "대표자", "0101234567");

            Assert.Equal(2, texts.Count);
            Assert.Equal("검증중 접속키 성공=>" + FSMain.Fuserid, texts[0]);
            Assert.StartsWith("인증확인 이메일을 보냈습니다!", texts[1]);
            Users user = FSMain.database.Collection("users").Document(FSMain.Fuserid).GetSnapshotAsync().GetAwaiter().GetResult().ConvertTo<Users>();
            Assert.Equal(new[] { "새회사", "new@mail.example", FSMain.Fuserid, "0", "" }, new[] { user.name, user.email, user.gr_cd, user.maxcount, user.password });
            Assert.True(FSMain.database.Collection("usersc").Document(FSMain.Fuserid).Collection("groupsc").Document(FSMain.Fuserid).GetSnapshotAsync().GetAwaiter().GetResult().Exists);
            Assert.Contains("\"VerificationEmailSent\": true", File.ReadAllText("firestore/accounts.json"));
            // The saved password is not the plain text, and the next start signs in with it.
            Assert.Equal("new@mail.example", Ini("Login", "email", Bin + "opt.ini"));
            Assert.NotEqual("secret1", Ini("Login", "passwd", Bin + "opt.ini"));
            string id = FSMain.Fuserid;
            FSMain.Fuserid = "";
            Assert.Equal(id, typeof(FSMain).Assembly.GetType("CAD_Setup.Program").GetMethod("SignIn", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null));
            Assert.Equal(DialogResult.OK, form.DialogResult);
        }
    }
}
