/*
 * Static openers for modal dialogs. Each one creates its form in a using block, so the form is
 * disposed after ShowDialog returns, gives it paramtype and any lists, shows it, and copies the
 * form's ReturnValue1 into the caller's ref value only when the result is OK. Any other result
 * leaves value as the caller passed it. The title parameter is read only by
 * Call_FormSelExport_Print, where it chooses which form opens.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using ixderia;
namespace ixderia
{
    internal class WUtil
    {
        /// <summary>
        /// メッセージを表示するフォームを開きます。
        /// </summary>
        public static DialogResult Call_FormAP(String title,
           string promptText, List<short> ls, ref string value)
        {
            using (FormAP dialog = new FormAP())
            {
                dialog.paramtype = promptText;
                // This overload sets listceo. The caller's List object itself is assigned, so the
                // form and the caller share one list.
                dialog.listceo = ls;
                dialog.StartPosition = FormStartPosition.CenterParent;
                DialogResult result = dialog.ShowDialog();
                if (result == DialogResult.OK)
                {
                    // Example: a caller that passes value "A3" and then cancels gets Cancel back,
                    // with value still "A3".
                    value = dialog.ReturnValue1;
                    return result;
                }
                else
                {
                    return result;
                }
            }
        }

        public static DialogResult Call_FormAP(String title,
           string promptText, List<string> ls, ref string value)
        {
            using (FormAP dialog = new FormAP())
            {
                dialog.paramtype = promptText;
                // This overload assigns the caller's list to listleo.
                dialog.listleo = ls;
                dialog.StartPosition = FormStartPosition.CenterParent;
                DialogResult result = dialog.ShowDialog();
                if (result == DialogResult.OK)
                {
                    value = dialog.ReturnValue1;
                    return result;
                }
                else
                {
                    return result;
                }
            }
        }
        public static DialogResult Call_FormAP(String title,
           string promptText, List<string> ls, List<ObjectId> lso, ref string value)
        {
            using (FormAP dialog = new FormAP())
            {
                dialog.paramtype = promptText;
                // FormAP fills its grid from listlse for the SelectLayout and プロパティ名 types; lso
                // goes to listlse_object.
                dialog.listlse = ls;
                dialog.listlse_object = lso;
                dialog.StartPosition = FormStartPosition.CenterParent;
                DialogResult result = dialog.ShowDialog();
                if (result == DialogResult.OK)
                {
                    value = dialog.ReturnValue1;
                    return result;
                }
                else
                {
                    return result;
                }
            }
        }
        public static DialogResult Call_FormSelBlock(String title,
          string promptText, ref string value)
        {
            using (FormSelBlock dialog = new FormSelBlock())
            {
                dialog.StartPosition = FormStartPosition.CenterParent;
                DialogResult result = dialog.ShowDialog();
                // paramtype is assigned only after ShowDialog has returned, so the form does not
                // have it while it is shown.
                dialog.paramtype = promptText;
                if (result == DialogResult.OK)
                {
                    value = dialog.ReturnValue1;
                    return result;
                }
                else
                {
                    return result;
                }
            }
        }
        public static DialogResult Call_FormPickBlock(String title,
          string promptText, ref string value)
        {
            using (FormPickBlock dialog = new FormPickBlock())
            {
                dialog.StartPosition = FormStartPosition.CenterParent;
                DialogResult result = dialog.ShowDialog();
                // As in Call_FormSelBlock, paramtype is set only after the dialog has closed.
                dialog.paramtype = promptText;
                if (result == DialogResult.OK)
                {
                    value = dialog.ReturnValue1;
                    return result;
                }
                else
                {
                    return result;
                }
            }
        }
        public static DialogResult Call_FormUnionLine(String title,
        string promptText, ref string value)
        {
            using (FormUnionLine dialog = new FormUnionLine())
            {
                // No StartPosition is set here, so the form's own setting applies; paramtype again
                // follows ShowDialog.
                DialogResult result = dialog.ShowDialog();
                dialog.paramtype = promptText;
                if (result == DialogResult.OK)
                {
                    value = dialog.ReturnValue1;
                    return result;
                }
                else
                {
                    return result;
                }
            }
        }
        public static DialogResult Call_FormSelExport_Print(String title,
          string promptText, ref string value)
        {
            // title is matched with case-sensitive Equals. PDF, PRINT, DWG, DWGU and DDS each pick
            // a form, and any other text, including pdf in lower case, opens FormSelFont.
            if (title.Equals("PDF"))
            {
                using (FormSelExport_pdf dialog = new FormSelExport_pdf())
                {
                    dialog.paramtype = promptText;
                    // The PDF and PRINT forms also receive title as paramtag.
                    dialog.paramtag = title;
                    DialogResult result = dialog.ShowDialog();
                    if (result == DialogResult.OK)
                    {
                        value = dialog.ReturnValue1;
                        return result;
                    }
                    else
                    {
                        return result;
                    }
                }
            }
            else if (title.Equals("PRINT"))
            {
                using (FormSelExport_print dialog = new FormSelExport_print())
                {
                    dialog.paramtype = promptText;
                    dialog.paramtag = title;
                    DialogResult result = dialog.ShowDialog();
                    if (result == DialogResult.OK)
                    {
                        value = dialog.ReturnValue1;
                        return result;
                    }
                    else
                    {
                        return result;
                    }
                }
            }
            else if (title.Equals("DWG"))
            {
                using (FormSelExport_dwgn dialog = new FormSelExport_dwgn())
                {
                    dialog.paramtype = promptText;
                    DialogResult result = dialog.ShowDialog();
                    if (result == DialogResult.OK)
                    {
                        value = dialog.ReturnValue1;
                        return result;
                    }
                    else
                    {
                        return result;
                    }
                }
            }
            else if (title.Equals("DWGU"))
            {
                using (FormSelExport_union dialog = new FormSelExport_union())
                {
                    dialog.paramtype = promptText;
                    DialogResult result = dialog.ShowDialog();
                    if (result == DialogResult.OK)
                    {
                        value = dialog.ReturnValue1;
                        return result;
                    }
                    else
                    {
                        return result;
                    }
                }
            }
            else if (title.Equals("DDS"))
            {
                // The DDS branch never writes value; it only returns the dialog result.
                using (FormSDS dialog = new FormSDS())
                {
                    dialog.StartPosition = FormStartPosition.CenterParent;
                    DialogResult result = dialog.ShowDialog();
                    return result;
                }
            }
            else
            {
                // Fallback for every title that matched none of the branches above.
                using (FormSelFont dialog = new FormSelFont())
                {
                    dialog.paramtype = promptText;
                    DialogResult result = dialog.ShowDialog();
                    if (result == DialogResult.OK)
                    {
                        value = dialog.ReturnValue1;
                        return result;
                    }
                    else
                    {
                        return result;
                    }
                }
            }

        }
        /// <summary>
        /// Opens the same form as the DWGU branch of Call_FormSelExport_Print, without needing a
        /// title match.
        /// </summary>
        public static DialogResult Call_FormSelExport_union(String title,
          string promptText, 
          ref string value)
        {
            using (FormSelExport_union dialog = new FormSelExport_union())
            {
                dialog.paramtype = promptText;
                DialogResult result = dialog.ShowDialog();
                if (result == DialogResult.OK)
                {
                    value = dialog.ReturnValue1;
                    return result;
                }
                else
                {
                    return result;
                }
            }

        }
        public static DialogResult Call_FormHPM(String title,
    string promptText, ref string value)
        {
            // Same pattern as the others, with the form centered on its parent.
            using (FormHPM dialog = new FormHPM())
            {
                dialog.paramtype = promptText;
                dialog.StartPosition = FormStartPosition.CenterParent;
                DialogResult result = dialog.ShowDialog();
                if (result == DialogResult.OK)
                {
                    value = dialog.ReturnValue1;
                    return result;
                }
                else
                {
                    return result;
                }
            }
        }
        public static DialogResult Call_FormOption(String title,
    string promptText, ref string value)
        {
            // Same pattern as Call_FormHPM, applied to FormOption.
            using (FormOption dialog = new FormOption())
            {
                dialog.paramtype = promptText;
                dialog.StartPosition = FormStartPosition.CenterParent;
                DialogResult result = dialog.ShowDialog();
                if (result == DialogResult.OK)
                {
                    value = dialog.ReturnValue1;
                    return result;
                }
                else
                {
                    return result;
                }
            }
        }
    }
}
