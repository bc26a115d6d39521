/*
 * Collects strings from text entities the user picks in the drawing, fills a color combo box,
 * finds the side of a block's extents nearest a line, and writes and reads one string of xdata on
 * an entity. The three selection methods prompt through the Editor, then open each picked entity
 * read-only inside one locked-document transaction and gather its text in the order the selection
 * set lists it. Two of them also copy the text's height, color index, style and layer into dbconn,
 * so the last text read wins. AddXdataDo stores one ASCII string under a registered application
 * name, ReadXdataDo reads it back, and the two private flags choose which storage AddXdataDo uses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using System.Drawing;
using System.Windows.Forms;
using Autodesk.AutoCAD.Colors;



namespace ixderia
{
    class common
    {
        /// <summary>
        /// When true, AddXdataDo also attaches a hyperlink built from the value; it starts false
        /// and nothing in this class sets it.
        /// </summary>
        private bool IsHyper = false;
        /// <summary>
        /// When true, AddXdataDo writes the value as xdata in its own transaction; it starts true.
        /// </summary>
        private bool IsDataX = true;

        /// <summary>
        /// Lets the user drag a rectangle and returns the strings of every TEXT and MTEXT entity
        /// crossing it, with no margin around the picked corners. A cancelled pick returns an empty
        /// list silently, while an empty selection or an exception also shows the no-data message.
        /// </summary>
        public List<string> FilterSelectionSet_Text2(Document doc, Database db, Editor ed, string div1, string disText1, string disText2)
        {

            List<string> retList = new List<string>();

            // With zero the selection polygon is exactly the picked rectangle;
            // FilterSelectionSet_Text widens it by 100 instead.
            double dis = 0;


            PromptPointOptions ppo = new PromptPointOptions("\nSelect first corner of  area: ");
            ppo.AllowNone = false;
            PromptPointResult ppr = ed.GetPoint(ppo);
            if (ppr.Status != PromptStatus.OK)
                return retList;

            Point3d ptStart = ppr.Value;

            // GetCorner draws a rubber-band rectangle from the first point while the user picks
            // the opposite corner.
            PromptCornerOptions pco = new PromptCornerOptions("\nSelect second corner of  area: ", ptStart);

            ppr = ed.GetCorner(pco);
            if (ppr.Status != PromptStatus.OK)
                return retList;
            Point3d ptEnd = ppr.Value;

            TypedValue[] filterlist = new TypedValue[1];
            // DXF code 0 matches entity type names, and the comma list admits both single-line and
            // multi-line text, so the loop below only has to tell those two apart.
            filterlist.SetValue(new TypedValue((int)DxfCode.Start, "MTEXT,TEXT"), 0);


            // The corners go around the rectangle in order (start, same X at the end Y, end, end X
            // at the start Y), so the polygon never crosses itself whichever way the corners were
            // picked.
            Point3d rp1 = new Point3d(ptStart.X - dis, ptStart.Y - dis, 0);
            Point3d rp2 = new Point3d(ptStart.X - dis, ptEnd.Y + dis, 0);
            Point3d rp3 = new Point3d(ptEnd.X + dis, ptEnd.Y + dis, 0);
            Point3d rp4 = new Point3d(ptEnd.X + dis, ptStart.Y - dis, 0);

            Point3dCollection pCol = new Point3dCollection();
            pCol.Add(rp1);
            pCol.Add(rp2);
            pCol.Add(rp3);
            pCol.Add(rp4);

            try
            {
                SelectionFilter sf = new SelectionFilter(filterlist);
                PromptSelectionResult psr = null;

                // Crossing selection takes entities inside the polygon or touching its edge,
                // limited to the types in the filter.
                psr = ed.SelectCrossingPolygon(pCol, sf);
                retList.Clear();

                if (psr.Status == PromptStatus.OK)
                {
                    int nLen = psr.Value.GetObjectIds().Count();

                    // One document lock and one transaction cover every read; entities are opened
                    // read-only and the transaction is disposed without a commit.
                    using (doc.LockDocument())
                    using (Transaction t = db.TransactionManager.StartTransaction())
                    {
                        foreach (ObjectId id in psr.Value.GetObjectIds())
                        {

                            // Because the filter lets through only TEXT and MTEXT, anything that
                            // is not TEXT is cast straight to MText.
                            if (id.ObjectClass.DxfName == "TEXT")
                            {
                                DBText txt = (DBText)t.GetObject(id, OpenMode.ForRead);

                                ed.WriteMessage("\nText = {0} ({1})", txt.TextString, txt.Position);
                                retList.Add(txt.TextString);

                            }
                            else
                            {
                                MText mTxt = (MText)t.GetObject(id, OpenMode.ForRead);

                                retList.Add(mTxt.Text.ToString() );

                                ed.WriteMessage("\nText = {0} ({1})", mTxt.Text, mTxt.Location);

                            }

                        }
                    }
                }
                else
                {
                    ed.WriteMessage("\nDid not find entities");
                    Util.InfoMsg("error", "자료 없음!");
                }

            }
            catch (System.Exception)
            {
                // Strings added before an exception stay in the list, because retList is returned
                // after the catch.
                ed.WriteMessage("\nDid not find entities");
                Util.InfoMsg("error", "자료 없음!");
            }

            return retList;
        }


        /// <summary>
        /// 문자 선택
        /// </summary>
        public List<string> FilterSelectionSet_Text(Document doc, Database db, Editor ed, string div1, string disText1, string disText2)
        {
            // The area comes from two picks normalized to lower-left and upper-right corners. If
            // div1 is "Corner", the picks use a rubber-band rectangle and the caller's prompts.
            // Any other value uses two plain points and fixed prompts.
            Point3d ptStart = new Point3d(0, 0, 0);
            Point3d ptEnd = new Point3d(0, 0, 0);
            Point3d ptScreenStart = new Point3d(0, 0, 0);
            Point3d ptScreenEnd = new Point3d(0, 0, 0);

            List<string> retList = new List<string>();

            // Margin added on every side of the picked area, in drawing units. Example: picks
            // (10,20) then (0,0) normalize to (0,0) and (10,20), and the polygon becomes
            // (-100,-100), (-100,120), (110,120), (110,-100).
            double dis = 100;
            //(( 영역에서 Text 포함된 객체 선택)


            if (div1 == "Corner")
            {

                PromptPointOptions ppo = new PromptPointOptions("\n" + disText1);
                ppo.AllowNone = false;
                PromptPointResult ppr = ed.GetPoint(ppo);
                if (ppr.Status != PromptStatus.OK)
                    return retList;

                ptStart = ppr.Value;

                PromptCornerOptions pco = new PromptCornerOptions("\n" + disText2, ptStart);

                ppr = ed.GetCorner(pco);
                if (ppr.Status != PromptStatus.OK)
                    return retList;
                // The corners are put in lower-left, upper-right order, as in the other mode.
                ptEnd = new Point3d(Math.Max(ptStart.X, ppr.Value.X), Math.Max(ptStart.Y, ppr.Value.Y), 0);
                ptStart = new Point3d(Math.Min(ptStart.X, ppr.Value.X), Math.Min(ptStart.Y, ppr.Value.Y), 0);
            }
            else
            {
                PromptPointOptions ppo = new PromptPointOptions("\nFirst point: ");

                PromptPointResult ppr = ed.GetPoint(ppo);
                if (ppr.Status != PromptStatus.OK)
                    return retList;

                ptScreenStart = ppr.Value;

                ppo.Message = "\nSecond point: ";
                // With a base point, the second pick shows a rubber-band line from the first point
                // rather than a rectangle.
                ppo.BasePoint = ptScreenStart;
                ppo.UseBasePoint = true;
                ppr = ed.GetPoint(ppo);
                if (ppr.Status != PromptStatus.OK)
                    return retList;

                ptScreenEnd = ppr.Value;

                ptStart = ptScreenStart;
                ptEnd = ptScreenEnd;
                double LftX, RigX, BtmY, TopY;
                LftX = ptScreenStart.X;
                RigX = ptScreenEnd.X;
                BtmY = ptScreenStart.Y;
                TopY = ptScreenEnd.Y;

                // The swap is done per axis so that LftX <= RigX and BtmY <= TopY; e.g. (5,1) then
                // (2,8) gives left 2, right 5, bottom 1, top 8.
                if (ptStart.X > ptEnd.X)
                {
                    LftX = ptEnd.X;
                    RigX = ptStart.X;
                }
                if (ptStart.Y > ptEnd.Y)
                {
                    BtmY = ptEnd.Y;
                    TopY = ptStart.Y;
                }
                ptStart = new Point3d(LftX, BtmY, 0);
                ptEnd = new Point3d(RigX, TopY, 0);
            }




            TypedValue[] filterlist = new TypedValue[1];
            filterlist.SetValue(new TypedValue((int)DxfCode.Start, "MTEXT,TEXT"), 0);



            Point3d rp1 = new Point3d(ptStart.X - dis, ptStart.Y - dis, 0);
            Point3d rp2 = new Point3d(ptStart.X - dis, ptEnd.Y + dis, 0);
            Point3d rp3 = new Point3d(ptEnd.X + dis, ptEnd.Y + dis, 0);
            Point3d rp4 = new Point3d(ptEnd.X + dis, ptStart.Y - dis, 0);

            Point3dCollection pCol = new Point3dCollection();
            pCol.Add(rp1);
            pCol.Add(rp2);
            pCol.Add(rp3);
            pCol.Add(rp4);

            try
            {
                SelectionFilter sf = new SelectionFilter(filterlist);
                PromptSelectionResult psr = null;

                psr = ed.SelectCrossingPolygon(pCol, sf);
                retList.Clear();

                if (psr.Status == PromptStatus.OK)
                {
                    int nLen = psr.Value.GetObjectIds().Count();

                    using (doc.LockDocument())
                    using (Transaction t = db.TransactionManager.StartTransaction())
                    {

                        foreach (ObjectId id in psr.Value.GetObjectIds())
                        {

                            if (id.ObjectClass.DxfName == "TEXT")
                            {
                                DBText txt = (DBText)t.GetObject(id, OpenMode.ForRead);

                                ed.WriteMessage("\nText = {0} ({1})", txt.TextString, txt.Position);
                                retList.Add(txt.TextString);

                                // These are overwritten for each text, so after the loop they hold
                                // the height, color index, style and layer of the last entity in
                                // the selection set.
                                dbconn.TEXTHEIGHT = txt.Height.ToString();
                                dbconn.TEXTCOLOR = txt.ColorIndex.ToString();
                                dbconn.TEXTSTYLE = txt.TextStyleName;
                                dbconn.TEXTLAYER = txt.Layer;

                            }
                            else
                            {
                                MText mTxt = (MText)t.GetObject(id, OpenMode.ForRead);

                                retList.Add(mTxt.Text.ToString());
                                ed.WriteMessage("\nText = {0} ({1})", mTxt.Text, mTxt.Location);

                                dbconn.TEXTHEIGHT = mTxt.Height.ToString();
                                dbconn.TEXTCOLOR = mTxt.ColorIndex.ToString();
                                dbconn.TEXTSTYLE = mTxt.TextStyleName;
                                dbconn.TEXTLAYER = mTxt.Layer;


                            }

                        }
                    }
                }
                else
                {
                    ed.WriteMessage("\nDid not find entities");
                    Util.InfoMsg("error", "자료 없음!");
                }

            }
            catch (System.Exception)
            {
                ed.WriteMessage("\nDid not find entities");
                Util.InfoMsg("error", "자료 없음!");
            }

            return retList;
        }


        /// <summary>
        /// Uses the ordinary object selection prompt with no type filter, so the user may pick
        /// anything. Only entities whose DXF name is TEXT add strings and update dbconn; MTEXT and
        /// all other types are skipped. A selection result other than OK returns an empty list with
        /// no message.
        /// </summary>
        public List<string> FilterGetSelectionSet_Text(Document doc, Database db, Editor ed, string div1, string disText1, string disText2)
        {

            List<string> retList = new List<string>();
            //(( SelectionSet 가져오기)

            try
            {
                PromptSelectionOptions pso = new PromptSelectionOptions();
                pso.MessageForAdding = "\nSelect Text: ";
                pso.PrepareOptionalDetails = true;
                pso.MessageForRemoval = "\nRemove Objects: ";

                PromptSelectionResult psr = ed.GetSelection(pso);
                if (psr.Status != PromptStatus.OK)
                    return retList;
                SelectionSet ss = psr.Value;

                retList.Clear();

                if (psr.Status == PromptStatus.OK)
                {
                    int nLen = psr.Value.GetObjectIds().Count();

                    using (doc.LockDocument())
                    using (Transaction t = db.TransactionManager.StartTransaction())
                    {

                        foreach (ObjectId id in psr.Value.GetObjectIds())
                        {

                            if (id.ObjectClass.DxfName == "TEXT")
                            {
                                DBText txt = (DBText)t.GetObject(id, OpenMode.ForRead);

                                ed.WriteMessage("\nText = {0} ({1})", txt.TextString, txt.Position);
                                retList.Add(txt.TextString);

                                dbconn.TEXTHEIGHT = txt.Height.ToString();
                                dbconn.TEXTCOLOR = txt.ColorIndex.ToString();
                                dbconn.TEXTSTYLE = txt.TextStyleName;
                                dbconn.TEXTLAYER = txt.Layer;

                            }

                        }
                    }
                }
                else
                {
                    ed.WriteMessage("\nDid not find entities");
                }
            }
            catch (System.Exception)
            {
                ed.WriteMessage("\nDid not find entities");
            }

            return retList;
        }


        /// <summary>
        /// 콤보 컨트롤에 색상 리스트 구성
        /// </summary>
        public void OnCreateControl_Color(string param_, ref ComboBox cb)
        {
            // Only the "DDS" request rebuilds the list; any other value leaves the combo box
            // unchanged. The loop adds ACI indices 1 to 255, so ByBlock (0) and ByLayer (256) are
            // not offered.
            if (param_.Equals("DDS"))
            {
                cb.Items.Clear();
                for (short i = 1; i < 256; i++)
                {
                    cb.Items.Add(new AcColorComboBox.ColorItem(i, AcColorComboBox.ColorOf(i)));
                }
            }

        }


        /// <summary>
        /// Reopens the entity by its ObjectId in a new transaction on the active document's
        /// database and scans its xdata registered under apsname. Returns the last ASCII string
        /// (code 1000) found, or an empty string when there is no xdata for that name or reading
        /// fails. With isMsg true, each string found is also passed to Util.InfoMsg.
        /// </summary>
        public string ReadXdataDo(Entity ent_, string apsname, int keyvalue, bool isMsg = true)
        {
            string retValue = "";

            Transaction tr = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database.TransactionManager.StartTransaction();
            using (tr)
            {
                Editor ed = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor;

                ResultBuffer rb_obj = null;

                try
                {
                    // GetXDataForApplication returns null when the entity has no xdata for this
                    // application, and the null check below then leaves retValue empty.
                    rb_obj = ((Entity)tr.GetObject(ent_.ObjectId, OpenMode.ForRead)).GetXDataForApplication(apsname);


                    if (rb_obj != null)
                    {
                        foreach (TypedValue item in rb_obj.AsArray())
                        {
                            // The application name heads every xdata group.
                            if (item.TypeCode == (short)DxfCode.ExtendedDataRegAppName)
                            {
                                string appname = (string)item.Value;
                                ed.WriteMessage("\nXData of appliation name (1001) {0}:", appname);
                            }
                            else if (item.TypeCode.Equals((short)DxfCode.ExtendedDataAsciiString))
                            {
                                // Later strings overwrite earlier ones, so the single string
                                // AddXdataDo writes per application comes back as the result.
                                retValue = (string)item.Value;
                                if (isMsg)
                                    Util.InfoMsg("", retValue);

                            }
                        }
                    }
                }
                catch
                {
                    // The transaction only reads, so aborting it discards no changes; retValue
                    // keeps whatever was read before the error.
                    tr.Abort();
                }
            }

            return retValue;
        }


        /// <summary>
        /// Picks the side of the block reference's extents closest to line1. It takes the midpoints
        /// of the left, top, right and bottom edges, pairs each with a point 100 units further out,
        /// and intersects that pair with line1's endpoints through Util.GetIntersectionPoint3d.
        /// Outputs are the winning side index (0 left, 1 top, 2 right, 3 bottom), that side's
        /// midpoint, and its distance to the intersection.
        /// </summary>
        public void getShotPoint_ref_line(BlockReference ref1, Line line1, out int ri_, out Point3d rpt_, out double lenm_)
        {

            // These defaults stay when the reference has no bounds: index 0, the origin and length
            // 0.
            ri_ = 0;
            rpt_ = new Point3d(0, 0, 0);
            lenm_ = 0;

            //( reference line ) 
            List<PointF> listPointF = new List<PointF>();
            List<Point3d> listPoint3d1 = new List<Point3d>();
            List<Point3d> listPoint3d2 = new List<Point3d>();


            Point3d p3dTemp1 = new Point3d();
            Point3d p3dConv1 = new Point3d();

            //( bounds ) 
            Point3d bounds1 = line1.StartPoint;
            if (ref1.Bounds.HasValue)
            {

                Point3d Mpt = ref1.Bounds.Value.MinPoint;
                Point3d Mxt = ref1.Bounds.Value.MaxPoint;
                // Example: extents (0,0)-(10,20) give midpoints (0,10), (5,20), (10,10), (5,0) and
                // outer points (-100,10), (5,120), (110,10), (5,-100).
                Point3d pt1 = new Point3d(Mpt.X + 0, (Mpt.Y + Mxt.Y) / 2, 0);
                Point3d pt2 = new Point3d((Mpt.X + Mxt.X) / 2, Mxt.Y + 0, 0);
                Point3d pt3 = new Point3d(Mxt.X + 0, (Mpt.Y + Mxt.Y) / 2, 0);
                Point3d pt4 = new Point3d((Mpt.X + Mxt.X) / 2, Mpt.Y + 0, 0);

                Point3d pt5 = new Point3d(Mpt.X - 100, (Mpt.Y + Mxt.Y) / 2, 0);
                Point3d pt6 = new Point3d((Mpt.X + Mxt.X) / 2, Mxt.Y + 100, 0);
                Point3d pt7 = new Point3d(Mxt.X + 100, (Mpt.Y + Mxt.Y) / 2, 0);
                Point3d pt8 = new Point3d((Mpt.X + Mxt.X) / 2, Mpt.Y - 100, 0);

                listPoint3d1.Add(pt1);
                listPoint3d2.Add(pt5);
                listPoint3d1.Add(pt2);
                listPoint3d2.Add(pt6);
                listPoint3d1.Add(pt3);
                listPoint3d2.Add(pt7);
                listPoint3d1.Add(pt4);
                listPoint3d2.Add(pt8);

                listPointF.Add(Util.ConPointF(pt1));
                listPointF.Add(Util.ConPointF(pt2));
                listPointF.Add(Util.ConPointF(pt3));
                listPointF.Add(Util.ConPointF(pt4));

                double db1 = 0;
                double minl = 0;
                int ii = -1;

                Point3d t1;
                Point3d t2;

                p3dConv1 = new Point3d(0, 0, 0);
                p3dTemp1 = new Point3d(0, 0, 0);


                // 99999 is the starting minimum, so distances of 99999 or more never win. If no
                // side qualifies, the outputs are index -1, the origin and 99999.
                minl = 99999;
                db1 = 0;
                ii = -1;
                for (int k = 0; k < 4; k++)
                {

                    t1 = listPoint3d1[k];
                    t2 = listPoint3d2[k];

                    p3dTemp1 = Util.GetIntersectionPoint3d(t1, t2, line1.StartPoint, line1.EndPoint);


                    // An intersection equal to the midpoint is skipped, and the db1 > 0 test also
                    // rejects zero distances, so a line passing exactly through a midpoint is not
                    // chosen.
                    if (t1 != p3dTemp1)
                    {

                        db1 = Util.GetDistance(Util.ConPointF(t1), Util.ConPointF(p3dTemp1));
                        // Strict less-than keeps the earlier side on ties; equal distances from
                        // the left and right midpoints give index 0.
                        if (minl > db1 && db1 > 0)
                        {
                            p3dConv1 = t1;
                            minl = db1;
                            ii = k;
                        }
                    }
                }

                // shortpoint
                ri_ = ii;
                rpt_ = new Point3d(p3dConv1.X, p3dConv1.Y, 0);
                lenm_ = minl;
            }
        }



        /// <summary>
        /// Attaches regValue to the entity under the application name regTableName. With the
        /// default flags only the xdata path runs: the entity is reopened for write in a
        /// transaction on the working database, and the name is registered if absent. The entity's
        /// xdata for that name is then set to a 1001 name entry followed by one 1000 string. With
        /// IsTrans false, the transaction is disposed without a commit, which rolls back the xdata
        /// and any new registration.
        /// </summary>
        public void AddXdataDo(Entity ent_, string regTableName, int keyvalue, string regValue, bool IsTrans = true)
        {
            if (IsHyper)
            {
                // The hyperlink goes directly on the passed entity object, outside the transaction
                // below, with both name and description set to Util.en of the value.
                HyperLinkCollection col = ent_.Hyperlinks;
                HyperLink aHyper = new HyperLink();
                aHyper.Description = Util.en(regValue);
                aHyper.Name = Util.en(regValue);
                col.Add(aHyper);
            }


            if (IsDataX)
            {
                Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
                Database db = Autodesk.AutoCAD.DatabaseServices.HostApplicationServices.WorkingDatabase;

                Transaction tr = db.TransactionManager.StartTransaction();

                using (tr)
                {
                    Editor ed = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor;

                    Entity ent = (Entity)tr.GetObject(ent_.ObjectId, OpenMode.ForWrite);
                    RegAppTable regAppTable = (RegAppTable)tr.GetObject(db.RegAppTableId, OpenMode.ForRead);

                    // An application name must exist in the RegApp table before xdata using it can
                    // be set. The table is upgraded to write only when the name is missing.
                    if (!regAppTable.Has(regTableName))
                    {
                        regAppTable.UpgradeOpen();
                        RegAppTableRecord ratr = new RegAppTableRecord();
                        ratr.Name = regTableName;
                        regAppTable.Add(ratr);
                        tr.AddNewlyCreatedDBObject(ratr, true);
                    }

                    //(( Create the XData and set it on the object )) 
                    ResultBuffer rb = new ResultBuffer();
                    rb.Add(new TypedValue((int)DxfCode.ExtendedDataRegAppName, regTableName));
                    rb.Add(new TypedValue((int)DxfCode.ExtendedDataAsciiString, regValue));

                    // Setting XData replaces what the entity held for regTableName; xdata of other
                    // applications is kept.
                    ent.XData = rb;


                    if (IsTrans)
                        tr.Commit();
                    rb.Dispose();
                }
            }
        }

    }
}
