/*
 * A single-column picker dialog. The caller sets paramtype and a string list, and FormAP_Shown
 * uses paramtype to choose the list, the window title and the column header, then preselects the
 * row whose text equals the matching saved setting. If no rows result, the dialog closes itself
 * with Cancel. The apply button, or a second click on a row, calls apply_choice, which writes the
 * current row into the setting for paramtype, saves the settings and returns the text in
 * ReturnValue1 with DialogResult OK. The context menu sends a page-setup and plot script for the
 * current row's layout to the active AutoCAD document.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.EditorInput;
using ixderia.Properties;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ixderia
{
    public partial class FormAP : Form
    {
        public bool Cancelled { get; private set; }
        public int hcall = 0;
        public string paramtype = "";
        public System.Collections.Generic.List<short> listceo = new System.Collections.Generic.List<short>();
        public System.Collections.Generic.List<string> listleo = new System.Collections.Generic.List<string>();
        /// <summary>
        /// listlse supplies the rows for the SelectLayout and プロパティ名 types; listlsleo, below,
        /// supplies them for 縮尺 and 用紙 and for ddomodeles.
        /// </summary>
        public System.Collections.Generic.List<string> listlse = new System.Collections.Generic.List<string>();
        public System.Collections.Generic.List<string> listlsleo = new System.Collections.Generic.List<string>();
        public System.Collections.Generic.List<Autodesk.AutoCAD.DatabaseServices.ObjectId> listlse_objectname = new System.Collections.Generic.List<Autodesk.AutoCAD.DatabaseServices.ObjectId>();
        public System.Collections.Generic.List<Autodesk.AutoCAD.DatabaseServices.ObjectId> listlse_object = new System.Collections.Generic.List<Autodesk.AutoCAD.DatabaseServices.ObjectId>();
        public System.Collections.Generic.List<Autodesk.AutoCAD.DatabaseServices.ObjectId> listldoc = new System.Collections.Generic.List<Autodesk.AutoCAD.DatabaseServices.ObjectId>();

        public System.Collections.Generic.List<string> listsortedio = new System.Collections.Generic.List<string>();
        public System.Collections.Generic.List<string> listsortedio2 = new System.Collections.Generic.List<string>();
        public System.Collections.Generic.List<string> listsortedio3 = new System.Collections.Generic.List<string>();
        public System.Collections.Generic.List<string> listleoi = new System.Collections.Generic.List<string>();
        public System.Collections.Generic.List<string> listsortedi = new System.Collections.Generic.List<string>();
        public System.Collections.Generic.List<string> listsortedi2 = new System.Collections.Generic.List<string>();
        public System.Collections.Generic.List<string> listsortedi3 = new System.Collections.Generic.List<string>();

        /// <summary>
        /// Holds the chosen row text. apply_choice sets it, and so does the cancel button, so
        /// callers read it only after an OK result.
        /// </summary>
        public string ReturnValue1 { get; set; }
        /// <summary>
        /// Shown modally by WUtil, so it stays a top-level form.
        /// </summary>
        public FormAP()
        {

            InitializeComponent();
        }
        /// <summary>
        /// One row per item of listlsleo.
        /// </summary>
        public void ddomodeles()
        {
            // Clearing first means a repeated call replaces the rows instead of appending to them.
            dataGridView_dt.Rows.Clear();
            if (listlsleo.Count > 0)
            {
                foreach (string item in listlsleo) dataGridView_dt.Rows.Add(item);
            }
        }
        /// <summary>
        /// Commits the current row: it persists it as the setting of the dialog's paramtype (the
        /// paper size also goes into the Lisp helper), and returns it through ReturnValue1. It
        /// assumes CurrentRow is not null.
        /// </summary>
        private void apply_choice()
        {
            // Only three types have a setting of their own. 用紙 and every other type, such as 版,
            // fall into default and overwrite paper_size.
            switch (paramtype)
            {
                case "縮尺":
                    Settings.Default.plot_scale = dataGridView_dt.CurrentRow.Cells[0].Value.ToString();
                    break;
                case "SelectLayout":
                    Settings.Default.SelectLayout = dataGridView_dt.CurrentRow.Cells[0].Value.ToString();
                    break;
                case "プロパティ名":
                    Settings.Default.ssvvss = dataGridView_dt.CurrentRow.Cells[0].Value.ToString();
                    break;
                default:
                    Settings.Default.paper_size = dataGridView_dt.CurrentRow.Cells[0].Value.ToString();
                    // lisp is this form's own Lisp instance, created together with the form, so
                    // this value is held on this dialog's object.
                    lisp.paper_size = dataGridView_dt.CurrentRow.Cells[0].Value.ToString();
                    break;
            }
            // Saving here means the next FormAP_Shown for the same type finds this text and
            // preselects its row.
            Settings.Default.Save();
            // Setting DialogResult on a modal form ends ShowDialog with OK; the WUtil openers copy
            // ReturnValue1 only for that result.
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.ReturnValue1 = dataGridView_dt.CurrentRow.Cells[0].Value.ToString();
        }

        private void btn_close_Click(object sender, EventArgs e)
        {
            // The current row text is stored even on cancel, but the WUtil openers copy it out
            // only on OK. CurrentRow must not be null here.
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ReturnValue1 = dataGridView_dt.CurrentRow.Cells[0].Value.ToString();
            this.Close();
        }

        private void btn_apply_Click(object sender, EventArgs e)
        {
            // apply_choice has already set DialogResult to OK, so closing here returns OK to the
            // caller.
            apply_choice();
            this.Close();
        }

        private void dataGridView_dt_CellValueChanged_1(object sender, DataGridViewCellEventArgs e)
        {
        }
        /// <summary>
        /// Arms the row click: the first click on a row only selects it, and every click after that
        /// commits.
        /// </summary>
        bool seteventclose = false;
        private void dataGridView_dt_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // RowIndex is -1 for a column-header click, so header clicks neither arm nor commit.
            if (e.RowIndex >= 0)
            {
                // Example: a click on row 2 sets the flag and only selects that row; a following
                // click on row 3 commits row 3 and closes. The flag is never reset, so once it is
                // set every row click commits.
                if (seteventclose)
                {
                    apply_choice();
                    this.Close();
                }
                seteventclose = true;
            }
        }
        private void FormAP_Shown(object sender, EventArgs e)
        {
            // The print-preview menu starts hidden and is made visible only for the 縮尺 and
            // SelectLayout types.
            contextMenuStrip1.Visible = false;
            // First switch: choose the source list, the title and the header. A type not named
            // here keeps whatever rows already exist, such as rows added earlier by ddomodeles.
            switch (paramtype)
            {
                case "縮尺":
                    Text = paramtype;
                    contextMenuStrip1.Visible = true;
                    dataGridView_dt.Columns[0].HeaderText = "選択可従尺";
                    dataGridView_dt.Rows.Clear();
                    // As in ddomodeles, one row per entry.
                    foreach (string item in listlsleo) dataGridView_dt.Rows.Add(item);
                    break;
                case "用紙":
                    Text = paramtype;
                    dataGridView_dt.Columns[0].HeaderText = "用紙サイズ";
                    dataGridView_dt.Rows.Clear();
                    foreach (string item in listlsleo) dataGridView_dt.Rows.Add(item);
                    break;
                case "SelectLayout":
                    contextMenuStrip1.Visible = true;
                    Text = "選択";
                    dataGridView_dt.Columns[0].HeaderText = "従尺";
                    dataGridView_dt.Rows.Clear();
                    foreach (string item in listlse) dataGridView_dt.Rows.Add(item);
                    break;
                case "プロパティ名":
                    Text = paramtype;
                    dataGridView_dt.Columns[0].HeaderText = "選択可プロパティ";
                    dataGridView_dt.Rows.Clear();
                    foreach (string item in listlse) dataGridView_dt.Rows.Add(item);
                    break;
                default:
                    break;
            }
            // An empty grid makes the dialog close itself as cancelled before any choice is made,
            // so no row click can reach apply_choice.
            if (dataGridView_dt.Rows.Count == 0)
            {
                this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                this.Close();
                return;
            }
            string selectedvisu = "";
            // Second switch: preselect the row whose text equals the saved setting for this type,
            // compared case-sensitively. It also names types the first switch does not fill (版,
            // 追跡先, 追跡元, 方向); those find rows only if rows were added earlier. If nothing matches,
            // the current cell stays as the grid set it.
            switch (paramtype)
            {
                case "縮尺":
                    selectedvisu = Settings.Default.plot_scale;
                    // Example: if plot_scale holds the text of the third row, the match comes at i
                    // = 2, and the grid scrolls that row to the top and makes it current. The
                    // break stops at the first equal row when texts repeat.
                    for (int i = 0; i < dataGridView_dt.Rows.Count; i++)
                    {
                        // Every row needs a non-null value, because ToString is called on each
                        // cell until a match is found.
                        string rowText = dataGridView_dt.Rows[i].Cells[0].Value.ToString();
                        if (rowText.Equals(selectedvisu))
                        {
                            dataGridView_dt.FirstDisplayedScrollingRowIndex = i;
                            dataGridView_dt.CurrentCell = dataGridView_dt.Rows[i].Cells[0];
                            break;
                        }
                    }
                    break;
                case "版":
                    selectedvisu = Settings.Default.plot_ban;
                    for (int i = 0; i < dataGridView_dt.Rows.Count; i++)
                    {
                        string rowText = dataGridView_dt.Rows[i].Cells[0].Value.ToString();
                        if (rowText.Equals(selectedvisu))
                        {
                            dataGridView_dt.FirstDisplayedScrollingRowIndex = i;
                            dataGridView_dt.CurrentCell = dataGridView_dt.Rows[i].Cells[0];
                            break;
                        }
                    }
                    break;
                case "SelectLayout":
                    selectedvisu = Settings.Default.SelectLayout;
                    for (int i = 0; i < dataGridView_dt.Rows.Count; i++)
                    {
                        string rowText = dataGridView_dt.Rows[i].Cells[0].Value.ToString();
                        if (rowText.Equals(selectedvisu))
                        {
                            dataGridView_dt.FirstDisplayedScrollingRowIndex = i;
                            dataGridView_dt.CurrentCell = dataGridView_dt.Rows[i].Cells[0];
                            break;
                        }
                    }
                    break;
                case "追跡先":
                    selectedvisu = Settings.Default.lingue;
                    for (int i = 0; i < dataGridView_dt.Rows.Count; i++)
                    {
                        string rowText = dataGridView_dt.Rows[i].Cells[0].Value.ToString();
                        if (rowText.Equals(selectedvisu))
                        {
                            dataGridView_dt.FirstDisplayedScrollingRowIndex = i;
                            dataGridView_dt.CurrentCell = dataGridView_dt.Rows[i].Cells[0];
                            break;
                        }
                    }
                    break;
                case "追跡元":
                    selectedvisu = Settings.Default.asas;
                    for (int i = 0; i < dataGridView_dt.Rows.Count; i++)
                    {
                        string rowText = dataGridView_dt.Rows[i].Cells[0].Value.ToString();
                        if (rowText.Equals(selectedvisu))
                        {
                            dataGridView_dt.FirstDisplayedScrollingRowIndex = i;
                            dataGridView_dt.CurrentCell = dataGridView_dt.Rows[i].Cells[0];
                            break;
                        }
                    }
                    break;
                case "方向":
                    selectedvisu = Settings.Default.boza;
                    for (int i = 0; i < dataGridView_dt.Rows.Count; i++)
                    {
                        string rowText = dataGridView_dt.Rows[i].Cells[0].Value.ToString();
                        if (rowText.Equals(selectedvisu))
                        {
                            dataGridView_dt.FirstDisplayedScrollingRowIndex = i;
                            dataGridView_dt.CurrentCell = dataGridView_dt.Rows[i].Cells[0];
                            break;
                        }
                    }
                    break;
                case "プロパティ名":
                    selectedvisu = Settings.Default.ssvvss;
                    for (int i = 0; i < dataGridView_dt.Rows.Count; i++)
                    {
                        string rowText = dataGridView_dt.Rows[i].Cells[0].Value.ToString();
                        if (rowText.Equals(selectedvisu))
                        {
                            dataGridView_dt.FirstDisplayedScrollingRowIndex = i;
                            dataGridView_dt.CurrentCell = dataGridView_dt.Rows[i].Cells[0];
                            break;
                        }
                    }
                    break;
                default:
                    // Types not listed only read the first row's text; no row is scrolled or
                    // selected.
                    if (dataGridView_dt.Rows.Count > 0)
                    {
                        selectedvisu = dataGridView_dt.Rows[0].Cells[0].Value.ToString();
                    }
                    break;
            }
        }

        private void printpreviewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The current row's text is used as the layout name for the preview.
            PrintPreview_do(dataGridView_dt.CurrentRow.Cells[0].Value.ToString());

        }
        /// <summary>
        /// Builds one AutoLISP script that gives the layout a fixed page setup and plots it, then
        /// runs the script after switching to the Model layout.
        /// </summary>
        private void PrintPreview_do(string _layout_name)
        {
            // Acts on whichever document is active; with no document open, doc is null and reading
            // Editor throws.
            Document doc = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            string lspcode = "";
            // targetdeviation is read into vvv here and set back from vvv as the script's last
            // step, so the script leaves it as it found it.
            lspcode += "(setq vvv (getvar \"targetdeviation\"))\r\n";
            lspcode += "(setq DPDF \"SASAC DPDF.pc3\")\r\n";

            // Backslashes are doubled and double quotes escaped so the name stays a single Lisp
            // string literal, and a null name becomes empty. Example: the name a"b is written as
            // (setq S "a\"b").
            lspcode += "(setq S \"" + (_layout_name ?? "").Replace("\\", "\\\\").Replace("\"", "\\\"") + "\")\r\n";
            lspcode += "(COMMAND \"-PAGESETUP\" S \"S\" \"1\")\r\n";

            // The paper answered here is the fixed SASAC A3 name, not the paper_size setting
            // chosen in this dialog.
            lspcode += "(COMMAND \"-PAGESETUP\" S \"M\"\r\n";
            lspcode += "		  DPDF\r\n";
            lspcode += "		  \"\"\r\n";
			lspcode += "		  \"SASAC A3\"\r\n";
			lspcode += "		  \"M\"\r\n";
            lspcode += "		  \"L\"\r\n";
            lspcode += "		  \"N\"\r\n";
            lspcode += "		  )\r\n";
            lspcode += "(COMMAND \"-PAGESETUP\")\r\n";
            // The -PLOT answers follow the prompt order noted on each line. The empty paper-size
            // answer takes the prompt's default, and the final N and Y leave the page setup
            // unsaved and run the plot.
            lspcode += "(COMMAND \"-PLOT\"\r\n";
            lspcode += "      \"Y\" ;DETAILED PLOT CONFIGURATION\r\n";
            lspcode += "      S ;LAYOUT NAME\r\n";
            lspcode += "      DPDF ;DEVICE\r\n";
            lspcode += "      \"\"   ;PAPER SIZE\r\n";
            lspcode += "      \"M\"   ;PAPER UNITS(INCHES/MILLIMETERS)\r\n";
            lspcode += "      \"L\"   ;ORIENTAION(PORTRAIT/LANDSCAPE)\r\n";
            lspcode += "      \"N\"   ;PLOT UPSIDE DOWM\r\n";
            lspcode += "      \"P\"   ;PLOT AREA(DISPLAY)\r\n";
            lspcode += "      \"\"    ;PLOT BY DESIGNATED AREA\r\n";
            lspcode += "      \"F\"   ;ADJUST PRINT OFFSET(FROM MARGIN/CENTER)\r\n";
            lspcode += "      \"Y\"   ;USE PLOT STYLES\r\n";
            lspcode += "      \"*AutoCAD Classic*\"   ;PLOT STYLE NAME\r\n";
            lspcode += "      \"A\"   ;SHADE PLOT-AS DISPLAYED\r\n";
            lspcode += "      \"Y\"   ;SHADE PLOT RESOLUTION\r\n";
            lspcode += "      \"300\"   ;SHADE PLOT DPI\r\n";
            lspcode += "      \"N\"   ;SCALE LINE WEIGHT\r\n";
            lspcode += "      \"Y\"   ;OPTIMIZE PLOT\r\n";
            lspcode += "      \"N\"   ;PLOT HIDE IN PAPER SPACE\r\n";
            lspcode += "      \"N\"   ;SAVE CHANGES TO PAGESETUP\r\n";
            lspcode += "      \"Y\"   ;PROCEED WITH PLOT\r\n";
            lspcode += "      )\r\n";
            lspcode += "(SETVAR \"targetdeviation\" vvv)\r\n";
            lspcode += "(princ)\r\n";

            // Model is made current before the script runs; the script then plots the layout held
            // in S.
            ed.Command("_.-layout", "_s", "Model");

            // The whole script is passed to Command as a single argument.
            ed.Command(lspcode);
        }
    }
}
