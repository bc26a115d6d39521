/*
 * Provides AutoCAD commands that act on an area picked as two corners. The blom command first
 * collects the extents of block references in that area into ptsMin and ptsMax, where the same
 * index in both lists describes one block. A second pass sorts these extents bottom row first,
 * hands the entities inside each one to Draw.JWBlock_do with a numbered .dwg path, and marks the
 * area with a box and its number. The bu command reads hyperlink names from lines on layer ASLAYER
 * and looks each name up in TBL_ENTITY. For each matching row it inserts the named block at the
 * line and erases ASLAYER and ASLAYER2 entities that cross it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Runtime;
using ixderia;
using System.Data;
using Application = Autodesk.AutoCAD.ApplicationServices.Application;

namespace ixderia
{
    class blockm
    {
        dbconn dbc = new dbconn("");
        [CommandMethod("blom")]
        public void block_make()
        {

            string nospacestring = "COUNTRY;FOLDER;FILE;CNT";
            string nospacestring2 = "엑셀파일;CSV파일";
            string tt = "";
            string formname = "Entity New  ";
            List<Point3d> ptsMin = new List<Point3d>();
            List<Point3d> ptsMax = new List<Point3d>();
            string filename = "";
            // The dialog writes its answer into tt as ';'-separated fields.
            DialogResult result_ = WUtil.Call_FormSelBlock(formname, nospacestring2, ref tt);
            string filenameforreadtext = "";
            if (result_ == System.Windows.Forms.DialogResult.OK)
            {
                char[] delimiterChars3 = { ';' };
                string[] wordArray3 = tt.Split(delimiterChars3);

                string InsMethod = "c:\\1\\";
                string folder = "c:\\1\\";
                string bname = "0";
                int addvalue = 1;
                // Fields 1 to 4 are the output folder, the base file name, the first file number
                // and the insert mode. Fewer than five fields raise IndexOutOfRangeException, and
                // a non-numeric field 3 raises FormatException.
                folder = wordArray3[1] + @"\";
                filename = wordArray3[2];
                int fcnt = Convert.ToInt32(wordArray3[3]);
                string InsertMode = wordArray3[4];
                // This pass must run first: it fills ptsMin and ptsMax, which the next call
                // consumes.
                FilterSelectionSet(ptsMin, ptsMax, "br.Name", InsMethod, folder, addvalue);

                // InsertMode arrives in the parameter named InsMethod, while the local InsMethod
                // was passed above as stylectb.
                FilterSelectionSet_do(ptsMin, ptsMax, "br.name", InsMethod, folder, filename, fcnt, InsertMode);
            }

        }
        /// <summary>
        /// Prompts for two corners and appends the extents of each block reference found to ptsMin
        /// and ptsMax. The lists are appended to and never cleared.
        /// </summary>
        public void FilterSelectionSet(List<Point3d> ptsMin,List<Point3d> ptsMax, string bname,string stylectb,string folder,int addvalue)
        {
            Document acDoc = Application.DocumentManager.MdiActiveDocument;
            Database acCurDb = acDoc.Database;
            Editor acEd = acDoc.Editor;
            PromptPointOptions ptrOpt = new PromptPointOptions(string.Format("\nSelect first corner of plot area: "));
            ptrOpt.AllowNone = false;
            PromptPointResult ptrRes = acEd.GetPoint(ptrOpt);
            if (ptrRes.Status != PromptStatus.OK)
                return;
            Point3d ptrPt01 = ptrRes.Value;
            PromptCornerOptions PlOpt = new PromptCornerOptions(string.Format("\nSelect second corner of plot area: "), ptrPt01);
            ptrRes = acEd.GetCorner(PlOpt);
            if (ptrRes.Status != PromptStatus.OK)
                return;
            Point3d ptrPt02 = ptrRes.Value;

            TypedValue[] acTypValAr = new TypedValue[1];
            // DXF start type INSERT restricts the selection to block references.
            acTypValAr.SetValue(new TypedValue((int)DxfCode.Start, "INSERT"), 0);
            
            // The four corners are the picked rectangle widened by addvalue. With corners (0,0)
            // and (100,50) and addvalue 1, the polygon is (-1,-1), (-1,51), (101,51), (101,-1),
            // which grows outward when the first corner is the lower-left one.
            Point3d minpt = new Point3d(ptrPt01.X - addvalue, ptrPt01.Y - addvalue, 0);
            Point3d maxpt = new Point3d(ptrPt01.X - addvalue, ptrPt02.Y + addvalue, 0);
            Point3d m3pt = new Point3d(ptrPt02.X + addvalue, ptrPt02.Y + addvalue, 0);
            Point3d m4pt = new Point3d(ptrPt02.X + addvalue, ptrPt01.Y - addvalue, 0);

            Point3dCollection acPts3d = new Point3dCollection();
            acPts3d.Add(minpt);
            acPts3d.Add(maxpt);
            acPts3d.Add(m3pt);
            acPts3d.Add(m4pt);
            SelectionFilter selFilter
          = new SelectionFilter(acTypValAr);

            PromptSelectionResult res;
            // An addvalue of 1000 or more ignores the picked corners and selects every block
            // reference in the drawing.
            if (addvalue >=1000)
            {
                res = acEd.SelectAll(selFilter);
            }
            else
            {
                // A crossing selection also takes blocks that are only partly inside the polygon.
                res = acEd.SelectCrossingPolygon(acPts3d, selFilter);
            }
            if (res.Status == PromptStatus.OK)
            {
                int nCount = res.Value.GetObjectIds().Count();
                
                using (acDoc.LockDocument())
                using (Transaction acTrans = acCurDb.TransactionManager.StartTransaction())
                {
                    // 포인트를 구함!.
                    foreach (ObjectId id in res.Value.GetObjectIds())
                    {

                        Entity ent = acTrans.GetObject(id, OpenMode.ForWrite) as Entity;


                        if (ent != null)
                        {
                            
                            BlockReference acblkref = ent as BlockReference;
                            // References without extents are skipped. Both lists are appended
                            // together, so index i in each still belongs to the same block.
                            if (acblkref != null && acblkref.Bounds.HasValue)
                            {
                                Extents3d bdbox = acblkref.Bounds.Value;
                                ptsMin.Add(bdbox.MinPoint);
                                ptsMax.Add(bdbox.MaxPoint);
                            }
                        }
                    }

                 }

            }
            else
            {
                // Shown when the selection is cancelled or finds nothing; the lists then stay as
                // they were.
                Util.InfoMsg("error", "자료 없음!");
            }


        }
        /// <summary>
        /// Handles each collected extent in sorted order. It selects what lies inside, passes that
        /// to JWBlock_do under folder + fname + "_" + number + ".dwg", and draws a numbered box.
        /// Numbers run upward from fcnt.
        /// </summary>
        public void FilterSelectionSet_do(List<Point3d> ptsMin, List<Point3d> ptsMax, string bname, string stylectb, string folder, string fname, int fcnt, string InsMethod)
        {
            Document acDoc = Application.DocumentManager.MdiActiveDocument;
            Database acCurDb = acDoc.Database;
            Editor acEd = acDoc.Editor;
            string filename="";
            int cnt = 0;

            if (ptsMin.Count > 0)
            {
                cnt = 0;
                // Sorting is by Y, then X. Mins (0,0), (200,0) and (0,-300) come out as (0,-300),
                // (0,0), (200,0), so with fcnt 5 they become files 5, 6 and 7.
                foreach (Point3d ptMin in ptsMin.OrderBy(p => p.Y).ThenBy(p => p.X))
                {
                    Console.WriteLine(ptMin.ToString());
                    // The sorted point is mapped back to its original index to fetch the matching
                    // max point from the unsorted ptsMax.
                    Point3d ptMax = get_maxarray(get_arrayindex(ptMin.X, ptMin.Y));
                    do_wblock("br.Name", ptMin, ptMax, fcnt + cnt);
                    Util.draw_box_do(ptMin.X, ptMin.Y, ptMax.X - ptMin.X, ptMax.Y - ptMin.Y, "TEX", 300, cnt);
                    // The number label is placed 1000 units to the right of the area's left edge,
                    // at its top edge.
                    Util.CreateMText(new Point3d(ptMin.X + 1000, ptMax.Y, 0), 200, (fcnt + cnt).ToString(), 5);
                    cnt = cnt + 1;
                }
                Util.InfoMsg("SUCCESS", cnt.ToString() + " 개 생성성공!");

            }
            void do_wblock(string brname,Point3d minp1,Point3d maxp1,int cntm)
            {
                PromptSelectionResult res;

                // A padding of 1 lets entities lying on the extent's edge still fall inside the
                // window polygon.
                res = execFilter_block(brname, minp1, maxp1,1);
                using (Transaction acTrans = acCurDb.TransactionManager.StartTransaction())
                {
                    if (res.Status == PromptStatus.OK)
                    {

                        Draw dw = new Draw();
                        // The local function writes the enclosing method's filename. Folder
                        // "D:\out\", fname "plan" and cntm 7 give "D:\out\plan_7.dwg".
                        filename = folder + fname + "_" + cntm.ToString() + ".dwg";
                        dw.JWBlock_do(res, filename, InsMethod, true);
                    }
                }
            }
    
            // Returns the position of the first entry in ptsMin with exactly these coordinates, or
            // 0 when none matches. When two blocks share a min point, both resolve to the first
            // block's index.
            int get_arrayindex(double px,double py)
            {
                int ai = 0;
                int rai = 0;
                foreach (Point3d po in ptsMin)
                {
                    if(po.X==px&&po.Y==py)
                    {
                        rai = ai;
                        break;
                        
                    }
                    ai++;
                }
                return rai;
            }
            // Returns the ptsMax entry at index, or the origin when the index lies past the end of
            // the list.
            Point3d get_maxarray(int index)
            {
                int bi = 0;
                Point3d retp1 = new Point3d(0, 0, 0);
                foreach (Point3d po in ptsMax)
                {
                    if (bi == index)
                    {
                        retp1 = new Point3d(po.X, po.Y, 0);
                        break;
                    }
                    bi++;

                }
                return retp1;

            }

        }
        /// <summary>
        /// Selects with a window polygon, so only entities lying wholly inside are taken, with no
        /// type filter. The rectangle runs from minp_ to maxp_, widened by addvalue.
        /// </summary>
        public static PromptSelectionResult execFilter_block(string bname_, Point3d minp_, Point3d maxp_, int addvalue)
        {
            Autodesk.AutoCAD.EditorInput.Editor ed = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.Editor;

   
            // Corners go top-left, top-right, bottom-right, bottom-left. With min (0,0), max
            // (10,20) and addvalue 1, they are (-1,21), (11,21), (11,-1), (-1,-1).
            Point3d minpt = new Point3d(minp_.X - addvalue, maxp_.Y + addvalue, 0);
            Point3d maxpt = new Point3d(maxp_.X + addvalue, maxp_.Y + addvalue, 0);
            Point3d m3pt = new Point3d(maxp_.X + addvalue, minp_.Y - addvalue, 0);
            Point3d m4pt = new Point3d(minp_.X - addvalue, minp_.Y - addvalue, 0);

            Point3dCollection acPts3d = new Point3dCollection();
            acPts3d.Add(minpt);
            acPts3d.Add(maxpt);
            acPts3d.Add(m3pt);
            acPts3d.Add(m4pt);
            return  ed.SelectWindowPolygon(acPts3d);
     
        }
        /// <summary>
        /// Reads the pick dialog's ';'-separated reply. A two-field reply opens a drawing from the
        /// folder in field 1; otherwise field 1 is a block name and field 2 the pick mode.
        /// </summary>
        public void block_pick()
        {
            string nospacestring2 = "";
            string tt = "";
            string formname = "Entity New  ";
            string bname = "";
            DialogResult result_ = WUtil.Call_FormPickBlock(formname, nospacestring2, ref tt);
            if (result_ == System.Windows.Forms.DialogResult.OK)
            {
                char[] delimiterChars3 = { ';' };
                string[] wordArray3 = tt.Split(delimiterChars3);

                string folder = "c:\\1\\";
                if (wordArray3.Length == 2)
                {
                    folder = wordArray3[1] + @"\";
                    Draw dwo = new Draw();
                    dwo.OpenDrawing(folder);
                    return;
                }
                bname = wordArray3[1];
                Draw dw = new Draw();
                string pickmode = wordArray3[2];
                // Modes are compared case-sensitively with "one", "two" and "mul", and any other
                // value does nothing.
                if (pickmode.Equals("one"))
                {
                    dw.draw_elec_inline_onepoint(bname, pickmode);
                }
                if (pickmode.Equals("two"))
                {
                    dw.draw_elec_inline_twopoint(bname, pickmode);
                }
                if (pickmode.Equals("mul"))
                {
                    // Only "mul" reads field 3, the point count, which must be an integer or
                    // Convert throws FormatException.
                    int pcnt = Convert.ToInt32(wordArray3[3]);
                    dw.draw_elec_inline_mulpoint(bname, pickmode, pcnt);
                }
            }
        }
        [CommandMethod("bu")]
        public void block_union()
        {
            List<Point3d> ptsMin = new List<Point3d>();
            List<Point3d> ptsMax = new List<Point3d>();
            string InsMethod = "c:\\1\\";
            string folder = "c:\\1\\";
            int addvalue = 1;
            FilterSelectionSetUnion(ptsMin, ptsMax, "br.Name", folder, InsMethod, addvalue);
        }
        /// <summary>
        /// Picks a rectangle and collects the hyperlinks on ASLAYER lines inside it. It queries
        /// TBL_ENTITY once per hyperlink name and calls do_clip once for each row returned.
        /// </summary>
        public static void FilterSelectionSetUnion(List<Point3d> ptsMin, List<Point3d> ptsMax, string bname, string stylectb, string folder, int addvalue)
        {
            List<string> Names = new List<string>();
            List<Point3d> Pts = new List<Point3d>();
            List<double> Angs = new List<double>();
            dbconn dbc = new dbconn("");
            Document acDoc = Application.DocumentManager.MdiActiveDocument;
            Database acCurDb = acDoc.Database;
            Editor acEd = acDoc.Editor;
            PromptPointOptions ptrOpt = new PromptPointOptions(string.Format("\nSelect first corner of  area: "));
            ptrOpt.AllowNone = false;
            PromptPointResult ptrRes = acEd.GetPoint(ptrOpt);
            if (ptrRes.Status != PromptStatus.OK)
                return;
            Point3d ptrPt01 = ptrRes.Value;
            PromptCornerOptions PlOpt = new PromptCornerOptions(string.Format("\nSelect second corner of  area: "), ptrPt01);
            ptrRes = acEd.GetCorner(PlOpt);
            if (ptrRes.Status != PromptStatus.OK)
                return;
            Point3d ptrPt02 = ptrRes.Value;

            TypedValue[] acTypValAr = new TypedValue[2];
            // Both filter entries must hold: the entity must be a LINE and lie on layer ASLAYER.
            acTypValAr.SetValue(new TypedValue((int)DxfCode.Start, "LINE"), 0);
            acTypValAr.SetValue(new TypedValue((int)DxfCode.LayerName, "ASLAYER"), 1);

            // ASLAYER도 선택  
            Point3d minpt = new Point3d(ptrPt01.X - addvalue, ptrPt01.Y - addvalue, 0);
            Point3d maxpt = new Point3d(ptrPt01.X - addvalue, ptrPt02.Y + addvalue, 0);
            Point3d m3pt = new Point3d(ptrPt02.X + addvalue, ptrPt02.Y + addvalue, 0);
            Point3d m4pt = new Point3d(ptrPt02.X + addvalue, ptrPt01.Y - addvalue, 0);

            Point3dCollection acPts3d = new Point3dCollection();
            acPts3d.Add(minpt);
            acPts3d.Add(maxpt);
            acPts3d.Add(m3pt);
            acPts3d.Add(m4pt);
            SelectionFilter selFilter
          = new SelectionFilter(acTypValAr);

            PromptSelectionResult res;
            res = acEd.SelectCrossingPolygon(acPts3d, selFilter);
            string linkName = "";
            if (res.Status == PromptStatus.OK)
            {
                int nCount = res.Value.GetObjectIds().Count();
                using (acDoc.LockDocument())
                using (Transaction acTrans = acCurDb.TransactionManager.StartTransaction())
                {
                    // 포인트를 구함!.
                    foreach (ObjectId id in res.Value.GetObjectIds())
                    {

                        Entity ent = acTrans.GetObject(id, OpenMode.ForWrite) as Entity;
                        if (ent != null)
                        {

                            Line line = ent as Line;
                            if (line != null)
                            {
                                // Each hyperlink adds one entry to Names, Pts and Angs at the same
                                // index. A line with two links adds two entries, and a line with
                                // none adds nothing.
                                for (int j = 0; j < line.Hyperlinks.Count; j++)
                                {

                                    linkName = line.Hyperlinks[j].Name;
                                    Names.Add(linkName);
                                    // This is the lower-left corner of the line's extents, which
                                    // need not be its start point.
                                    Pts.Add(line.Bounds.Value.MinPoint);
                                    Angs.Add(line.Angle);
                                }
                            }
                        }
                    }

                }

            }
            else
            {
                Util.InfoMsg("error", "자료 없음!");
            }

            // Runs after the selection transaction has closed, using only the three collected
            // lists.
            for (int cc = 0; cc < Names.Count(); cc++)
            {
                linkName = Names[cc];
                StringBuilder qrystr = new StringBuilder();
                qrystr.Append("SELECT * FROM TBL_ENTITY WHERE  PROJECT_CD = '");
                // Single quotes are doubled to keep the name inside the SQL literal, so O'Neil
                // becomes 'O''Neil'.
                qrystr.Append(linkName.Replace("'", "''"));
                qrystr.Append("'");
                string qry = qrystr.ToString();
                // The result set replaces ADS[0] for each name, so only the current name's rows
                // are read below.
                dbc.ADS[0] = dbc.select_Data(qry, 0);
                if (dbc.ADS[0].Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dr in dbc.ADS[0].Tables[0].Rows)
                    {
                        double tempgcp1x = Convert.ToDouble(dr["MINX"].ToString());
                        double tempgcp1y = Convert.ToDouble(dr["MINY"].ToString());
                        double temgcp2x = Convert.ToDouble(dr["MAXX"].ToString());
                        double temgcp2y = Convert.ToDouble(dr["MAXY"].ToString());
                        Point3d startpt = new Point3d(Pts[cc].X, Pts[cc].Y, Pts[cc].Z);
                        double angl11 = Angs[cc];
                        // Every matching row leads to a separate insertion at the same point and
                        // angle.
                        do_clip(startpt, tempgcp1x, tempgcp1y, temgcp2x, temgcp2y, angl11);

                    }
                }
            }
            // linkName is captured from the enclosing method and holds the current Names entry
            // while the loop runs. The block inserted is therefore the one named by the hyperlink.
            void do_clip(Point3d pt, double minx, double miny, double maxx, double maxy, double ang)
            {
                // Passes the line's point, the current hyperlink name and the line's angle to
                // Util.InsertBlock_do.
                BlockReference bref = Util.InsertBlock_do(pt, linkName, ang);
                TypedValue[] acTypValAr2 = new TypedValue[1];
                // A comma in a layer filter lists alternatives, so entities on either ASLAYER or
                // ASLAYER2 match.
                acTypValAr2.SetValue(new TypedValue((int)DxfCode.LayerName, "ASLAYER,ASLAYER2"), 0);
                SelectionFilter selFilter2 = new SelectionFilter(acTypValAr2);
                // 추출한 인설트에서 그안에 있는 계원을 선택함.
                PromptSelectionResult res2;
                // If the inserted reference has no extents, nothing is erased.
                if (bref.Bounds.HasValue)
                {
                    res2 = acEd.SelectCrossingWindow(bref.Bounds.Value.MinPoint, bref.Bounds.Value.MaxPoint, selFilter2);
                    if (res2.Status == PromptStatus.OK)
                    {
                        int nCount = res2.Value.GetObjectIds().Count();
                        using (Transaction acTrans = acCurDb.TransactionManager.StartTransaction())
                        {

                            foreach (ObjectId id in res2.Value.GetObjectIds())
                            {

                                // Entities are opened for read, then upgraded to write just before
                                // Erase.
                                Entity ent = acTrans.GetObject(id, OpenMode.ForRead) as Entity;
                                if (ent != null)
                                {
                                    ent.UpgradeOpen();
                                    ent.Erase();

                                }
                            }
                            // Without this commit, disposing the transaction would roll back the
                            // erasures.
                            acTrans.Commit();
                        }
                    }
                }
            }
        }

    }
}
