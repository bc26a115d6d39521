/*
 * Decides whether the add-in is authorized and prepares its paths and menus at start-up.
 * procLoginCheck reads install paths and the CAD version from the current user's registry, loads
 * the menu, runs dtCheck, and then sets up plot devices, layers and application loading. The
 * result lives in the shared static dbconn.Authok, which each check method overwrites, so the last
 * check run decides. Failures are reported in message boxes rather than thrown.
 */
using Autodesk.AutoCAD.DatabaseServices;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ixderia.List;
using System.IO;
using System.Globalization;

namespace ixderia
{
    class Login
    {
        RegisterTool rt = new RegisterTool();
        Draw draw = new Draw();
        ixderia.List.Lisp lisp = new ixderia.List.Lisp();

        public bool dtCheck_secu()
        {
            string format = "yyyy-MM-dd";
            string cdt = DateTime.Now.ToString("yyyy-MM-dd");
            CultureInfo provider = CultureInfo.InvariantCulture;
            DateTime dt_cdt = DateTime.ParseExact(cdt, format, provider);
            string strcdt = dt_cdt.ToString(format);
            dbconn.ExePath = rt.RegReadUser("ixderia", "path");
            string Exe_triping = Application.StartupPath + "\\";
            // Dropping the last five characters removes a four-letter folder and its backslash, so
            // a startup path of C:\X\abcd becomes C:\X\DWG\.
            dbconn.DWGPath = Exe_triping.Substring(0, Exe_triping.Length - 5) + "DWG\\";
            string cdt2 = rt.RegReadUser("ixderia", "cdt2").Trim();

            // A registry login value of exactly "true" grants access at once; otherwise access
            // holds only if the stored cdt2 string equals today's date in yyyy-MM-dd form.
            if (rt.RegReadUser("ixderia", "login").Equals("true"))
            {
                dbconn.Authok = true;
                return dbconn.Authok;
            }


            dbconn.Authok = false;
            if (!cdt2.Equals(cdt))
            {
                dbconn.Authok = false;
            }
            else
            {
                dbconn.Authok = true;
            }

            return dbconn.Authok;
        }

        public bool dtCheck2()
        {
            // Grants access unconditionally, without reading the registry or any file.
            dbconn.Authok = true;

            return dbconn.Authok;
        }

        public bool dtCheck()
        {
            if (rt.RegReadUser("ixderia", "open").Equals("no"))
            {
                rt.WriteUserReg("ixderia", "open", "");
            }
            bool ret = false;
            string osid = "", pcnm = "";
            osid = Mac.GetOsID();
            pcnm = System.Windows.Forms.SystemInformation.ComputerName;

            // Needs dbconn.ExePath to be set already, as procLoginCheck does before calling it;
            // with no lic.txt it returns false and leaves dbconn.Authok unchanged.
            string lic_file = dbconn.ExePath + "lic.txt";
            if (File.Exists(lic_file))
            {
                try
                {
                    // The text holds fields separated by '^': the OS serial, the computer name and
                    // a value compared with today; fewer than three fields throw and end in the
                    // catch below.
                    string[] param = Util.de(Util.read_txt(lic_file)).Split('^');
                    if (param[0].Equals(osid) && param[1].Equals(pcnm))
                    {
                        string cdt = DateTime.Now.ToString("yyyy-MM-dd");
                        if (Util.getday_remain(param[2], cdt) <= 0)
                        {
                            dbconn.Authok = false;
                            ret = false;
                        }
                        else
                        {
                            dbconn.Authok = true;
                            ret = true;
                        }
                    }
                    else
                    {
                        dbconn.Authok = false;
                        ret = false;
                    }

                    // Its return value is ignored, but it rewrites dbconn.Authok whenever
                    // licdt.txt exists, so it can override the outcome just set while ret keeps
                    // the earlier value.
                    dtloginCheck();
                }
                catch (Exception ex)
                {
                    dbconn.Authok = false;
                    ret = false;

                    MessageBox.Show(ex.Message.ToString());
                }
            }
            return ret;
        }

        public bool dtloginCheck()
        {
            if (rt.RegReadUser("ixderia", "open").Equals("no"))
            {
                rt.WriteUserReg("ixderia", "open", "");
            }
            bool ret = false;

            string lic_file = dbconn.ExePath + "licdt.txt";
            if (File.Exists(lic_file))
            {
                try
                {
                    string cdt_info = (Util.de(Util.read_txt(lic_file)));
                    string[] param = cdt_info.Split('^');
                    // Access lapses when Util.getday_remain reports more than 7 between today and
                    // the text Util.de returns for licdt.txt; the user is then asked to update and
                    // log in through the admin program.
                    if (Util.getday_remain(DateTime.Now.ToString("yyyy-MM-dd"), cdt_info) > 7)
                    {
                        dbconn.Authok = false;
                        ret = false;
                        MessageBox.Show("관리자프로그램에서 업데이트및 로그인을 해주세요!");
                    }
                    else
                    {
                        dbconn.Authok = true;
                        ret = true;
                    }
                }
                catch (Exception ex)
                {
                    dbconn.Authok = false;
                    ret = false;

                    MessageBox.Show(ex.Message.ToString());
                }
            }
            return ret;
        }


        public void procLoginCheck()
        {
            try
            {
                // A registry open value of "no" stops all start-up work, including menu loading
                // and the licence checks.
                if (rt.RegReadUser("ixderia", "open").Equals("no"))
                {
                    return;
                }
                lisp.SetVariabe_CAD("CMDINPUTHISTORYMAX", 3);

                dbconn.ExePath = rt.RegReadUser("ixderia", "path");
                // The block drawings are in DWG\ beside the install's BinA\ folder, as dtCheck_secu derives it.
                dbconn.DWGPath = dbconn.ExePath.Substring(0, dbconn.ExePath.Length - 5) + "DWG\\";
                dbconn.UpdateExePath = rt.RegReadUser("ixderia", "updatepath");
                if (dbconn.CadVer.Length < 1)
                {
                    // Takes the text between "acad" and the next dot of the stored program path,
                    // so ...\acad24.exe gives 24; a path without "acad" throws and lands in the
                    // catch below.
                    dbconn.CadVer = rt.RegReadUser("ixderia", "PrgDirFile").Split(new string[] { "acad" }, StringSplitOptions.None)[1].Split(new string[] { "." }, StringSplitOptions.None)[0];
                }
                string cdt = DateTime.Now.ToString("yyyy-MM-dd");
                BuildMenuCUI_ap BuildMenu = new BuildMenuCUI_ap();
                BuildMenu.BuildMenuCUI_load(dbconn.ExePath);
                dtCheck();
                // On the install day access is granted whatever dtCheck decided, and the menu is
                // loaded a second time.
                if (rt.RegReadUser("ixderia", "installdt").Equals(cdt))
                {
                    dbconn.Authok = true;
                    BuildMenu.BuildMenuCUI_load(dbconn.ExePath);
                }
                draw.GetPlotDeviceNames();
                draw.FirstCreateLayers();
                Help help = new Help();
                UtilShortCmd ut = new UtilShortCmd();
                ut.proc_appload();
            }
            catch (Exception ex)
            {
                string fn = "procLoginCheck=>"; Util.InfoMsg(fn, ex.Message.ToString());
            }
        }



    }
}
