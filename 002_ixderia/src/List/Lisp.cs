/*
 * Builds AutoLISP text that drives AutoCAD's -PLOT command and queues it on the active document
 * with SendStringToExecute. Lisp keeps most plot answers in fields and takes the area corners,
 * scale, device, paper, style and output path as parameters. While selectplot is "API", its
 * default, OpenPDF_do and OpenPrint_do only append a semicolon-joined entry to pdfPreview. Each
 * queued script reads CMDECHO first, turns it off, sets LTSCALE and ends by restoring the saved
 * CMDECHO. slisp has one method with OpenPDF_do's parameters that assembles a -dim script text
 * inside a try block.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.ApplicationServices.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Application = Autodesk.AutoCAD.ApplicationServices.Core.Application;

namespace ixderia.List
{
    class Lisp
    {
        public int okcnt = 0;
        public int maxcnt = 0;
        /// <summary>
        /// True when the variable was set. Errors are shown in a message box rather than thrown.
        /// </summary>
        public bool SetVariabe_CAD(string nm, Int16 cnt)
        {
            bool ret = false;
            try
            {
                Application.SetSystemVariable(nm, cnt);
                ret = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString());
            }
            return ret;
        }

        private const string sfxSep = " ";
        private const string extSep = ".";
        private const string pthSep = @"\";
        private const string lspSep = "/";
        private const string dwgExt = ".dwg";

        /// <summary>
        /// Adds one to okcnt each time it runs; the (sender, EventArgs) signature lets it be
        /// attached as an event handler.
        /// </summary>
        private void doc_LispEnded
      (object sender, EventArgs e)
        {
            okcnt++;
        }
        /// <summary>
        /// "API", the default, makes OpenPDF_do and OpenPrint_do record an entry in pdfPreview and
        /// queue nothing; any other value makes them queue scripts.
        /// </summary>
        public string selectplot = "API";
        /// <summary>
        /// The fields from here to Proceed_with_plot are -PLOT answers, written into the scripts in
        /// prompt order, each in double quotes.
        /// </summary>
        string Detailed_plot = "Y";
        /// <summary>
        /// The default "model" contains Model when case is ignored, so OpenPDF_do sends its shorter
        /// script for it.
        /// </summary>
        public string layout_name = "model"; 
        public string device_name = "SASAC DPDF.pc3";
        public string paper_size = "SASAC A3";
        string paper_units = "M";
        string orientation = "L";
        string upside_down = "N";
        string plot_area = "W";
        string plot_offset = "C";
        string plot_styles = "Y";
        string Scale_lineweights = "Y";
        string Hide_paperspace = "A";
        string Save_changes = "Y";
        string Proceed_with_plot = "Y";
        public string filename = "";

        public List<String> pdfFiles = new List<string>();
        public List<String> pdfPreview = new List<string>();//PDFプレビュー用
        public void OpenPDF_do(string strFileNameNew, string plot_area_point1_, string plot_area_point2_, string lt_scale_, string plot_scale_, string device_name_, string paper_size_, string plot_style_name_,string orientation_,string ang="0")
        {

            if(selectplot.Equals("API"))
            {
                // Each entry is p1;p2;scale;file;orientation;ang; with a trailing semicolon.
                // Example: 0,0 and 420,297, scale 1:1, file a.pdf, L and the default ang 0 give
                // 0,0;420,297;1:1;a.pdf;L;0;.
                pdfPreview.Add(plot_area_point1_ + ";" + plot_area_point2_ + ";" + plot_scale_ + ";" + strFileNameNew + ";"+ orientation_ + ";" + ang + ";");
                return;
            }
            try
            {
                Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
                // The value is read before the script turns echo off; its ToString text is written
                // back by the script's final setvar.
                object CMDECHO = Application.GetSystemVariable("CMDECHO"); //従前の%を持つ
                // Backslash is an escape inside a Lisp string, so the path is rewritten with
                // forward slashes: C:\out\a.pdf becomes C:/out/a.pdf.
                string tmpFile = strFileNameNew.Replace("\\", "/");
                // lt_scale_ is inserted without quotes, so it must be Lisp number text such as 1
                // or 0.5. The quoted answers are inserted as they are and must not contain double
                // quotes.
                string LISPScriptText = "(setvar \"LTSCALE\" " + lt_scale_ + ")(setvar \"CMDECHO\" 0)(command \"-PLOT\" ";
                LISPScriptText += "\"" + Detailed_plot + "\" ";
                LISPScriptText += "\"" + layout_name + "\" ";
                LISPScriptText += "\"" + device_name_ + "\" ";
                LISPScriptText += "\"" + paper_size_ + "\" ";
                LISPScriptText += "\"" + paper_units + "\" ";
                LISPScriptText += "\"" + orientation_ + "\" ";
                LISPScriptText += "\"" + upside_down + "\" ";
                LISPScriptText += "\"" + plot_area + "\" ";
                LISPScriptText += "\"" + plot_area_point1_ + "\" ";
                LISPScriptText += "\"" + plot_area_point2_ + "\" ";
                LISPScriptText += "\"" + plot_scale_ + "\" ";
                LISPScriptText += "\"" + plot_offset + "\" ";
                LISPScriptText += "\"" + plot_styles + "\" ";
                LISPScriptText += "\"" + plot_style_name_ + "\" ";
                LISPScriptText += "\"" + Scale_lineweights + "\" ";
                LISPScriptText += "\"" + Hide_paperspace + "\" ";
                LISPScriptText += "\"" + tmpFile + "\" ";
                LISPScriptText += "\"" + Save_changes + "\" ";
                LISPScriptText += "\"" + Proceed_with_plot + "\"";
                LISPScriptText += ")(setvar \"CMDECHO\" " + CMDECHO.ToString() + ")(princ) ";
                //PDFの場合は"Y"になるので
                string acsmi = "Y";
                string acsmn = "N";
                // The layout script answers "N" here; the fields keep their own answers for the
                // next script.
                string Hide_paperspace2 = "N";
                string Scale_lineweights2 = "N";
                string Save_changes2 = "N";
                // After the style name this script answers acsmi Y, N for lineweights, acsmn N and
                // N for hiding, then the path and N for saving; LISPScriptText instead answers Y
                // for lineweights, A for hiding, the path and Y for saving.
                string LISPScriptText2 = "(setvar \"LTSCALE\" " + lt_scale_ + ")(setvar \"CMDECHO\" 0)(command \"-PLOT\" ";
                LISPScriptText2 += "\"" + Detailed_plot + "\" ";
                LISPScriptText2 += "\"" + layout_name + "\" ";
                LISPScriptText2 += "\"" + device_name_ + "\" ";
                LISPScriptText2 += "\"" + paper_size_ + "\" ";
                LISPScriptText2 += "\"" + paper_units + "\" ";
                LISPScriptText2 += "\"" + orientation_ + "\" ";
                LISPScriptText2 += "\"" + upside_down + "\" ";
                LISPScriptText2 += "\"" + plot_area + "\" ";
                LISPScriptText2 += "\"" + plot_area_point1_ + "\" ";
                LISPScriptText2 += "\"" + plot_area_point2_ + "\" ";
                LISPScriptText2 += "\"" + plot_scale_ + "\" ";
                LISPScriptText2 += "\"" + plot_offset + "\" ";
                LISPScriptText2 += "\"" + plot_styles + "\" ";
                LISPScriptText2 += "\"" + plot_style_name_ + "\" ";
                LISPScriptText2 += "\"" + acsmi + "\" ";
                LISPScriptText2 += "\"" + Scale_lineweights2 + "\" ";
                LISPScriptText2 += "\"" + acsmn + "\" ";
                LISPScriptText2 += "\"" + Hide_paperspace2 + "\" ";
                LISPScriptText2 += "\"" + tmpFile + "\" ";
                LISPScriptText2 += "\"" + Save_changes2 + "\" ";
                LISPScriptText2 += "\"" + Proceed_with_plot + "\"";
                LISPScriptText2 += ")(setvar \"CMDECHO\" " + CMDECHO.ToString() + ")(princ) ";
                // Layouts whose name contains "Model", in any case, get the shorter answer list.
                // Any other layout gets LISPScriptText2, which carries two extra answers.
                if (layout_name.IndexOf("Model", StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    // The three false arguments mean: do not activate the document, do not wrap up
                    // an inactive document, and do not echo the command. The text is queued and
                    // runs after control returns to AutoCAD, not inside this call.
                    doc.SendStringToExecute(LISPScriptText, false, false, false);
                }
                else
                {
                    doc.SendStringToExecute(LISPScriptText2, false, false, false);
                }
                Util.DelaySystem(100);
            }
            catch (Exception ex)
            {
                // Any failure, including having no active document, is shown in a message box and
                // the method then returns normally.
                MessageBox.Show(ex.Message.ToString());
            }
        }
        /// <summary>
        /// Uses the orientation field, not a parameter. The script restores CMDECHO at its end.
        /// </summary>
        public bool OpenPDF_do2(string strFileNameNew, string plot_area_point1_, string plot_area_point2_, string lt_scale_, string plot_scale_, string device_name_, string paper_size_, string plot_style_name_)
        {
            bool ret = false;
            try
            {
                Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
                object CMDECHO = Application.GetSystemVariable("CMDECHO"); //従前の%を持つ
                string tmpFile = strFileNameNew.Replace("\\", "/");
                // Unlike OpenPDF_do, this method ignores selectplot and always queues its script.
                string LISPScriptText = "(setvar \"CMDECHO\" 0) ";
                LISPScriptText += "(setvar \"LTSCALE\" " + lt_scale_ + ") ";
                LISPScriptText += "(command \"-PLOT\" ";
                LISPScriptText += "\"" + Detailed_plot + "\" ";
                LISPScriptText += "\"" + layout_name + "\" ";
                LISPScriptText += "\"" + device_name_ + "\" ";
                LISPScriptText += "\"" + paper_size_ + "\" ";
                LISPScriptText += "\"" + paper_units + "\" ";
                // The orientation field holds L, so this script always gives the landscape answer.
                LISPScriptText += "\"" + orientation + "\" ";
                LISPScriptText += "\"" + upside_down + "\" ";
                LISPScriptText += "\"" + plot_area + "\" ";
                LISPScriptText += "\"" + plot_area_point1_ + "\" ";
                LISPScriptText += "\"" + plot_area_point2_ + "\" ";
                LISPScriptText += "\"" + plot_scale_ + "\" ";
                LISPScriptText += "\"" + plot_offset + "\" ";
                LISPScriptText += "\"" + plot_styles + "\" ";
                LISPScriptText += "\"" + plot_style_name_ + "\" ";
                LISPScriptText += "\"" + Scale_lineweights + "\" ";
                LISPScriptText += "\"" + Hide_paperspace + "\" ";
                LISPScriptText += "\"" + tmpFile + "\" ";
                LISPScriptText += "\"" + Save_changes + "\" ";
                LISPScriptText += "\"" + Proceed_with_plot + "\"";
                LISPScriptText += ")(setvar \"CMDECHO\" " + CMDECHO.ToString() + ")(princ) ";
                doc.SendStringToExecute(LISPScriptText, false, false, false);
                Util.DelaySystem(100);
                // true means the script was queued, not that the plot has run.
                ret = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString());
            }
            return ret;
        }
        public bool OpenPrint_do(string strFileNameNew, string plot_area_point1_, string plot_area_point2_, string lt_scale_, string plot_scale_, string device_name_, string paper_size_, string plot_style_name_,string orientation_, string ang = "0")
        {
            bool ret = false;
            // In API mode the entry is recorded just as in OpenPDF_do, but the method returns
            // false, the same value a failure returns.
            if (selectplot.Equals("API"))
            {
                pdfPreview.Add(plot_area_point1_ + ";" + plot_area_point2_ + ";" + plot_scale_ + ";" + strFileNameNew + ";" + orientation_ + ";" + ang + ";");
                return ret;
            }
            try
            {
                Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
                object CMDECHO = Application.GetSystemVariable("CMDECHO"); //従前の%を持つ
                // acsm N takes the answer slot where the other scripts pass the output path, so
                // strFileNameNew is used only in the API entry.
                string acsm = "N";
                string LISPScriptText = "(setvar \"CMDECHO\" 0) ";
                LISPScriptText += "(setvar \"LTSCALE\" " + lt_scale_ + ") ";
                LISPScriptText += "(command \"-PLOT\" ";
                LISPScriptText += "\"" + Detailed_plot + "\" ";
                LISPScriptText += "\"" + layout_name + "\" ";
                LISPScriptText += "\"" + device_name_ + "\" ";
                LISPScriptText += "\"" + paper_size_ + "\" ";
                LISPScriptText += "\"" + paper_units + "\" ";
                LISPScriptText += "\"" + orientation_ + "\" ";
                LISPScriptText += "\"" + upside_down + "\" ";
                LISPScriptText += "\"" + plot_area + "\" ";
                LISPScriptText += "\"" + plot_area_point1_ + "\" ";
                LISPScriptText += "\"" + plot_area_point2_ + "\" ";
                LISPScriptText += "\"" + plot_scale_ + "\" ";
                LISPScriptText += "\"" + plot_offset + "\" ";
                LISPScriptText += "\"" + plot_styles + "\" ";
                LISPScriptText += "\"" + plot_style_name_ + "\" ";
                LISPScriptText += "\"" + Scale_lineweights + "\" ";
                LISPScriptText += "\"" + Hide_paperspace + "\" ";
                LISPScriptText += "\"" + acsm + "\" ";
                LISPScriptText += "\"" + Save_changes + "\" ";
                LISPScriptText += "\"" + Proceed_with_plot + "\"";
                LISPScriptText += ") (setvar \"CMDECHO\" " + CMDECHO.ToString() + ")(princ) ";
                doc.SendStringToExecute(LISPScriptText, false, false, false);
                Util.DelaySystem(100);
                ret = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString());
            }
            return ret;
        }
    }
        /// <summary>
        /// slisp has no fields, and its one method takes the same parameters as Lisp.OpenPDF_do.
        /// </summary>
        class slisp
        {
            public void OpenPDF_do(string strFileNameNew, string plot_area_point1_, string plot_area_point2_, string lt_scale_, string plot_scale_, string device_name_, string paper_size_, string plot_style_name_,string orientation_, string ang = "0")
            {
                // Any exception inside is caught and dropped, so the method does not throw.
                try
                {
                    Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
                    object CMDECHO = Application.GetSystemVariable("CMDECHO");
                    string name = "hometext";
                    string pos = "p";
                    string vport = "";
                    string scale = "exit";
                    string LISPScriptText2 = "(setvar \"LTSCALE\" " + lt_scale_ + ")(setvar \"CMDECHO\" 0)" +
                        "(" +
                        "(setq  \"CMDECHO\" " + CMDECHO.ToString() +
                        ")(command \"-dim\" "
                     + "\"" + name + "\" "
                     + "\"" + pos + "\" "
                      + "\"" + vport + "\" "
                       + "\"" + scale + "\" "
                           + "(setvar \"CMDECHO\" " + CMDECHO.ToString() + ")(princ) ";
                    Util.DelaySystem(100);
                }
                catch (Exception)
                {
                }
            }
        public slisp()
        {
        }
    }
}
