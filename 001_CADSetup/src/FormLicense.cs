/*
 * Shows and edits the license entries of the user loaded in FSMain.Susers. On load it copies that
 * user's expiry, license count and license number into labels and fields, then get_license fills
 * the list view from FSMain.sLicense and the email combo from FSMain.cenLicense. Adding a user
 * signs in with the typed email and password, checks that the account exists, and then has
 * save_license2 write a license document and update the user's own fields. Deleting a license and
 * resetting a location both act on the checked list rows, reading the user id from the second
 * column. All data comes from FSMain's shared static state, so the form shows whatever the last
 * fetch left there.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace CAD_Setup
{
    public partial class FormLicense : Form
    {
        /// <summary>
        /// Passed to the checkbox renderer in the header draw handler; nothing in this class
        /// assigns it, so it keeps its default value.
        /// </summary>
        private CheckBoxState state;

        /// <summary>
        /// Copied from Susers at load and sent as desc2 by save_license2 for every user it saves,
        /// so btnManDt_Click gives every listed user this same value.
        /// </summary>
        public string desc2 = "";
        /// <summary>
        /// Kept as text; button1_Click converts it with Convert.ToInt32, so a non-numeric value
        /// throws there.
        /// </summary>
        public string maxcount = "";
        public string name = "";
        public string centerid = "";
        public string tel = "";
        public string hpmodel = "";

        public FormLicense()
        {
            InitializeComponent();
        }

        private void FormLicense_Load(object sender, EventArgs e)
        {
            // Each shown value is copied both into a label and into a field, because the save
            // methods read the fields, not the labels.
            lmandt.Text = FSMain.Susers.desc2;
            this.desc2 = FSMain.Susers.desc2;

            lMaxCnt.Text = FSMain.Susers.maxcount;
            this.maxcount = FSMain.Susers.maxcount;

            lhpmodel.Text = FSMain.Susers.hpmodel;

            centerid = FSMain.Susers.centerid;
            name = FSMain.Susers.name;
            tel = FSMain.Susers.tel;

            // These hidden fields hold the OS id and the machine name, which only btnMacAdd_Click
            // sends to FSMain.save_license.
            eMacAddress.Text = Mac.GetOsID();
            eMyPC.Text = SystemInformation.ComputerName;

            this.Text = centerid + "_" + name;

            eMacAddress.Text = Mac.GetOsID();
            eMyPC.Text = SystemInformation.ComputerName;

            get_license();
        }

        /// <summary>
        /// Both loaders are async void and are not awaited, so the list and the combo are filled
        /// independently and in no fixed order.
        /// </summary>
        private async void get_license()
        {
            get_license2();
            get_license3();
        }

        private async void btnMacAdd_Click(object sender, EventArgs e)
        {
            if (await FSMain.save_license(eMacAddress.Text, eMyPC.Text))
                get_license();
        }

        private async void btnInit_Click(object sender, EventArgs e)
        {
            if (await init_license2())
                get_license();
        }

        /// <summary>
        /// View settings are reapplied on every reload. Columns and rows are rebuilt only when the
        /// fetch succeeds; otherwise the previous contents stay.
        /// </summary>
        private async void get_license2()
        {
            listView1.View = System.Windows.Forms.View.Details;
            listView1.GridLines = true;
            listView1.FullRowSelect = true;
            listView1.CheckBoxes = true;

            if (await FSMain.GetAllDocuments_lincense2())
            {
                listView1.Items.Clear();
                listView1.Columns.Clear();

                listView1.Columns.Add("사용자이메일", 200);
                listView1.Columns.Add("고유아이디", 100);
                listView1.Columns.Add("이름", 220, HorizontalAlignment.Left);
                listView1.Columns.Add("전화번호", 80, HorizontalAlignment.Center);
                listView1.Columns.Add("만기일자", 120, HorizontalAlignment.Center);
                listView1.Columns.Add("위치", 120, HorizontalAlignment.Center);
                SetHeight(listView1, 30);

                listView1.BeginUpdate();

                ListViewItem item = new ListViewItem(new string[] { "aa1", "aa2", "", "" });

                for (int i = 0; i < FSMain.sLicense.Count; i++)
                {
                    // The column order must match the headers above. The user id sits at index 1,
                    // which init_license2 and init_license2_uuid read through SubItems[1].
                    item = new ListViewItem(new string[] {
                        FSMain.sLicense[i].email,
                        FSMain.sLicense[i].userid,
                        FSMain.sLicense[i].name,
                        FSMain.sLicense[i].tel,
                        FSMain.sLicense[i].desc2,
                        FSMain.sLicense[i].uuid,
                    });
                    listView1.Items.Add(item);
                }
            }
            listView1.EndUpdate();
        }

        private async void get_license3()
        {
            if (await FSMain.GetAllDocuments_lincense3(centerid))
            {
                // Each entry also becomes the combo's text, so after the loop the box shows the
                // last entry.
                cemail.Items.Clear();
                for (int i = 0; i < FSMain.cenLicense.Count; i++)
                {
                    cemail.Items.Add(FSMain.cenLicense[i]);
                    cemail.Text = (FSMain.cenLicense[i]);
                }
            }
        }

        /// <summary>
        /// Row height is set through a small image list whose images are 1 pixel wide and the given
        /// height, and rows grow to fit them. For example, height 30 gives rows 30 pixels high.
        /// </summary>
        private void SetHeight(ListView LV, int height)
        {
            ImageList imageList = new ImageList();
            imageList.ImageSize = new Size(1, height);
            listView1.SmallImageList = imageList;
        }

        /// <summary>
        /// Two steps: a license document keyed by userid_ is written under Fgr_cd's license
        /// collection, and only if that succeeds is the user's own document updated with desc2,
        /// gr_cd and hpmodel. Returns true only when both writes succeed, after starting a list
        /// reload.
        /// </summary>
        private async Task<bool> save_license2(string userid_, string email_, string name_, string tel_)
        {
            bool isdo = false;

            Dictionary<string, object> xdata = new Dictionary<string, object>()
                {
                    { "gr_cd", FSMain.Fgr_cd },
                    { "userid", userid_ },
                    { "license", lhpmodel.Text },
                    { "email", email_ },
                    { "name", name_ },
                    { "tel", tel_ },
                    { "desc2", desc2 },
                };

            if (await FSMain.Add_Document_with_CustomID_2(FSMain.get_areauser(), FSMain.Fgr_cd, "license", userid_, xdata))
            {
                Dictionary<string, object> xdata2 = new Dictionary<string, object>()
                {
                    { "desc2", desc2 },
                    { "gr_cd", FSMain.Fgr_cd },
                    { "hpmodel", lhpmodel.Text },
                };

                if (await FSMain.Update_Field_1(FSMain.get_areauser(), userid_, xdata2))
                {
                    get_license2();
                    isdo = true;
                }
            }
            return isdo;
        }

        private async Task<bool> init_license2()
        {
            bool isdo = false;

            // Needs at least one checked row; otherwise it shows a message and returns false
            // without touching any data.
            if (listView1.CheckedIndices.Count < 1)
            {
                MessageBox.Show("라이센스 초기화하고자 하는 이메일을 를 먼저 선택 하세요.");
                return isdo;
            }

            try
            {
                foreach (ListViewItem item in listView1.CheckedItems)
                {
                    if (item.Checked)
                    {
                        var userid_ = item.SubItems[1].Text;
                        if (userid_.Length > 1)
                        {
                            // The row whose id equals Fgr_cd is the representative account and is
                            // skipped with a message, while the other checked rows are still
                            // processed.
                            if (FSMain.Fgr_cd.Equals(userid_))
                            {
                                MessageBox.Show("대표ID는 삭제 불가능합니다.");
                            }
                            else
                            {
                                // The user's desc2 is reset to a fixed date string only after the
                                // license document has been deleted, and only then is the row
                                // removed from the list.
                                if (await FSMain.Del_Document_with_CustomID_2(FSMain.get_areauser(), FSMain.Fgr_cd, "license", userid_))
                                {
                                    Dictionary<string, object> xdata = new Dictionary<string, object>()
                                    {
                                        { "desc2", "2000-01-01" },
                                    };
                                    await FSMain.Update_Field_1(FSMain.get_areauser(), userid_, xdata);
                                    isdo = true;
                                    listView1.Items.RemoveAt(item.Index);
                                }
                            }
                        }
                    }
                }
                // The success message appears only if at least one deletion went through.
                if (isdo) MessageBox.Show("라이센스 초기화를 성공적으로 수행하였습니다");
            }
            catch (Exception ex)
            {
                isdo = false;
                MessageBox.Show(ex.Message);
            }

            return isdo;
        }

        /// <summary>
        /// Adding is allowed only while the listed licenses number fewer than maxcount. For
        /// example, maxcount "3" with 2 entries passes, and with 3 entries it is refused.
        /// </summary>
        private async void button1_Click(object sender, EventArgs e)
        {
            var maxcountInt = Convert.ToInt32(maxcount);
            if (maxcountInt > FSMain.sLicense.Count)
            {
                // Sign-in must return an object and leave a user id longer than 10 characters. The
                // account must then exist before it is saved, with its name stored as
                // centerid_name.
                if (FSMain.SignFirestoreDbWithEmailAuthentication2(email.Text.Trim(), passwd.Text.Trim(), FireStoreUpload.ApiKey, FireStoreUpload.ProjectId, true) != null && FSMain.Fuserid2.Length > 10)
                {
                    if (await FSMain.GetAllDocuments_Users_exists2("ixderia", FSMain.Fuserid2))
                    {
                        save_license2(FSMain.Fuserid2, email.Text.Trim(), FSMain.Susers2.centerid + "_" + FSMain.Susers2.name, FSMain.Susers2.tel);
                    }
                }
                else
                {
                    MessageBox.Show("라이센스를 추가할수 없습니다.");
                }
            }
            else
            {
                MessageBox.Show("계약된 라이센스가 초과 하였습니다.");
            }
        }

        /// <summary>
        /// Walks the checked indices from last to first and clears uuid and opt1 for each row whose
        /// id is longer than one character. The success message follows the loop whatever rows were
        /// updated.
        /// </summary>
        private async Task<bool> init_license2_uuid()
        {
            bool isdo = false;

            if (listView1.CheckedIndices.Count < 1)
            {
                MessageBox.Show("위치 초기화하고자 하는 이메일을 를 먼저 선택 하세요.");
                return isdo;
            }

            try
            {
                for (int i = listView1.CheckedIndices.Count - 1; i >= 0; i--)
                {
                    var index = listView1.CheckedIndices[i];

                    var items = new[] { listView1.Items[index] };
                    foreach (var item in items)
                    {
                        var userid_ = item.SubItems[1].Text;
                        if (userid_.Length > 1)
                        {
                            Dictionary<string, object> xdata = new Dictionary<string, object>()
                                {
                                    { "uuid", "" },
                                    { "opt1", "" },
                                };
                            await FSMain.Update_Field_1(FSMain.get_areauser(), userid_, xdata);
                            isdo = true;
                        }
                    }
                }
                MessageBox.Show("위치 초기화를 성공적으로 수행하였습니다");
            }
            catch (Exception ex)
            {
                isdo = false;
                MessageBox.Show(ex.Message);
            }

            return isdo;
        }

        /// <summary>
        /// The result is not awaited and the list is not reloaded afterwards.
        /// </summary>
        private void btninit_uuid_Click(object sender, EventArgs e)
        {
            init_license2_uuid();
        }

        private void lb_DrawItem(object sender, DrawItemEventArgs e)
        {
        }

        /// <summary>
        /// Draws the header background, then a checkbox at the form's client-area origin, then the
        /// header text.
        /// </summary>
        private void listView1_DrawColumnHeader(object sender, DrawListViewColumnHeaderEventArgs e)
        {
            TextFormatFlags flags = TextFormatFlags.LeftAndRightPadding;
            e.DrawBackground();
            CheckBoxRenderer.DrawCheckBox(e.Graphics, this.ClientRectangle.Location, this.state);
            e.DrawText(flags);
        }

        /// <summary>
        /// Saves every listed user again with this form's desc2 and license label. The calls are
        /// not awaited, and each success reloads the list.
        /// </summary>
        private void btnManDt_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < FSMain.sLicense.Count; i++)
            {
                save_license2(FSMain.sLicense[i].userid, FSMain.sLicense[i].email, FSMain.sLicense[i].name, FSMain.sLicense[i].tel);
            }
        }

        /// <summary>
        /// Combo entries are comma-separated, and only the first part goes into the email field.
        /// </summary>
        private void cemail_SelectedIndexChanged(object sender, EventArgs e)
        {
            string[] emailpw = cemail.Text.Split(',');
            email.Text = emailpw[0];
            // The account's password is typed by the user.
            passwd.Text = "";
        }
    }
}
