/*
 * Registers the plug-in's AutoCAD commands and routes each one to a helper object held in a field,
 * so the command names below are the plug-in's public surface. Export commands (PDF, DWG, print,
 * DWGU) first ask the login object via dtCheck and otherwise show a notice. Drawing commands
 * surround their work with Util.getCurrentLayer and Util.setCurrentLayer, around a call that
 * prepares a named layer set. The scmd command shows a shortcut dialog and replays the chosen name
 * through do_command, which queues it on the active document's command line. The remaining
 * commands open a web page, start an updater, build the menu or open a sample drawing.
 */
using Autodesk.AutoCAD.Runtime;
using acadApp = Autodesk.AutoCAD.ApplicationServices.Application;

namespace ixderia
{
    public class Main
    {
        /// <summary>
        /// Helpers shared by every command in this class. The command methods are instance methods,
        /// so AutoCAD creates one Main per document on first use, and each document gets its own
        /// set of these objects.
        /// </summary>
        Draw draw = new Draw();
        ONOff onf = new ONOff();
        export ex = new export();
        UtilShortCmd us = new UtilShortCmd();
        Login login = new Login();
        DimensionDraw dims = new DimensionDraw();

        [CommandMethod("ixderia")]
        public void sasacdraw_menu()
        {
            // Writes a greeting to the command line, runs the login check, then empties two shared
            // lists in pubvar once that check returns.
            acadApp.DocumentManager.MdiActiveDocument.Editor.WriteMessage("\n Hello Autocad Cad alnono!  Menu 생성은 smenu!");
            login.procLoginCheck();
            pubvar.listleo.Clear();
            pubvar.listlco.Clear();
        }
        [CommandMethod("belbelor")]
        public void m_ap_belbelort()
        {
            // Passes a web address to the Windows shell so it opens with the system's default
            // handler; nothing waits for it.
            System.Diagnostics.Process.Start("explorer.exe", "https://www.toolmaker.example");
        }
        [CommandMethod("aselupdate_r")]
        public void m_aselupdate()
        {
            // The executable name is appended straight onto dbconn.UpdateExePath, so that path has
            // to end with a directory separator.
            System.Diagnostics.Process.Start(dbconn.UpdateExePath + "UpdateIxderia.exe");
        }
        [CommandMethod("ap_pdf")]
        public void m_ap_pdf()
        {
            // The mode string passed to apd selects the output kind; apd runs only when dtCheck
            // returns true.
            if (login.dtCheck())
                ex.apd("PDF");
            else
                Util.InfoMsg("알림", "관리자오트플롯에서 로그인을 하셔야 사용할수 있습니다.");
        }
        [CommandMethod("ap_dwg")]
        public void m_ap_dwg()
        {
            // Same gate as ap_pdf, with the DWG mode.
            if (login.dtCheck())
                ex.apd("DWG");
            else
                Util.InfoMsg("알림", "관리자오트플롯에서 로그인을 하셔야 사용할수 있습니다.");
        }
        [CommandMethod("ap_print")]
        public void m_ap_print()
        {
            // Same gate again, with the PRINT mode.
            if (login.dtCheck())
                ex.apd("PRINT");
            else
                Util.InfoMsg("알림", "관리자오트플롯에서 로그인을 하셔야 사용할수 있습니다.");
        }
        [CommandMethod("ap_help")]
        public void m_ap_help()
        {
            // Opens the help document at page 1 in a browser named by executable; if Windows can't
            // find that executable, Process.Start throws and nothing here catches it.
            System.Diagnostics.Process.Start("chrome.exe", "https://docs.example/ixderia/ixderiahelp.pdf#page=1");
        }
        [CommandMethod("ap_fontreplace")]
        public void m_fontreplace()
        {
            // Runs font replacement directly, without the dtCheck gate that the export commands
            // use.
            ex.fontreplace("FONT");
        }
        [CommandMethod("ap_dwgu")]
        public void m_ap_dwgu()
        {
            // Unlike the other exports, this one calls apdu rather than apd, with the DWGU mode.
            if (login.dtCheck())
                ex.apdu("DWGU");
            else
                Util.InfoMsg("알림", "관리자오트플롯에서 로그인을 하셔야 사용할수 있습니다.");
        }
        [CommandMethod("smenu")]
        public void m_ap_menu()
        {
            // Builds and loads the menu from files under dbconn.ExePath; the scmd dialog's SMENU
            // choice runs the same two lines inline.
            BuildMenuCUI_ap bd = new BuildMenuCUI_ap();
            bd.BuildMenuCUI_loadall(dbconn.ExePath);
        }
        [CommandMethod("ap_sample")]
        public void m_ap_sample()
        {
            // The sample drawing must sit directly in dbconn.ExePath, so that path also needs a
            // trailing separator.
            string strpath = dbconn.ExePath + "A3샘플폼.dwg";
            // Opens the drawing for editing (read-only false) only when the file exists; otherwise
            // it shows a notice with an empty title.
            if (System.IO.File.Exists(strpath))
                Autodesk.AutoCAD.ApplicationServices.DocumentCollectionExtension.Open(acadApp.DocumentManager, strpath, false);
            else
                Util.InfoMsg("", "파일이 존재하지 않습니다.");
        }
        [CommandMethod("sds")]
        public void ap_dds()
        {
            // Order matters here. getCurrentLayer runs before the DIM layer set is prepared, and
            // setCurrentLayer runs after the dimension work and again in the catch. That way the
            // pair completes even when drawing throws, and the error text goes to Util.InfoMsg
            // instead of reaching AutoCAD.
            try
            {
                Util.getCurrentLayer();
                draw.FirstCreateLayers_sub_case("DIM");
                dims.ap_dds();
                Util.setCurrentLayer();
            }
            catch (System.Exception ex)
            {
                Util.setCurrentLayer();
                Util.InfoMsg("error", ex.Message);
            }
        }

        [CommandMethod("sdr")]
        public void ap_ddr()
        {
            try
            {
                // Same surrounding steps as sds, but here the dimension routine is called with the
                // mode SDR.
                Util.getCurrentLayer();
                draw.FirstCreateLayers_sub_case("DIM");
                dims.draw_dimension("SDR");
                Util.setCurrentLayer();
            }
            catch (System.Exception ex)
            {
                Util.setCurrentLayer();
                Util.InfoMsg("error", ex.Message);
            }
        }

        /// <summary>
        /// The arithmetic commands are registered under the operator symbols themselves, so typing
        /// +, -, * or / at the command line runs them.
        /// </summary>
        [CommandMethod("/")]
        public void Calc_Div()
        {
            us.Calc_Div();
        }
        [CommandMethod("-")]
        public void Calc_Minus()
        {
            us.Calc_Minus();
        }
        [CommandMethod("+")]
        public void Calc_Plus()
        {
            us.Calc_Plus();
        }
        [CommandMethod("*")]
        public void Calc_Mux()
        {
            us.Calc_Mux();
        }
        [CommandMethod("le")]
        public void m_maketool_sle()
        {
            // le and lf call different methods, passing true and false respectively; lc and lo
            // take no flag.
            onf.layer_except_sle(true);
        }
        [CommandMethod("lf")]
        public void m_maketool_slf()
        {
            onf.layer_except_slf(false);
        }
        [CommandMethod("lc")]
        public void m_maketool_slc()
        {
            onf.layer_except_slc();
        }
        [CommandMethod("lo")]
        public void layer_except_on()
        {
            onf.layer_except_on();
        }
        [CommandMethod("sce")]
        public void m_maketool_sce()
        {
            // sce passes true and scf passes false, the same pattern as le and lf.
            onf.color_except_sce(true);
        }
        [CommandMethod("scf")]
        public void m_maketool_scf()
        {
            onf.color_except_scf(false);
        }
        [CommandMethod("sco")]
        public void m_maketool_sco()
        {
            onf.color_except_off();
        }
        [CommandMethod("scc")]
        public void m_maketool_scc()
        {
            // scc sits with the colour commands but calls a layer_ method on the same object.
            onf.layer_except_scc();
        }
        [CommandMethod("Z0")]
        public void m_maketool_zero()
        {
            us.ele_zeo();
        }
        [CommandMethod("du")]
        public void m_du()
        {
            dims.dim_u();
        }
        [CommandMethod("dh")]
        public void proc_dh()
        {
            dims.dim_dh();
        }
        [CommandMethod("dc")]
        public void proc_ddc()
        {
            dims.dim_ddc();
        }
        [CommandMethod("by")]
        public void proc_by()
        {
            us.proc_by();
        }
        [CommandMethod("br")]
        public void proc_br()
        {
            us.proc_br();
        }
        [CommandMethod("jl")]
        public void proc_jl()
        {
            us.proc_jl();
        }
        [CommandMethod("jc")]
        public void proc_jc()
        {
            us.proc_jc();
        }
        [CommandMethod("CS")]
        public void proc_cs()
        {
            us.proc_cs();
        }
        [CommandMethod("CT")]
        public void proc_ct()
        {
            us.proc_ct();
        }
        [CommandMethod("APY")]
        public void proc_apy()
        {
            // Same get, prepare and set steps as sds, here with the AREA layer set and without a
            // catch block.
            Util.getCurrentLayer();
            draw.FirstCreateLayers_sub_case("AREA");
            us.proc_apy();
            Util.setCurrentLayer();
        }
        [CommandMethod("VUD")]
        public void proc_vud()
        {
            Util.getCurrentLayer();
            // VUD prepares the same AREA set as APY before running its own routine.
            draw.FirstCreateLayers_sub_case("AREA");
            us.proc_vud();
            Util.setCurrentLayer();
        }

        [CommandMethod("BBD")]
        public void proc_bbd()
        {
            Util.getCurrentLayer();
            // BBD prepares the DIM set like sds and sdr.
            draw.FirstCreateLayers_sub_case("DIM");
            dims.ap_bbd();
            Util.setCurrentLayer();
        }
        [CommandMethod("LED")]
        public void proc_led()
        {
            Util.getCurrentLayer();
            // LED prepares a layer set named LED rather than DIM before calling its dimension
            // routine.
            draw.FirstCreateLayers_sub_case("LED");
            dims.ap_led();
            Util.setCurrentLayer();
        }

        [CommandMethod("slm")]
        public void proc_slm()
        {
            // Calls the general layer preparation directly, with no named set and no
            // getCurrentLayer/setCurrentLayer pair.
            draw.FirstCreateLayers_sub();
        }
        [CommandMethod("C1")]
        public void proc_c1()
        {
            us.proc_c1();
        }
        [CommandMethod("C2")]
        public void proc_c2()
        {
            us.proc_c2();
        }
        [CommandMethod("C3")]
        public void proc_c3()
        {
            us.proc_c3();
        }
        [CommandMethod("C4")]
        public void proc_c4()
        {
            us.proc_c4();
        }
        [CommandMethod("scmd")]
        public void shortcmd()
        {
            // The using block disposes the dialog after it closes. Only an OK result is acted on,
            // and ReturnValue1 names the command to run.
            using (FormShortCmd dialog = new FormShortCmd())
            {
                dialog.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;

                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    string result = dialog.ReturnValue1;
                    // Every recognised name except SMENU goes unchanged to do_command. Uppercase
                    // names still reach the lowercase registrations above because AutoCAD command
                    // names are case-insensitive. For example, choosing SDS queues "SDS " and runs
                    // ap_dds after scmd finishes.
                    switch (result)
                    {
                        case "Z0":
                            do_command("Z0");
                            break;
                        case "C2":
                            do_command("C2");
                            break;
                        case "VUD":
                            do_command("VUD");
                            break;
                        case "C4":
                            do_command("C4");
                            break;
                        case "+":
                            do_command("+");
                            break;
                        case "BBD":
                            do_command("BBD");
                            break;
                        case "-":
                            do_command("-");
                            break;
                        case "CS":
                            do_command("CS");
                            break;
                        case "CT":
                            do_command("CT");
                            break;
                        case "LED":
                            do_command("LED");
                            break;
                        case "*":
                            do_command("*");
                            break;
                        case "SDR":
                            do_command("SDR");
                            break;
                        case "JC":
                            do_command("JC");
                            break;
                        case "SDS":
                            do_command("SDS");
                            break;
                        case "/":
                            do_command("/");
                            break;
                        case "DU":
                            do_command("DU");
                            break;
                        case "APY":
                            do_command("APY");
                            break;
                        case "BR":
                            do_command("BR");
                            break;
                        case "BY":
                            do_command("BY");
                            break;
                        case "DC":
                            do_command("DC");
                            break;
                        case "JL":
                            do_command("JL");
                            break;
                        case "C1":
                            do_command("C1");
                            break;
                        case "C3":
                            do_command("C3");
                            break;
                        case "SCC":
                            do_command("SCC");
                            break;
                        case "SCO":
                            do_command("SCO");
                            break;
                        case "LC":
                            do_command("LC");
                            break;
                        case "LF":
                            do_command("LF");
                            break;
                        case "LE":
                            do_command("LE");
                            break;
                        case "SCE":
                            do_command("SCE");
                            break;
                        case "LO":
                            do_command("LO");
                            break;
                        case "SCF":
                            do_command("SCF");
                            break;
                        case "SLM":
                            do_command("SLM");
                            break;
                        case "SMENU":
                            // SMENU is handled inline rather than queued, matching what the smenu
                            // command does.
                            BuildMenuCUI_ap bd = new BuildMenuCUI_ap();
                            bd.BuildMenuCUI_loadall(dbconn.ExePath);
                            break;
                        case "DH":
                            do_command("DH");
                            break;
                        // Any other value, including null, is ignored.
                        default:
                            break;
                    }
                }
            }
        }
        /// <summary>
        /// Sends a command name to the active document as if it were typed, so that registered
        /// commands can be started from code.
        /// </summary>
        public void do_command(string cmd)
        {
            // Needs an active document; with none open, MdiActiveDocument is null and the call
            // below throws.
            var _doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            var _ed = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor;
            // SendStringToExecute runs the text only after the current command returns, and the
            // trailing space acts as Enter. The flags leave the document's activation alone, don't
            // wrap up an inactive document, and echo the command.
            _doc.SendStringToExecute(cmd + " ", false, false, true);
        }
    }
}
