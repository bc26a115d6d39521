/*
 * Provides a set of drawing shortcuts that read or change the entities of the active document. One
 * group reads numbers out of picked or selected text, then divides, subtracts, adds or multiplies
 * them, and writes the result as new text at a clicked point. Get_Text copies the picked text's
 * height, color, style and layer into dbconn, and Insert_text_Point then draws with those
 * settings. Another group flattens, joins, restyles, re-justifies or edits selected entities,
 * labels an entity's area, or sends command strings and prompt answers to the editor.
 * Decimal-place choices are kept in optutil.ini under dbconn.ExePath, so each run offers the last
 * value as its default.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Application = Autodesk.AutoCAD.ApplicationServices.Core.Application;

namespace ixderia
{
    /// <summary>
    /// Holds no state other than scale, so each public method stands as its own command body that
    /// prompts, works inside its own transactions and returns.
    /// </summary>
    class UtilShortCmd
    {
        /// <summary>
        /// Multiplier for the area label text size, shared by proc_apy and proc_vud222. set_paper
        /// fills it from the ini file and proc_vud222 from LTSCALE. It stays 0 until one of those
        /// runs.
        /// </summary>
        double scale = 0;
        /// <summary>
        /// Divides the number in one picked text by the number in a second picked text, in a loop,
        /// and places each quotient as new text. The loop ends when either pick is cancelled or
        /// lands on something that is not TEXT or MTEXT.
        /// </summary>
        public void Calc_Div()
        {
            Autodesk.AutoCAD.ApplicationServices.Document doc_ = Application.DocumentManager.MdiActiveDocument;
            Autodesk.AutoCAD.DatabaseServices.Database db = doc_.Database;
            Autodesk.AutoCAD.EditorInput.Editor ed = doc_.Editor;
            //
            string s1 = Util.read_ini("SHORT", "sosu", "2", 132, dbconn.ExePath + "optutil.ini").ToString();
            // The ini value (default "2") becomes the prompt's default, so Enter keeps it.
            // Convert.ToInt32 throws if the stored value is not an integer.
            int sosu = Get_Int(doc_, "소숫점 이하 자리수", Convert.ToInt32(s1));
            // Saving the answer right away makes it the default for the next run of this method
            // and of Calc_Minus, Calc_Plus and Calc_Mux, which share the SHORT/sosu key.
            Util.add_ini("SHORT", "sosu", sosu.ToString(), dbconn.ExePath + "optutil.ini");
            //
            while (true)
            {
                // Get_Text returns "" on cancel or when a non-text entity is picked, which ends
                // the loop. A successful pick also overwrites the dbconn text settings that later
                // set the look of the inserted result.
                string sIn = Get_Text(doc_, "나누기 할 대상 숫자 선택.");
                if (sIn.Length < 1)
                {
                    break;
                }
                //
                string sIn2 = Get_Text(doc_, "나누기 할 숫자 선택.");
                // Because the divisor is picked second, its text settings are the ones left in
                // dbconn when the quotient is drawn.
                if (sIn2.Length < 1)
                {
                    break;
                }
                //
                string str_new = Regex.Replace(sIn, "[^,.0-9]", "");
                string str_new2 = Regex.Replace(sIn2, "[^,.0-9]", "");
                string str_calc = "";
                if (str_new.Length > 0 && str_new2.Length > 0)
                {
                    // A divisor that parses to 0 skips the pair with no message, and the loop asks
                    // for a new pair.
                    if (Util.ConvDou(str_new2) != 0)
                    {
                        // Example: "12.5" and "5" give 2.5, which with two places is formatted as
                        // "2.50".
                        double per = Convert.ToDouble(str_new) / Convert.ToDouble(str_new2);
                        // The format string is built as "{0:F" + places + "}", for example
                        // "{0:F2}", which rounds to that many decimals.
                        str_calc = string.Format("{0:F" + sosu.ToString() + "}", per);
                        Insert_text_Point(doc_, "\n삽입점 클릭:", str_calc);
                    }
                }
                else
                {
                    // The message appears only when either text holds no digits at all, and the
                    // loop then continues with new picks.
                    Util.InfoMsg("알림", "오류입니다.");
                }
            }
        }
        //
        public void Calc_Minus()
        {
            // Works like Calc_Div but subtracts the second picked number from the first. It has no
            // zero check, and the result can be negative even though the inputs lose their signs.
            Autodesk.AutoCAD.ApplicationServices.Document doc_ = Application.DocumentManager.MdiActiveDocument;
            Autodesk.AutoCAD.DatabaseServices.Database db = doc_.Database;
            Autodesk.AutoCAD.EditorInput.Editor ed = doc_.Editor;
            //
            string s1 = Util.read_ini("SHORT", "sosu", "2", 132, dbconn.ExePath + "optutil.ini").ToString();
            int sosu = Get_Int(doc_, "소숫점 이하 자리수", Convert.ToInt32(s1));
            Util.add_ini("SHORT", "sosu", sosu.ToString(), dbconn.ExePath + "optutil.ini");
            //
            while (true)
            {
                string sIn = Get_Text(doc_, "빼기 할 대상 숫자 선택.");
                if (sIn.Length < 1)
                {
                    break;
                }
                //
                string sIn2 = Get_Text(doc_, "빼기 할 숫자 선택.");
                if (sIn2.Length < 1)
                {
                    break;
                }
                //
                string str_new = Regex.Replace(sIn, "[^,.0-9]", "");
                string str_new2 = Regex.Replace(sIn2, "[^,.0-9]", "");
                string str_calc = "";
                if (str_new.Length > 0 && str_new2.Length > 0)
                {
                    // Example: "100" and "37.25" give 62.75, shown as "62.75" at two places. "10"
                    // minus "15" gives -5, shown as "-5.00".
                    double per = Convert.ToDouble(str_new) - Convert.ToDouble(str_new2);
                    str_calc = string.Format("{0:F" + sosu.ToString() + "}", per);
                    Insert_text_Point(doc_, "\n삽입점 클릭:", str_calc);
                }
                else
                {
                    Util.InfoMsg("알림", "오류입니다.");
                }
            }
        }
        /// <summary>
        /// Adds up the numbers found in a selection of text entities and places the sum as text. It
        /// repeats until a selection yields no strings.
        /// </summary>
        public void Calc_Plus()
        {
            common com = new common();
            Autodesk.AutoCAD.ApplicationServices.Document doc = Application.DocumentManager.MdiActiveDocument;
            Autodesk.AutoCAD.DatabaseServices.Database db = doc.Database;
            Autodesk.AutoCAD.EditorInput.Editor ed = doc.Editor;
            //
            string s1 = Util.read_ini("SHORT", "sosu", "2", 132, dbconn.ExePath + "optutil.ini").ToString();
            int sosu = Get_Int(doc, "소숫점 이하 자리수", Convert.ToInt32(s1));
            Util.add_ini("SHORT", "sosu", sosu.ToString(), dbconn.ExePath + "optutil.ini");
            //
            while (true)
            {
                // The common helper is given the "CornerX" mode and two point prompts. An empty
                // list from it ends the loop.
                List<string> ltext = com.FilterGetSelectionSet_Text(doc, db, ed, "CornerX", "시작점", "종료점");
                if (ltext.Count < 1)
                {
                    break;
                }
                //
                double dfirst = 0;
                for (int i = 0; i < ltext.Count; i++)
                {
                    // The same digit, comma and period filter as in the two-operand methods is
                    // applied to each selected string.
                    string str_new = Regex.Replace(ltext[i], "[^,.0-9]", "");
                    if (str_new.Length > 0)
                    {
                        // Strings with no digits or whose value is 0 are skipped. Skipping a zero
                        // does not change a sum.
                        if (Util.ConvDou(str_new) != 0)
                        {
                            // Index 0 seeds the total and later items add to it. If item 0 was
                            // skipped, later items still add onto the starting 0, so the result is
                            // the same.
                            if (i < 1)
                            {
                                dfirst = Convert.ToDouble(str_new);
                            }
                            else
                            {
                                dfirst = dfirst + Convert.ToDouble(str_new);
                            }
                        }
                    }
                }
                string str_calc2 = "";
                str_calc2 = string.Format("{0:F" + sosu.ToString() + "}", dfirst);
                // Example: "W 10", "20.5" and "abc" give 10 + 20.5 = 30.5, which prints as "30.50"
                // at two places. The text settings are whatever dbconn currently holds.
                Insert_text_Point(doc, "\n삽입점 클릭:", str_calc2);
            }
        }
        /// <summary>
        /// Multiplies the numbers found in a selection of text entities and places the product as
        /// text. It repeats until a selection yields no strings.
        /// </summary>
        public void Calc_Mux()
        {
            common com = new common();
            Autodesk.AutoCAD.ApplicationServices.Document doc = Application.DocumentManager.MdiActiveDocument;
            Autodesk.AutoCAD.DatabaseServices.Database db = doc.Database;
            Autodesk.AutoCAD.EditorInput.Editor ed = doc.Editor;
            //
            string s1 = Util.read_ini("SHORT", "sosu", "2", 132, dbconn.ExePath + "optutil.ini").ToString();
            int sosu = Get_Int(doc, "소숫점 이하 자리수", Convert.ToInt32(s1));
            Util.add_ini("SHORT", "sosu", sosu.ToString(), dbconn.ExePath + "optutil.ini");
            //
            while (true)
            {
                List<string> ltext = com.FilterGetSelectionSet_Text(doc, db, ed, "CornerX", "시작점", "종료점");
                if (ltext.Count < 1)
                {
                    break;
                }
                //
                double dfirst = 0;
                // A flag marks the first usable value, because seeding the product with 0 would
                // make every product 0. Zero-valued strings are skipped, so they never zero out
                // the result.
                bool bfirst = true;
                for (int i = 0; i < ltext.Count; i++)
                {
                    string str_new = Regex.Replace(ltext[i], "[^,.0-9]", "");
                    if (str_new.Length > 0)
                    {
                        if (Util.ConvDou(str_new) != 0)
                        {
                            if (bfirst)
                            {
                                dfirst = Convert.ToDouble(str_new);
                                bfirst = false;
                            }
                            else
                            {
                                // Example: "2", "x" and "3.5" give 2 × 3.5 = 7, which prints as
                                // "7.00".
                                dfirst = dfirst * Convert.ToDouble(str_new);
                            }
                        }
                    }
                }
                //
                string str_calc2 = "";
                // When no string held a nonzero number, dfirst stays 0 and "0.00" (at two places)
                // is placed.
                str_calc2 = string.Format("{0:F" + sosu.ToString() + "}", dfirst);
                Insert_text_Point(doc, "\n삽입점 클릭:", str_calc2);
            }
        }
        /// <summary>
        /// Asks for a point and draws valuetext there using the height, color, style and layer held
        /// in dbconn. It is shared by all four calculation methods.
        /// </summary>
        private void Insert_text_Point(Autodesk.AutoCAD.ApplicationServices.Document doc_, string prompt, string valuetext)
        {
            Autodesk.AutoCAD.DatabaseServices.Database db = doc_.Database;
            Autodesk.AutoCAD.EditorInput.Editor ed = doc_.Editor;
            //
            PromptPointOptions peo = new PromptPointOptions(prompt)
            {
                AllowNone = false
            };
            // AllowNone is false, so Enter alone does not end the prompt. Escape returns without
            // drawing, and the caller's loop goes on.
            PromptPointResult per = ed.GetPoint(peo);
            if (per.Status != PromptStatus.OK)
            {
                return;
            }
            Point3d pt = per.Value;
            using (Autodesk.AutoCAD.DatabaseServices.Transaction tr = db.TransactionManager.StartTransaction())
            {
                Util.DrawText2(doc_, db, tr, pt.X, pt.Y, valuetext, Convert.ToDouble(dbconn.TEXTHEIGHT), 0, dbconn.TEXTCOLOR, dbconn.TEXTSTYLE, dbconn.TEXTLAYER, "1.0", "RIGHT", true);
            }
        }
        /// <summary>
        /// Lets the user pick one entity and returns its text string. As a side effect it copies
        /// that text's height, color index, style name and layer into dbconn. It returns "" on
        /// cancel or for any entity that is not TEXT or MTEXT.
        /// </summary>
        private string Get_Text(Autodesk.AutoCAD.ApplicationServices.Document doc_, string prompt)
        {
            Autodesk.AutoCAD.DatabaseServices.Database db = doc_.Database;
            Autodesk.AutoCAD.EditorInput.Editor ed = doc_.Editor;
            //
            string returnstring = "";
            // The document is locked for the read and the dbconn update, and the lock is released
            // when the using block ends.
            using (doc_.LockDocument())
            using (Autodesk.AutoCAD.DatabaseServices.Transaction tr = db.TransactionManager.StartTransaction())
            {
                // Moves keyboard focus to the drawing so the pick prompt can be answered at once
                // when the call comes from a form.
                Autodesk.AutoCAD.Internal.Utils.SetFocusToDwgView();
                //
                PromptEntityOptions peo = new PromptEntityOptions("\n" + prompt);
                peo.SetRejectMessage("Objet non valide.");
                PromptEntityResult per = ed.GetEntity(peo);
                if (per.Status != PromptStatus.OK)
                {
                    return "";
                }
                Autodesk.AutoCAD.DatabaseServices.ObjectId tid = per.ObjectId;
                // The DXF class name is checked from the ObjectId before opening, so only TEXT and
                // MTEXT are cast, and a wrong cast cannot throw.
                if (tid.ObjectClass.DxfName == "TEXT")
                {
                    Autodesk.AutoCAD.DatabaseServices.DBText txt1 = (Autodesk.AutoCAD.DatabaseServices.DBText)tr.GetObject(tid, OpenMode.ForRead);
                    ed.WriteMessage(
                        "\nText = {0} ({1})",
                        txt1.TextString, txt1.Position
                    );
                    returnstring = txt1.TextString;
                    // Height and color are stored as strings. Insert_text_Point later turns the
                    // height back into a double.
                    dbconn.TEXTHEIGHT = txt1.Height.ToString() + "";
                    dbconn.TEXTCOLOR = txt1.ColorIndex.ToString() + "";
                    dbconn.TEXTSTYLE = txt1.TextStyleName;
                    dbconn.TEXTLAYER = txt1.Layer;
                }
                else if (tid.ObjectClass.DxfName == "MTEXT")
                {
                    // For MTEXT, Text gives the plain string without formatting codes, which is
                    // what the digit filter later reads.
                    Autodesk.AutoCAD.DatabaseServices.MText mt1 = (Autodesk.AutoCAD.DatabaseServices.MText)tr.GetObject(tid, OpenMode.ForWrite);
                    ed.WriteMessage(
                        "\nText = {0} ({1})",
                        mt1.Text, mt1.Location
                    );
                    returnstring = mt1.Text;
                    dbconn.TEXTHEIGHT = mt1.Height.ToString() + "";
                    dbconn.TEXTCOLOR = mt1.ColorIndex.ToString() + "";
                    dbconn.TEXTSTYLE = mt1.TextStyleName;
                    dbconn.TEXTLAYER = mt1.Layer;
                }
                else
                {
                    // Returning here disposes the transaction without a commit. Nothing was
                    // changed, so nothing is lost.
                    return returnstring;
                }
                tr.Commit();
            }
            return returnstring;
        }
        /// <summary>
        /// Prompts for a non-negative integer with defv as the default, inside a document lock, and
        /// returns the entered value.
        /// </summary>
        private int Get_Int(Autodesk.AutoCAD.ApplicationServices.Document doc_, string prompt, int defv)
        {
            Autodesk.AutoCAD.DatabaseServices.Database db = doc_.Database;
            Autodesk.AutoCAD.EditorInput.Editor ed = doc_.Editor;
            //
            using (doc_.LockDocument())
            using (Autodesk.AutoCAD.DatabaseServices.Transaction tr = db.TransactionManager.StartTransaction())
            {
                Autodesk.AutoCAD.Internal.Utils.SetFocusToDwgView();
                //
                PromptIntegerOptions pio = new PromptIntegerOptions(prompt);
                // Zero is allowed, so "0" places produces whole numbers ("{0:F0}"). Negative
                // entries are refused and the prompt repeats.
                PromptIntegerOptions pio1 = new PromptIntegerOptions(prompt)
                {
                    AllowNegative = false,
                    AllowZero = true,
                    DefaultValue = defv,
                    UseDefaultValue = true,
                };
                //
                PromptIntegerResult ret = ed.GetInteger(pio1);
                // With UseDefaultValue set, pressing Enter returns defv.
                return ret.Value;
            }
        }

        /// <summary>
        /// Moves selected entities onto Z = 0. 3D polylines and lines are flattened point by point,
        /// and any other entity is shifted down so that its lowest bounding-box point lies at Z 0.
        /// </summary>
        public void ele_zeo()
        {
            Autodesk.AutoCAD.ApplicationServices.Document doc_ = Application.DocumentManager.MdiActiveDocument;
            Autodesk.AutoCAD.DatabaseServices.Database db = doc_.Database;
            Autodesk.AutoCAD.EditorInput.Editor ed = doc_.Editor;
            //
            List<string> lis1 = new List<string>();
            List<Entity> lEnts1 = new List<Entity>();
            try
            {
                PromptSelectionOptions pso = new PromptSelectionOptions
                {
                    MessageForAdding = "\nSelect Entity Z0: ",
                    PrepareOptionalDetails = true,
                    MessageForRemoval = "\nRemove Objects: "
                };
                // Cancelling the selection returns with no message.
                PromptSelectionResult psr = ed.GetSelection(pso);
                if (psr.Status != (PromptStatus.OK))
                {
                    return;
                }
                SelectionSet ss = psr.Value;
                lis1.Clear();
                if (psr.Status == PromptStatus.OK)
                {
                    using (Autodesk.AutoCAD.DatabaseServices.Transaction tr = db.TransactionManager.StartTransaction())
                    {
                        foreach (ObjectId id in psr.Value.GetObjectIds())
                        {
                            // Each entity is opened for write because all three branches may
                            // change it.
                            Entity ent = (Entity)tr.GetObject(id, OpenMode.ForWrite);
                            lEnts1.Add(ent);

                            // Polyline3d and Line get their own branches. Everything else falls
                            // through to the bounding-box shift.
                            Polyline3d pls = ent as Polyline3d;
                            Line lin1 = ent as Line;
                            if (pls != null)
                            {
                                try
                                {
                                    Point3d p1, p2;
                                    // The vertex ids are copied to an array first, so the loop
                                    // does not iterate the polyline while its vertices are being
                                    // changed.
                                    foreach (ObjectId verId in pls
                                        .Cast<ObjectId>()
                                        .ToArray())
                                    {
                                        PolylineVertex3d obj =
                                            tr.GetObject(
                                                verId, OpenMode.ForWrite)
                                            as PolylineVertex3d;
                                        p1 = new Point3d(obj.Position.X, obj.Position.Y, obj.Position.Z);
                                        // p2 keeps the vertex's X and Y and sets Z to 0, and that
                                        // point is written back as the vertex position.
                                        p2 = new Point3d(obj.Position.X, obj.Position.Y, 0);
                                        double fuzz = 1.0e-6;
                                        if (obj.Position.DistanceTo(p1) < fuzz)
                                        {
                                            obj.Position = p2;
                                        }
                                    }
                                }
                                catch (System.Exception)
                                {
                                    // A failure aborts the whole transaction, not only this
                                    // entity.
                                    tr.Abort();
                                }
                            }
                            else if (lin1 != null)
                            {
                                try
                                {
                                    Point3d tlw1 = new Point3d(lin1.StartPoint.X, lin1.StartPoint.Y, 0);
                                    Point3d tlw2 = new Point3d(lin1.EndPoint.X, lin1.EndPoint.Y, 0);
                                    // Lines already at Z 0 at both ends are left alone. Otherwise
                                    // both ends get Z 0 while keeping their X and Y.
                                    if (lin1.StartPoint.Z != 0 || lin1.EndPoint.Z != 0)
                                    {
                                        lin1.StartPoint = tlw1;
                                        lin1.EndPoint = tlw2;
                                    }
                                }
                                catch (System.Exception)
                                {
                                    tr.Abort();
                                }
                            }
                            else
                            {
                                try
                                {
                                    // Bounds is a nullable extents value. For an entity without
                                    // extents, .Value throws, and the catch below aborts.
                                    Point3d tlw1 = new Point3d(ent.Bounds.Value.MinPoint.X, ent.Bounds.Value.MinPoint.Y, ent.Bounds.Value.MinPoint.Z);
                                    Point3d tlw2 = new Point3d(ent.Bounds.Value.MinPoint.X, ent.Bounds.Value.MinPoint.Y, 0);
                                    double xx1, yy1, zz1; //원래 것
                                    xx1 = tlw1.X;
                                    yy1 = tlw1.Y;
                                    zz1 = tlw1.Z;
                                    double xx2, yy2, zz2;
                                    xx2 = 0;
                                    yy2 = 0;
                                    zz2 = 0;
                                    // Shifts only when the extents leave the Z = 0 plane. This is
                                    // a move, not a flatten, so the height of the entity is kept.
                                    if (ent.Bounds.Value.MinPoint.Z != 0 || ent.Bounds.Value.MaxPoint.Z != 0) //원점잡고
                                    {
                                        Point3d p1 = new Point3d(xx2, yy2, zz2);
                                        // With the origin as p1, the vector works out to (0, 0,
                                        // -minZ). Example: extents from Z 5 to Z 8 give a
                                        // displacement of -5, so the entity ends up spanning Z 0
                                        // to 3.
                                        Vector3d v1 = p1.GetVectorTo(new Point3d(xx2 + tlw2.X - xx1, yy2 + tlw2.Y - yy1, zz2 + tlw2.Z - zz1)); //점이동하는 점
                                        ent.TransformBy(Matrix3d.Displacement(v1));
                                    }
                                }
                                catch (System.Exception)
                                {
                                    tr.Abort();
                                }
                            }
                        }
                        // One commit covers every entity in the selection.
                        tr.Commit();
                        return;
                    }
                }
                ed.WriteMessage("\nDid not find entities");
                Util.InfoMsg("error", "자료 없음!");
            }
            catch (System.Exception)
            {
                // Any exception from the selection or the transaction lands here and is reported
                // the same way as an empty result.
                ed.WriteMessage("\nDid not find entities");
                Util.InfoMsg("error", "자료 없음!");
            }
        }
        /// <summary>
        /// Gets a selection and two points, then hands every Line in the selection, with both
        /// points, to Util.draw_eq_inline in one transaction. Other entity types are ignored.
        /// </summary>
        public void proc_br()
        {
            Autodesk.AutoCAD.DatabaseServices.Database db = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database;
            Autodesk.AutoCAD.EditorInput.Editor ed = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor;
            PromptSelectionOptions pso = new PromptSelectionOptions
            {
                MessageForAdding = "\nSelect Entity  BR: ",
                PrepareOptionalDetails = true,
                MessageForRemoval = "\nRemove Objects: "
            };
            PromptSelectionResult psr = ed.GetSelection(pso);

            if (psr.Status != (PromptStatus.OK))
            {
                return;
            }
            //
            PromptPointOptions peo = new PromptPointOptions("\n point 1: ");
            // Cancelling either point prompt returns before any transaction starts.
            PromptPointResult per = ed.GetPoint(peo);
            if (per.Status != PromptStatus.OK)
            {
                return;
            }
            Point3d pt1 = per.Value;
            //
            peo = new PromptPointOptions("\n point 2: ")
            {
                BasePoint = pt1,
                UseBasePoint = true,
            };
            // The second point is rubber-banded from the first through BasePoint and UseBasePoint.
            per = ed.GetPoint(peo);
            if (per.Status != PromptStatus.OK)
            {
                return;
            }
            Point3d pt2 = per.Value;
            //
            SelectionSet ss = psr.Value;
            if (psr.Status == PromptStatus.OK)
            {
                using (Autodesk.AutoCAD.DatabaseServices.Transaction tr = db.TransactionManager.StartTransaction())
                {
                    foreach (ObjectId id in psr.Value.GetObjectIds())
                    {
                        // Opened for read here. Any change to the drawing happens inside
                        // draw_eq_inline with the transaction passed in.
                        Entity ent = (Entity)tr.GetObject(id, OpenMode.ForRead);
                        if (ent is Line)
                        {
                            Line line = ent as Line;
                            Util.draw_eq_inline(db, tr, line, pt1, pt2, false);
                        }
                    }
                    tr.Commit();
                }
            }
        }
        /// <summary>
        /// Joins pairs of selected lines that line up end to end. Each pair is replaced by a single
        /// new line spanning it, and both originals are erased.
        /// </summary>
        public void proc_jl()
        {
            List<int> lint = new List<int>();
            List<Line> lLines = new List<Line>();
            List<Line> lLinesMain = new List<Line>();
            List<Line> lLinesSub = new List<Line>();
            lLines.Clear();
            lLinesMain.Clear();
            lLinesSub.Clear();
            Autodesk.AutoCAD.DatabaseServices.Database db = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database;
            Autodesk.AutoCAD.EditorInput.Editor ed = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor;
            PromptSelectionOptions pso = new PromptSelectionOptions
            {
                MessageForAdding = "\nSelect Entity  Join Line: ",
                PrepareOptionalDetails = true,
                MessageForRemoval = "\nRemove Objects: "
            };
            PromptSelectionResult psr = ed.GetSelection(pso);
            if (psr.Status != (PromptStatus.OK))
            {
                return;
            }
            //
            if (psr.Status == (PromptStatus.OK))
            {
                try
                {
                    using (Autodesk.AutoCAD.DatabaseServices.Transaction tr = db.TransactionManager.StartTransaction())
                    {
                        foreach (ObjectId id in psr.Value.GetObjectIds())
                        {
                            // Only Line entities are collected, in selection order, and that order
                            // decides which line of a pair is the main one.
                            Entity ent = (Entity)tr.GetObject(id, OpenMode.ForRead);
                            if (ent is Line)
                            {
                                Line line = ent as Line;
                                lLines.Add(line);
                            }
                        }
                        // The lines stay open in tr until they are joined and erased.
                        // The cap is reset to 1,000,000 for each jj, so only pairs whose gap is
                        // smaller than that can be joined.
                        double disMin = 100000;
                        double dis1, dis2;
                        dis1 = 0;
                        dis2 = 0;
                        int cnt1, cnt2;
                        cnt1 = -1;
                        cnt2 = -1;
                        Point3d frmp = new Point3d(0, 0, 0);
                        Point3d top = new Point3d(0, 0, 0);
                        // Each line jj looks only at later lines ii. A pair is recorded with jj as
                        // main and ii as sub.
                        for (int jj = 0; jj < lLines.Count; jj++)
                        {
                            // A line already taken as a partner is joined once only.
                            if (lLinesSub.Contains(lLines[jj])) continue;
                            disMin = 1000000;
                            cnt1 = -1;
                            cnt2 = -1;
                            for (int ii = jj + 1; ii < lLines.Count; ii++)
                            {
                                if (lLinesSub.Contains(lLines[ii])) continue;
                                // dis1 comes from Util.GetDistance_Line and dis2 from
                                // Util.GetDistance_Line_Max. The second call also fills frmp and
                                // top, but those are not used in this loop.
                                dis1 = Util.GetDistance_Line(lLines[jj], lLines[ii], ref frmp, ref top);
                                dis2 = Util.GetDistance_Line_Max(lLines[jj], lLines[ii], ref frmp, ref top);
                                // A pair qualifies when the two lengths plus dis1 are within 1 of
                                // dis2. Example: lengths 10 and 8 with dis1 = 2 and dis2 = 20 give
                                // |20 - 20| = 0 < 1. dis2 = 25 would give 5, and the pair is
                                // rejected.
                                if (Math.Abs((lLines[jj].Length + lLines[ii].Length + dis1) - dis2) < 1)
                                {
                                    // Among qualifying partners, the one with the smallest dis1
                                    // wins. On a tie, the earlier index is kept.
                                    if (disMin > dis1)
                                    {
                                        disMin = dis1;
                                        cnt1 = jj;
                                        cnt2 = ii;
                                    }
                                }
                            }
                            // Main and sub are added together, so lLinesMain[k] and lLinesSub[k]
                            // always form one pair. A line already used as sub is skipped as both
                            // jj and ii. A chain of three lines therefore needs the command run
                            // twice.
                            if (cnt1 >= 0 && cnt2 >= 0)
                            {
                                lLinesMain.Add(lLines[cnt1]);
                                lLinesSub.Add(lLines[cnt2]);
                            }
                        }
                        Point3d frmp2 = new Point3d(0, 0, 0);
                        Point3d top2 = new Point3d(0, 0, 0);
                        for (int jj = 0; jj < lLinesMain.Count; jj++)
                        {
                            // GetDistance_Line_Max is called again for each stored pair to fill
                            // frmp2 and top2, which become the ends of the replacement line.
                            dis1 = Util.GetDistance_Line_Max(lLinesMain[jj], lLinesSub[jj], ref frmp2, ref top2);
                            // A ByLayer color is passed as -1. Otherwise the main line's color
                            // index is copied, along with its layer and linetype.
                            if (lLinesMain[jj].Color.IsByLayer)
                            {
                                Util.Draw_LineDo(frmp2, top2, lLinesMain[jj].Layer, lLinesMain[jj].Linetype, -1);
                            }
                            else
                            {
                                Util.Draw_LineDo(frmp2, top2, lLinesMain[jj].Layer, lLinesMain[jj].Linetype, lLinesMain[jj].Color.ColorIndex);
                            }
                        }
                        //
                        using (Autodesk.AutoCAD.DatabaseServices.Transaction tr_ = db.TransactionManager.StartTransaction())
                        {
                            // The originals are reopened for write in a nested transaction and
                            // erased, mains first, then subs.
                            for (int jj = 0; jj < lLinesMain.Count; jj++)
                            {
                                Entity en = lLinesMain[jj];
                                Entity entfor2nd = tr_.GetObject(en.ObjectId, OpenMode.ForWrite) as Entity;
                                if (entfor2nd != null)
                                {
                                    entfor2nd.Erase();
                                }
                            }
                            for (int jj = 0; jj < lLinesSub.Count; jj++)
                            {
                                Entity en = lLinesSub[jj];
                                Entity entfor2nd = tr_.GetObject(en.ObjectId, OpenMode.ForWrite) as Entity;
                                if (entfor2nd != null)
                                {
                                    entfor2nd.Erase();
                                }
                            }
                            tr_.Commit();
                        }
                        tr.Commit();
                    }
                    // Regen refreshes the display after the nested and outer commits.
                    ed.Regen();
                    //
                }
                catch (System.Exception ex)
                {
                    // Any failure during pairing, drawing or erasing is shown in a message box,
                    // and no partial cleanup is done here.
                    Util.InfoMsg("proc_bu:", ex.Message.ToString());
                }
            }
        }
        /// <summary>
        /// Replaces each selected arc with a full circle of the same center and radius, keeping its
        /// layer, linetype and color. Non-arc entities are opened for write but left unchanged.
        /// </summary>
        public void proc_jc()
        {
            Autodesk.AutoCAD.DatabaseServices.Database db = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database;
            Autodesk.AutoCAD.EditorInput.Editor ed = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor;
            PromptSelectionOptions pso = new PromptSelectionOptions
            {
                MessageForAdding = "\nSelect Entity  Join Circle: ",
                PrepareOptionalDetails = true,
                MessageForRemoval = "\nRemove Objects: "
            };
            PromptSelectionResult psr = ed.GetSelection(pso);
            if (psr.Status != (PromptStatus.OK))
            {
                return;
            }
            //
            if (psr.Status == (PromptStatus.OK))
            {
                try
                {
                    using (Autodesk.AutoCAD.DatabaseServices.Transaction tr = db.TransactionManager.StartTransaction())
                    {
                        foreach (ObjectId id in psr.Value.GetObjectIds())
                        {
                            Entity ent = (Entity)tr.GetObject(id, OpenMode.ForWrite);
                            if (ent is Arc)
                            {
                                Arc ar1 = ent as Arc;
                                if (ar1 != null)
                                {
                                    if (ar1.Color.IsByLayer)
                                    {
                                        // A ByLayer color is passed as -1 to Util.Draw_CircleDo.
                                        // Otherwise the arc's color index is passed.
                                        Util.Draw_CircleDo(ar1.Center.X, ar1.Center.Y, ar1.Radius, ar1.Layer, ar1.Linetype, -1);
                                    }
                                    else
                                    {
                                        Util.Draw_CircleDo(ar1.Center.X, ar1.Center.Y, ar1.Radius, ar1.Layer, ar1.Linetype, ar1.Color.ColorIndex);
                                    }
                                    // The arc is erased only after its circle has been drawn, and
                                    // the commit below makes both changes together.
                                    ar1.Erase();
                                }
                            }
                        }
                        tr.Commit();
                    }
                }
                catch (System.Exception ex)
                {
                    Util.InfoMsg("proc_bu:", ex.Message.ToString());
                }
            }
        }
        /// <summary>
        /// Sets the text style of every DBText and MText in a selection. The style comes either
        /// from a picked text entity or, if the pick is cancelled, from a style name typed in an
        /// option form.
        /// </summary>
        public void proc_cs()
        {
            Autodesk.AutoCAD.ApplicationServices.Document doc_ = Application.DocumentManager.MdiActiveDocument;
            Autodesk.AutoCAD.DatabaseServices.Database db = doc_.Database;
            Autodesk.AutoCAD.EditorInput.Editor ed = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor;
            PromptSelectionOptions pso = new PromptSelectionOptions
            {
                MessageForAdding = "\n선택문자스타일 변경 TCS : ",
                PrepareOptionalDetails = true,
                MessageForRemoval = "\nRemove Objects: "
            };
            PromptSelectionResult psr = ed.GetSelection(pso);
            if (psr.Status != (PromptStatus.OK))
            {
                return;
            }
            string txtsty = "";
            //
            PromptEntityOptions peo = new PromptEntityOptions("\n 바꾸고 싶은 문자스타일 선택");
            peo.SetRejectMessage("Objet non valide.");
            // A successful pick supplies the style later. A cancelled pick opens the form instead.
            PromptEntityResult per = ed.GetEntity(peo);
            if (per.Status != PromptStatus.OK)
            {
                string param1 = "";
                // The form returns "TCS=<name>" on OK. Cancel, or OK with an empty name, ends the
                // command.
                if (WUtil.Call_FormOption("Entity New  ", "TCS", ref param1) == System.Windows.Forms.DialogResult.OK)
                {
                    // Splitting on "=" puts the key in [0] and the style name in [1]. For example,
                    // "TCS=Standard" gives "Standard".
                    string[] _par1 = param1.Split(new string[] { "=" }, StringSplitOptions.None);
                    if (_par1[0].Equals("TCS"))
                    {
                        txtsty = _par1[1];
                    }
                    if (txtsty.Length < 1)
                    {
                        return;
                    }
                }
                else
                {
                    return;
                }
            }
            //
            if (psr.Status == (PromptStatus.OK))
            {
                try
                {
                    using (Autodesk.AutoCAD.DatabaseServices.Transaction tr_ = db.TransactionManager.StartTransaction())
                    {
                        // An empty txtsty means a pick succeeded, so the style is read from the
                        // picked DBText or MText. A picked entity of any other type leaves the
                        // name empty.
                        if (txtsty.Length < 1)
                        {
                            Entity entson = tr_.GetObject(per.ObjectId, OpenMode.ForRead) as Entity;
                            DBText dbt = entson as DBText;
                            if (dbt != null)
                            {
                                txtsty = dbt.TextStyleName;
                            }
                            MText mt = entson as MText;
                            if (mt != null)
                            {
                                txtsty = mt.TextStyleName;
                            }
                        }
                        //
                        foreach (ObjectId id in psr.Value.GetObjectIds())
                        {
                            Entity ent = (Entity)tr_.GetObject(id, OpenMode.ForWrite);
                            // The style table is fetched once per entity. Its indexer turns the
                            // name into the id assigned below.
                            TextStyleTable ent0 = tr_.GetObject(doc_.Database.TextStyleTableId, OpenMode.ForWrite) as TextStyleTable;
                            DBText txt1 = ent as DBText;
                            if (txt1 != null)
                            {
                                // If the name is not in the table, the indexer throws, the
                                // transaction is not committed, and the catch shows the message.
                                txt1.TextStyleId = ent0[txtsty];
                            }
                            MText mt2 = ent as MText;
                            if (mt2 != null)
                            {
                                mt2.TextStyleId = ent0[txtsty];
                            }
                        }
                        tr_.Commit();
                    }
                }
                catch (System.Exception ex)
                {
                    Util.InfoMsg("proc_bu:", ex.Message.ToString());
                }
            }
        }
        /// <summary>
        /// Finds and replaces a substring in the strings of the selected DBText and MText entities.
        /// Both strings come from the option form as "CT=find;replace".
        /// </summary>
        public void proc_ct()
        {
            Autodesk.AutoCAD.ApplicationServices.Document doc_ = Application.DocumentManager.MdiActiveDocument;
            Autodesk.AutoCAD.DatabaseServices.Database db = doc_.Database;
            Autodesk.AutoCAD.EditorInput.Editor ed = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor;
            //
            PromptSelectionOptions pso = new PromptSelectionOptions
            {
                MessageForAdding = "\n선택문자일괄 변경 TCT : ",
                PrepareOptionalDetails = true,
                MessageForRemoval = "\nRemove Objects: "
            };
            PromptSelectionResult psr = ed.GetSelection(pso);
            if (psr.Status != (PromptStatus.OK))
            {
                return;
            }
            //
            string param1 = "";
            // Cancelling the form, or getting a key other than "CT", ends without changes.
            if (WUtil.Call_FormOption("Entity New  ", "CT", ref param1) == System.Windows.Forms.DialogResult.OK)
            {
                string[] _par1 = param1.Split(new string[] { "=" }, StringSplitOptions.None);
                if (_par1[0].Equals("CT"))
                {
                    // The value is trimmed before splitting on ";". For example, "CT= A-1;B-2 "
                    // gives find "A-1" and replace "B-2". Every occurrence is replaced.
                    string[] _par2 = _par1[1].Trim().Split(new string[] { ";" }, StringSplitOptions.None);
                    string replace_1 = _par2[0];
                    string replace_2 = _par2[1];
                    try
                    {
                        using (Autodesk.AutoCAD.DatabaseServices.Transaction tr_ = db.TransactionManager.StartTransaction())
                        {
                            foreach (ObjectId id in psr.Value.GetObjectIds())
                            {
                                Entity ent = (Entity)tr_.GetObject(id, OpenMode.ForWrite);
                                TextStyleTable ent0 = tr_.GetObject(doc_.Database.TextStyleTableId, OpenMode.ForWrite) as TextStyleTable;
                                DBText txt1 = ent as DBText;
                                if (txt1 != null)
                                {
                                    string dbstr = txt1.TextString;
                                    // Entities whose text does not contain the search string keep
                                    // their contents untouched.
                                    if (txt1.TextString.Contains(replace_1))
                                    {
                                        string sChange = dbstr.Replace(replace_1, replace_2);
                                        txt1.TextString = sChange;
                                    }
                                }
                                MText mt2 = ent as MText;
                                if (mt2 != null)
                                {
                                    string dbstr = mt2.Text;
                                    // For MText, the search and the replacement use the plain
                                    // Text, and the result is written to Contents.
                                    if (mt2.Text.Contains(replace_1))
                                    {
                                        string sChange = dbstr.Replace(replace_1, replace_2);
                                        mt2.Contents = sChange;
                                    }
                                }
                            }
                            tr_.Commit();
                        }
                    }
                    catch (System.Exception ex)
                    {
                        Util.InfoMsg("proc_bu:", ex.Message.ToString());
                    }
                }
            }
        }
        /////2020.07.10
        public void set_paper()
        {
            // Sets scale from the FormDDS/dds_sacle ini value (default 100), then halves it when
            // FormDDS/dds_paper is "A3". proc_apy calls this before placing labels.
            scale = Util.ConvDou(Util.read_ini("FormDDS", "dds_sacle", "100", 132, dbconn.ExePath + "optutil.ini").ToString());
            if (Util.read_ini("FormDDS", "dds_paper", "A1", 132, dbconn.ExePath + "optutil.ini").ToString().Equals("A3"))
            {
                // Example: a stored scale of 100 with paper "A3" gives 50, and with "A1" it stays
                // 100.
                scale = scale / 2;
            }
        }
        /// <summary>
        /// Labels the area of picked entities at clicked points, in a loop. Up to two text lines
        /// can be written: the area divided by 1,000,000, and that value divided again by 3.305785,
        /// each with its own decimal places and suffix.
        /// </summary>
        public void proc_apy()
        {
            // scale must be set before the loop, because it sizes and spaces both labels.
            set_paper();
            Autodesk.AutoCAD.ApplicationServices.Document doc_ = Application.DocumentManager.MdiActiveDocument;
            Autodesk.AutoCAD.DatabaseServices.Database db = doc_.Database;
            Autodesk.AutoCAD.EditorInput.Editor ed = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor;
            //
            string param1 = "";
            // The option form returns "APY=" followed by six ";"-separated fields. Cancelling it,
            // or getting another key, ends the command.
            if (WUtil.Call_FormOption("Entity New  ", "APY", ref param1) == System.Windows.Forms.DialogResult.OK)
            {
                string[] _par1 = param1.Split(new string[] { "=" }, StringSplitOptions.None);
                if (_par1[0].Equals("APY"))
                {
                    // Field order: first-line switch, first-line places, first-line suffix,
                    // second-line switch, second-line places, second-line suffix. A switch must be
                    // "1" for that line to be drawn.
                    string[] _par2 = _par1[1].Trim().Split(new string[] { ";" }, StringSplitOptions.None);
                    string sel_m2 = _par2[0];
                    string sosun = _par2[1];
                    string on_m2 = _par2[2];
                    string sel_p = _par2[3];
                    string sosup = _par2[4];
                    string on_p = _par2[5];
                    // Each pass asks for an entity and then a point. Cancelling either one ends
                    // the loop.
                    while (true)
                    {
                        PromptEntityOptions peo1 = new PromptEntityOptions("\n선택면적산정 선택 하세요.: ");
                        peo1.SetRejectMessage("\nSelect only APY");
                        PromptEntityResult per1 = ed.GetEntity(peo1);
                        if (per1.Status != PromptStatus.OK)
                        {
                            break;
                        }
                        //
                        PromptPointOptions peo = new PromptPointOptions("\n출력할 위치를 클릭: ")
                        {
                            AllowNone = false,
                        };
                        PromptPointResult per = ed.GetPoint(peo);
                        if (per.Status != PromptStatus.OK)
                        {
                            break;
                        }
                        Point3d pt2 = per.Value;
                        //
                        try
                        {
                            double area = 0;
                            using (Autodesk.AutoCAD.DatabaseServices.Transaction tr_ = db.TransactionManager.StartTransaction())
                            {
                                ObjectId id = per1.ObjectId;
                                Entity ent = (Entity)tr_.GetObject(id, OpenMode.ForWrite);
                                TextStyleTable ent0 = tr_.GetObject(doc_.Database.TextStyleTableId, OpenMode.ForWrite) as TextStyleTable;
                                //
                                Polyline pls2 = ent as Polyline; //2d
                                // Area is read from Polyline, Polyline2d, Polyline3d, Circle or
                                // Arc. Any other entity leaves area at 0, and then neither label
                                // is drawn.
                                if (pls2 != null)
                                {
                                    area = pls2.Area;
                                }
                                Polyline2d pl2d = ent as Polyline2d;
                                if (pl2d != null)
                                {
                                    area = pl2d.Area;
                                }
                                Polyline3d pls = ent as Polyline3d; //3d
                                if (pls != null)
                                {
                                    area = pls.Area;
                                }
                                Circle cir = ent as Circle;
                                if (cir != null)
                                {
                                    area = cir.Area;
                                }
                                Arc arc = ent as Arc;
                                if (arc != null)
                                {
                                    area = arc.Area;
                                }
                                // Example: an area of 33,057,850 gives cal1 = 33.05785, which with
                                // places "2" prints as "33.06".
                                if (sel_m2.Equals("1") && area != 0)
                                {
                                    string str_calc = "";
                                    double cal1 = area / 1000000;
                                    // Only the values "0" to "6" pick a format. Any other value
                                    // leaves str_calc empty, so only the suffix is drawn.
                                    if (sosun.Equals("0"))
                                    {
                                        str_calc = string.Format("{0:F0}", cal1);
                                    }
                                    if (sosun.Equals("1"))
                                    {
                                        str_calc = string.Format("{0:F1}", cal1);
                                    }
                                    if (sosun.Equals("2"))
                                    {
                                        str_calc = string.Format("{0:F2}", cal1);
                                    }
                                    if (sosun.Equals("3"))
                                    {
                                        str_calc = string.Format("{0:F3}", cal1);
                                    }
                                    if (sosun.Equals("4"))
                                    {
                                        str_calc = string.Format("{0:F4}", cal1);
                                    }
                                    if (sosun.Equals("5"))
                                    {
                                        str_calc = string.Format("{0:F5}", cal1);
                                    }
                                    if (sosun.Equals("6"))
                                    {
                                        str_calc = string.Format("{0:F6}", cal1);
                                    }
                                    str_calc = str_calc + on_m2;
                                    // Text height is 3 × scale on layer "AREA". For example, scale
                                    // 100 gives height 300 at the clicked point.
                                    Util.DrawText2(doc_, db, tr_, pt2.X, pt2.Y, str_calc, 3 * scale, 0, "", "", "AREA", "1.0", "RIGHT", true);
                                }
                            }
                            // The second label uses its own transaction. area, computed in the
                            // first, carries over as a local variable.
                            using (Autodesk.AutoCAD.DatabaseServices.Transaction tr_ = db.TransactionManager.StartTransaction())
                            {
                                if (sel_p.Equals("1") && area != 0)
                                {
                                    string str_calc2 = "";
                                    // Continuing the example, 33.05785 / 3.305785 = 10, which with
                                    // places "2" prints as "10.00".
                                    double cal2 = area / 1000000 / 3.305785;
                                    if (sosup.Equals("0"))
                                    {
                                        str_calc2 = string.Format("{0:F0}", cal2);
                                    }
                                    if (sosup.Equals("1"))
                                    {
                                        str_calc2 = string.Format("{0:F1}", cal2);
                                    }
                                    if (sosup.Equals("2"))
                                    {
                                        str_calc2 = string.Format("{0:F2}", cal2);
                                    }
                                    if (sosup.Equals("3"))
                                    {
                                        str_calc2 = string.Format("{0:F3}", cal2);
                                    }
                                    if (sosup.Equals("4"))
                                    {
                                        str_calc2 = string.Format("{0:F4}", cal2);
                                    }
                                    if (sosup.Equals("5"))
                                    {
                                        str_calc2 = string.Format("{0:F5}", cal2);
                                    }
                                    if (sosup.Equals("6"))
                                    {
                                        str_calc2 = string.Format("{0:F6}", cal2);
                                    }
                                    str_calc2 = str_calc2 + on_p;
                                    // The second label is placed 5 × scale below the first. With
                                    // scale 100, that is 500 units down.
                                    Util.DrawText2(doc_, db, tr_, pt2.X, pt2.Y - (5 * scale), str_calc2, 3 * scale, 0, "", "", "AREA", "1.0", "RIGHT", true);
                                }
                            }
                        }
                        catch (System.Exception ex)
                        {
                            Util.InfoMsg("proc_bu:", ex.Message.ToString());
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Sets the linetype and color of the selected entities to BYLAYER by driving the CHANGE
        /// command. Being async void, it returns to its caller at the first await while the command
        /// steps go on in order.
        /// </summary>
        public async void proc_by()
        {
            Autodesk.AutoCAD.EditorInput.Editor ed = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor;
            //
            PromptSelectionOptions pso = new PromptSelectionOptions
            {
                MessageForAdding = "\nSelect Entity  ByLayer: ",
                PrepareOptionalDetails = true,
                MessageForRemoval = "\nRemove Objects: "
            };
            PromptSelectionResult psr = ed.GetSelection(pso);
            if (psr.Status != (PromptStatus.OK))
            {
                return;
            }
            //
            await ed.CommandAsync("_.CHANGE");
            await ed.CommandAsync("p");
            await ed.CommandAsync("");
            await ed.CommandAsync("p");
            await ed.CommandAsync("lt");
            await ed.CommandAsync("bylayer");
            await ed.CommandAsync("c");
            await ed.CommandAsync("bylayer");
            await ed.CommandAsync("");
        }
        /// <summary>
        /// Selects text, then queues a JUSTIFYTEXT call that sets MiddleLeft on that previous
        /// selection.
        /// </summary>
        public void proc_t231(string T1)
        {
            Autodesk.AutoCAD.ApplicationServices.Document doc_ = Application.DocumentManager.MdiActiveDocument;
            Autodesk.AutoCAD.EditorInput.Editor ed = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor;
            PromptSelectionOptions pso = new PromptSelectionOptions
            {
                MessageForAdding = "\nText Justify Change : Middle left: ",
                PrepareOptionalDetails = true,
                MessageForRemoval = "\nRemove Objects: "
            };
            PromptSelectionResult psr = ed.GetSelection(pso);
            if (psr.Status != (PromptStatus.OK))
            {
                return;
            }
            string commandstr = "";
            string justify = "MiddleLeft";
            // Text justification is changed through the JUSTIFYTEXT command rather than per
            // entity: "P" takes the selection just made and "" ends object selection.
            commandstr = "(command \"-JUSTIFYTEXT\" \"P\" \"\" \"" + justify + "\")(princ) ";
            // SendStringToExecute queues the LISP expression to run after the current command
            // returns. The trailing (princ) keeps the result from being echoed.
            doc_.SendStringToExecute(commandstr, false, false, false);
        }
        public void proc_t21(string T1)
        {
        }
        /// <summary>
        /// Changes the justification of the selected DBText and MText by tag: "T1" for middle left,
        /// "T2" for middle center, and "T3" for middle right. Any other tag changes nothing.
        /// </summary>
        public void proc_t1(string tag)
        {
            List<Point3d> lpoints = new List<Point3d>();
            List<DBText> ltxt1 = new List<DBText>();
            Autodesk.AutoCAD.DatabaseServices.Database db = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database;
            Autodesk.AutoCAD.EditorInput.Editor ed = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor;
            PromptSelectionOptions pso = new PromptSelectionOptions
            {
                MessageForAdding = "\nSelect Entity  T1 : ",
                PrepareOptionalDetails = true,
                MessageForRemoval = "\nRemove Objects: "
            };
            PromptSelectionResult psr = ed.GetSelection(pso);
            if (psr.Status != (PromptStatus.OK))
            {
                return;
            }
            //
            if (psr.Status == (PromptStatus.OK))
            {
                try
                {
                    lpoints.Clear();
                    ltxt1.Clear();
                    using (Autodesk.AutoCAD.DatabaseServices.Transaction tr = db.TransactionManager.StartTransaction())
                    {
                        foreach (ObjectId id in psr.Value.GetObjectIds())
                        {
                            Entity ent = (Entity)tr.GetObject(id, OpenMode.ForWrite);
                            //
                            DBText txt1 = ent as DBText;
                            if (txt1 != null)
                            {
                                lpoints.Add(txt1.Position);
                                ltxt1.Add(txt1);
                                if (tag.Equals("T1"))
                                {
                                    // Setting AlignmentPoint to the old Position keeps the text
                                    // anchored where it was inserted, instead of letting it jump
                                    // to the new justification origin.
                                    txt1.Justify = AttachmentPoint.MiddleLeft;
                                    txt1.AlignmentPoint = txt1.Position;
                                }
                                if (tag.Equals("T2"))
                                {
                                    txt1.Justify = AttachmentPoint.MiddleMid;
                                    txt1.AlignmentPoint = txt1.Position;
                                }
                                if (tag.Equals("T3"))
                                {
                                    // Text already at MiddleRight is skipped, so its alignment
                                    // point is not reset.
                                    if (!txt1.Justify.Equals(AttachmentPoint.MiddleRight))
                                    {
                                        txt1.Justify = AttachmentPoint.MiddleRight;
                                        txt1.AlignmentPoint = txt1.Position;
                                    }
                                }
                            }
                            MText mt = ent as MText;
                            if (mt != null)
                            {
                                // For MText, only the attachment changes. The location stays, so
                                // the text shifts around its existing insertion point.
                                if (tag.Equals("T1"))
                                {
                                    mt.Attachment = AttachmentPoint.MiddleLeft;
                                }
                                if (tag.Equals("T2"))
                                {
                                    mt.Attachment = AttachmentPoint.MiddleMid;
                                }
                                if (tag.Equals("T3"))
                                {
                                    mt.Attachment = AttachmentPoint.MiddleRight;
                                }
                            }
                        }
                        tr.Commit();
                    }
                }
                catch (System.Exception ex)
                {
                    Util.InfoMsg("proc_bu:", ex.Message.ToString());
                }
            }
        }
        /// <summary>
        /// Sets the running object snaps to intersection, midpoint, center, endpoint and node
        /// through the OSNAP prompts. It is async void, so it returns at the first await.
        /// </summary>
        public async void proc_c1()
        {
            Autodesk.AutoCAD.ApplicationServices.Document doc_ = Application.DocumentManager.MdiActiveDocument;
            Autodesk.AutoCAD.EditorInput.Editor ed = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor;
            //
            await ed.CommandAsync("_.OSNAP");
            // The comma list becomes the complete set of running snap modes, and "" closes the
            // prompt.
            await ed.CommandAsync("int,mid,cen,end,node");
            await ed.CommandAsync("");
        }
        /// <summary>
        /// Same as proc_c1, with the snap set node and perpendicular.
        /// </summary>
        public async void proc_c2()
        {
            Autodesk.AutoCAD.ApplicationServices.Document doc_ = Application.DocumentManager.MdiActiveDocument;
            Autodesk.AutoCAD.EditorInput.Editor ed = Application.DocumentManager.MdiActiveDocument.Editor;
            //
            await ed.CommandAsync("_.OSNAP");
            await ed.CommandAsync("nod,per");
            await ed.CommandAsync("");
        }
        /// <summary>
        /// Same as proc_c1, with the snap set endpoint, intersection and perpendicular.
        /// </summary>
        public async void proc_c3()
        {
            Autodesk.AutoCAD.ApplicationServices.Document doc_ = Application.DocumentManager.MdiActiveDocument;
            Autodesk.AutoCAD.EditorInput.Editor ed = Application.DocumentManager.MdiActiveDocument.Editor;
            //
            await ed.CommandAsync("_.OSNAP");
            await ed.CommandAsync("end,int,per");
            await ed.CommandAsync("");
        }
        /// <summary>
        /// Same as proc_c1, with the snap set perpendicular and quadrant.
        /// </summary>
        public async void proc_c4()
        {
            Autodesk.AutoCAD.ApplicationServices.Document doc_ = Application.DocumentManager.MdiActiveDocument;
            Autodesk.AutoCAD.EditorInput.Editor ed = Application.DocumentManager.MdiActiveDocument.Editor;
            //
            await ed.CommandAsync("_.OSNAP");
            await ed.CommandAsync("per,qua");
            await ed.CommandAsync("");
        }
        /// <summary>
        /// Queues a LISP load call for a fixed .lsp file so its definitions become available in the
        /// active document.
        /// </summary>
        public void proc_appload()
        {
            Autodesk.AutoCAD.ApplicationServices.Document doc_ = Application.DocumentManager.MdiActiveDocument;
            Autodesk.AutoCAD.EditorInput.Editor ed = Application.DocumentManager.MdiActiveDocument.Editor;
            string commandstr = "";
            commandstr = "(load \"C:\\\\ixderia\\\\BinA\\\\alsario.lsp\") ";
            // The last argument is true, so the load expression is echoed on the command line when
            // it runs.
            doc_.SendStringToExecute(commandstr, false, false, true);
        }
        /// <summary>
        /// Works like proc_apy, but takes scale from the LTSCALE system variable instead of the ini
        /// paper settings.
        /// </summary>
        public void proc_vud222()
        {
            scale = (double)Application.GetSystemVariable("LTSCALE");
            Autodesk.AutoCAD.ApplicationServices.Document doc_ = Application.DocumentManager.MdiActiveDocument;
            Autodesk.AutoCAD.DatabaseServices.Database db = doc_.Database;
            Autodesk.AutoCAD.EditorInput.Editor ed = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor;
            //
            string param1 = "";
            if (WUtil.Call_FormOption("Entity New  ", "APY", ref param1) == System.Windows.Forms.DialogResult.OK)
            {
                string[] _par1 = param1.Split(new string[] { "=" }, StringSplitOptions.None);
                if (_par1[0].Equals("APY"))
                {
                    string[] _par2 = _par1[1].Trim().Split(new string[] { ";" }, StringSplitOptions.None);
                    string sel_m2 = _par2[0];
                    string sosun = _par2[1];
                    string on_m2 = _par2[2];
                    string sel_p = _par2[3];
                    string sosup = _par2[4];
                    string on_p = _par2[5];
                    while (true)
                    {
                        PromptEntityOptions peo1 = new PromptEntityOptions("\n선택면적산정 선택 하세요.: ");
                        peo1.SetRejectMessage("\nSelect only APY");
                        PromptEntityResult per1 = ed.GetEntity(peo1);
                        if (per1.Status != PromptStatus.OK)
                        {
                            break;
                        }
                        //
                        PromptPointOptions peo = new PromptPointOptions("\n출력할 위치를 클릭: ")
                        {
                            AllowNone = false,
                        };
                        PromptPointResult per = ed.GetPoint(peo);
                        if (per.Status != PromptStatus.OK)
                        {
                            break;
                        }
                        Point3d pt2 = per.Value;
                        //
                        try
                        {
                            double area = 0;
                            using (Autodesk.AutoCAD.DatabaseServices.Transaction tr_ = db.TransactionManager.StartTransaction())
                            {
                                ObjectId id = per1.ObjectId;
                                Entity ent = (Entity)tr_.GetObject(id, OpenMode.ForWrite);
                                TextStyleTable ent0 = tr_.GetObject(doc_.Database.TextStyleTableId, OpenMode.ForWrite) as TextStyleTable;
                                //
                                Polyline pls2 = ent as Polyline;
                                if (pls2 != null)
                                {
                                    area = pls2.Area;
                                }
                                Polyline2d pl2d = ent as Polyline2d;
                                if (pl2d != null)
                                {
                                    area = pl2d.Area;
                                }
                                Polyline3d pls = ent as Polyline3d;
                                if (pls != null)
                                {
                                    area = pls.Area;
                                }
                                Circle cir = ent as Circle;
                                if (cir != null)
                                {
                                    area = cir.Area;
                                }
                                Arc arc = ent as Arc;
                                if (arc != null)
                                {
                                    area = arc.Area;
                                }
                                //////////////m2////////////////
                                if (sel_m2.Equals("1") && area != 0)
                                {
                                    string str_calc = "";
                                    double cal1 = area / 1000000;
                                    if (sosun.Equals("0"))
                                    {
                                        str_calc = string.Format("{0:F0}", cal1);
                                    }
                                    if (sosun.Equals("1"))
                                    {
                                        str_calc = string.Format("{0:F1}", cal1);
                                    }
                                    if (sosun.Equals("2"))
                                    {
                                        str_calc = string.Format("{0:F2}", cal1);
                                    }
                                    if (sosun.Equals("3"))
                                    {
                                        str_calc = string.Format("{0:F3}", cal1);
                                    }
                                    if (sosun.Equals("4"))
                                    {
                                        str_calc = string.Format("{0:F4}", cal1);
                                    }
                                    if (sosun.Equals("5"))
                                    {
                                        str_calc = string.Format("{0:F5}", cal1);
                                    }
                                    if (sosun.Equals("6"))
                                    {
                                        str_calc = string.Format("{0:F6}", cal1);
                                    }
                                    str_calc = str_calc + on_m2;
                                    Util.DrawText2(doc_, db, tr_, pt2.X, pt2.Y, str_calc, 3 * scale, 0, "", "", "AREA", "1.0", "RIGHT", true);
                                }
                            }
                            using (Autodesk.AutoCAD.DatabaseServices.Transaction tr_ = db.TransactionManager.StartTransaction())
                            {
                                //////////////p////////////////
                                if (sel_p.Equals("1") && area != 0)
                                {
                                    string str_calc2 = "";
                                    double cal2 = area / 1000000 / 3.305785;
                                    if (sosup.Equals("0"))
                                    {
                                        str_calc2 = string.Format("{0:F0}", cal2);
                                    }
                                    if (sosup.Equals("1"))
                                    {
                                        str_calc2 = string.Format("{0:F1}", cal2);
                                    }
                                    if (sosup.Equals("2"))
                                    {
                                        str_calc2 = string.Format("{0:F2}", cal2);
                                    }
                                    if (sosup.Equals("3"))
                                    {
                                        str_calc2 = string.Format("{0:F3}", cal2);
                                    }
                                    if (sosup.Equals("4"))
                                    {
                                        str_calc2 = string.Format("{0:F4}", cal2);
                                    }
                                    if (sosup.Equals("5"))
                                    {
                                        str_calc2 = string.Format("{0:F5}", cal2);
                                    }
                                    if (sosup.Equals("6"))
                                    {
                                        str_calc2 = string.Format("{0:F6}", cal2);
                                    }
                                    str_calc2 = str_calc2 + on_p;
                                    Util.DrawText2(doc_, db, tr_, pt2.X, pt2.Y - (5 * scale), str_calc2, 3 * scale, 0, "", "", "AREA", "1.0", "RIGHT", true);
                                }
                            }
                        }
                        catch (System.Exception ex)
                        {
                            Util.InfoMsg("proc_bu:", ex.Message.ToString());
                        }
                    }
                }
            }
        }
        // 2020.8.6 평 변환
        public void proc_vud()
        {
            // Divides the number in each selected single-line text by 3.305785 and writes the
            // result back into that same text, using its own ini key for decimal places.
            common com = new common();
            Autodesk.AutoCAD.ApplicationServices.Document doc = Application.DocumentManager.MdiActiveDocument;
            Autodesk.AutoCAD.DatabaseServices.Database db = doc.Database;
            Autodesk.AutoCAD.EditorInput.Editor ed = doc.Editor;
            //
            string s1 = Util.read_ini("SHORT", "vudsosu", "2", 132, dbconn.ExePath + "optutil.ini").ToString();
            // The places default comes from SHORT/vudsosu (default "2"), kept apart from the sosu
            // key used by the calculation commands, and is saved back after the prompt.
            int sosu = Get_Int(doc, "평 소숫점 이하 자리수", Convert.ToInt32(s1));
            Util.add_ini("SHORT", "vudsosu", sosu.ToString(), dbconn.ExePath + "optutil.ini");
            //
            FilterGetSelectionSet_TextOri(doc, db, ed, "CornerX", "시작점", "종료점", sosu);
        }
        /// <summary>
        /// Selects text and rewrites each TEXT entity in place. MTEXT and other types are left
        /// unchanged, and the three string parameters are not read here.
        /// </summary>
        public void FilterGetSelectionSet_TextOri(Autodesk.AutoCAD.ApplicationServices.Document doc, Database db, Editor ed, string div1, string disText1, string disText2, int sosu)
        {
            try
            {
                PromptSelectionOptions pso = new PromptSelectionOptions
                {
                    MessageForAdding = "\nSelect Text: ",
                    PrepareOptionalDetails = true,
                    MessageForRemoval = "\nRemove Objects: "
                };
                PromptSelectionResult psr = ed.GetSelection(pso);
                if (psr.Status != (PromptStatus.OK))
                {
                    return;
                }
                SelectionSet ss = psr.Value;
                if (psr.Status == PromptStatus.OK)
                {
                    using (Autodesk.AutoCAD.DatabaseServices.Transaction tr = db.TransactionManager.StartTransaction())
                    {
                        foreach (ObjectId id in psr.Value.GetObjectIds())
                        {
                            // The class is checked by DXF name before opening, so the DBText cast
                            // cannot fail.
                            if (id.ObjectClass.DxfName == "TEXT")
                            {
                                Autodesk.AutoCAD.DatabaseServices.DBText txt1 = (Autodesk.AutoCAD.DatabaseServices.DBText)tr.GetObject(id, OpenMode.ForWrite);
                                string str_new = Regex.Replace(txt1.TextString, "[^,.0-9]", "");
                                // Strings with no digits, or whose value is 0, are left as they
                                // are.
                                if (str_new.Length > 0 && Util.ConvDou(str_new) != 0)
                                {
                                    // Example: "33.05785" gives 10, which at two places replaces
                                    // the text with "10.00". Everything outside digits, commas and
                                    // periods in the original string is dropped.
                                    double per = Util.ConvDou(str_new) / 3.305785;
                                    string str_calc = string.Format("{0:F" + sosu.ToString() + "}", per);
                                    txt1.TextString = str_calc;
                                }
                            }
                        }
                        tr.Commit();
                        return;
                    }
                }
                // Reached only if the status check above fails, which the earlier return already
                // rules out.
                ed.WriteMessage("\nDid not find entities");
            }
            catch (System.Exception)
            {
                ed.WriteMessage("\nDid not find entities");
            }
        }
    }
}
