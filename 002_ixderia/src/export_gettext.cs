/*
 * Collects the strings of TEXT entities, and in two methods MTEXT entities too, that lie in a
 * region of the active drawing, and joins them into one string in a reading order. Each public
 * method clears the three shared lists and selects entities through the editor. It fills rlist2
 * with trimmed strings and ptsTextPos with each entity's bounding-box minimum point rounded to
 * whole units, at matching indexes, and then calls get_sort. get_sort picks an ordering from
 * method and textcount, walks the distinct positions in that order, and maps each one back to its
 * string through get_arrayindex. The two Portate methods rotate a matching frame and the texts
 * inside a transaction they abort, so positions are measured after rotation while the drawing
 * keeps its geometry.
 */
using System;
using System.Linq;
using System.Data;
using System.Collections.Generic;

namespace ixderia
{
    /// <summary>
    /// Holds its lists as instance state; every public method clears them first, so strings from an
    /// earlier call never reach the next result.
    /// </summary>
    public class export_gettext
    {
        /// <summary>
        /// get_Layer_text and the two Portate methods use these three fields;
        /// GetText_Area_pos_read2 takes the editor and database from the active document instead.
        /// </summary>
        Autodesk.AutoCAD.DatabaseServices.Database db = null;
        Autodesk.AutoCAD.EditorInput.Editor ed = null;
        Autodesk.AutoCAD.ApplicationServices.Document doc = null;
        public string orient = "L";
        /// <summary>
        /// get_sort only acts on "L" or "P"; with any other value no ordering runs and the string
        /// handed to Util.replace_sr stays empty.
        /// </summary>
        public string method = "L_R";
        /// <summary>
        /// In get_sort, 1 selects the left-to-right order and 2 or more selects the top-to-bottom,
        /// left-to-right order; 0 or below selects neither.
        /// </summary>
        public int textcount = 2;
        /// <summary>
        /// Output strings in sorted order; the sort methods append to it and only the public
        /// methods clear it.
        /// </summary>
        List<string> rlist = new List<string>();
        /// <summary>
        /// Trimmed strings in selection order; index i belongs to the position at index i of
        /// ptsTextPos.
        /// </summary>
        List<string> rlist2 = new List<string>();
        /// <summary>
        /// Rounded bounding-box minimum points, parallel to rlist2; get_arrayindex searches it by
        /// exact coordinate match.
        /// </summary>
        List<Autodesk.AutoCAD.Geometry.Point3d> ptsTextPos = new List<Autodesk.AutoCAD.Geometry.Point3d>();
        /// <summary>
        /// Stores the arguments as given without checking them; method_ and textcount_ replace the
        /// defaults that get_sort reads.
        /// </summary>
        public export_gettext( Autodesk.AutoCAD.ApplicationServices.Document doc_,Autodesk.AutoCAD.DatabaseServices.Database db_, Autodesk.AutoCAD.EditorInput.Editor ed_, string method_, int textcount_ )
        {
            this.doc = doc_;
            this.db = db_;
            this.ed = ed_;
            this.method = method_;// L_R,TB_LR,RL_TB
            this.textcount = textcount_;// 2,1
        }        
        /// <summary>
        /// Maps a sub-rectangle, given as offsets (X21,Y21) to (X31,Y31) from the corner of a
        /// reference frame minpfmain..maxfpmain, onto the picked area minpmain..maxpmain. It widens
        /// that rectangle by addvalue on every side and reads the TEXT and MTEXT entities that
        /// cross it.
        /// </summary>
        public string GetText_Area_pos_read2 
        ( 
            Autodesk.AutoCAD.Geometry.Point3d minpfmain, 
            Autodesk.AutoCAD.Geometry.Point3d maxfpmain , 
            Autodesk.AutoCAD.Geometry.Point3d minpmain, 
            Autodesk.AutoCAD.Geometry.Point3d maxpmain ,
            double X21, double Y21, double X31, double Y31  , int addvalue//50711.726707884736,64458.37412339905, 50751.726707884736,64495.984770894086  
        )// 분류작업을 함께, layer 없으면 쩌기 pos는 분류작업을 도움준다. 
        { //  2023.01.07 minpmain dongmun 개체와 프레리 미터풀 badge 와 border 경계값이다.      
            //url https://forums.autodesk.com/t5/net/modelspace-text-query-using-selectcrossingpolygon/td-p/7399607 
            rlist.Clear();
            rlist2.Clear();
            ptsTextPos.Clear();
            

            // Sizes of the reference frame and of the picked area; their ratio scales the offsets
            // when the two differ.
            double maxinnerX = maxfpmain.X - minpfmain.X;
            double maxinnerY = maxfpmain.Y - minpfmain.Y;
            double maxpckX = maxpmain.X - minpmain.X;
            double maxpckY = maxpmain.Y - minpmain.Y;
            // core면
            Autodesk.AutoCAD.Geometry.Point3d p1 = new Autodesk.AutoCAD.Geometry.Point3d(); Autodesk.AutoCAD.Geometry.Point3d p2 = new Autodesk.AutoCAD.Geometry.Point3d(); 
            // Only the widths decide whether to scale: equal widths with different heights take
            // the unscaled branch. Example: frame 400 by 300, picked area 800 by 600, gives
            // widescale 2 and heightscale 2, so offsets 10,20,50,60 become 20,40,100,120.
            if(maxinnerX != maxpckX ) 
            {
                double widescale = maxpckX / maxinnerX;
                double heightscale = maxpckY / maxinnerY;                
                X21 *=  widescale ; 
                X31 *= widescale  ; 
                Y21 *= heightscale ;
                Y31 *= heightscale ;
                // With minpmain (1000,1000) and the scaled offsets above, p1 is (1020,1040) and p2
                // is (1100,1120); p1 is the lower-left corner only when X31 > X21 and Y31 > Y21.
                p1 = new Autodesk.AutoCAD.Geometry.Point3d(minpmain.X + X21, minpmain.Y + Y21, 0);
                p2 = new Autodesk.AutoCAD.Geometry.Point3d(minpmain.X + X31, minpmain.Y + Y31, 0);
            }
            else 
            {
                p1 = new Autodesk.AutoCAD.Geometry.Point3d(minpmain.X + X21, minpmain.Y + Y21, 0);
                p2 = new Autodesk.AutoCAD.Geometry.Point3d(minpmain.X + X31, minpmain.Y + Y31, 0);
            }


            // Reads the editor and database from the active document rather than from the stored
            // fields.
            Autodesk.AutoCAD.ApplicationServices.Document adoc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Autodesk.AutoCAD.DatabaseServices.Database adb = adoc.Database;
            Autodesk.AutoCAD.EditorInput.Editor aed = adoc.Editor;
            Autodesk.AutoCAD.DatabaseServices.TypedValue[] acTypValAr = new Autodesk.AutoCAD.DatabaseServices.TypedValue[1];
            // DXF code 0 (entity type) limits the selection to MTEXT and TEXT, so the loop below
            // only meets those two kinds.
            acTypValAr.SetValue(new Autodesk.AutoCAD.DatabaseServices.TypedValue((int)Autodesk.AutoCAD.DatabaseServices.DxfCode.Start, "MTEXT,TEXT"), 0);
            // Corners run lower-left, upper-left, upper-right, lower-right. With p1 (1020,1040),
            // p2 (1100,1120) and addvalue 5 they are (1015,1035), (1015,1125), (1105,1125),
            // (1105,1035).
            Autodesk.AutoCAD.Geometry.Point3d minp = new Autodesk.AutoCAD.Geometry.Point3d(p1.X - addvalue, p1.Y - addvalue, 0);
            Autodesk.AutoCAD.Geometry.Point3d pt2 = new Autodesk.AutoCAD.Geometry.Point3d(p1.X- addvalue, p2.Y+ addvalue , 0);
            Autodesk.AutoCAD.Geometry.Point3d maxp = new Autodesk.AutoCAD.Geometry.Point3d(p2.X + addvalue, p2.Y + addvalue, 0);
            Autodesk.AutoCAD.Geometry.Point3d pt4 = new Autodesk.AutoCAD.Geometry.Point3d(p2.X+ addvalue, p1.Y - addvalue, 0);                
            Autodesk.AutoCAD.Geometry.Point3dCollection boundry = new Autodesk.AutoCAD.Geometry.Point3dCollection();
            // sel.add polygon pt1 pt2 pt3 p4이다. dcl도 bounds를 고려해서 p1,2,3,4 + olgp+10컴을 다지정해줘야한다.
            boundry.Add(minp); boundry.Add(pt2); boundry.Add(maxp); boundry.Add(pt4);
            // Any exception, for example from Bounds.Value on an entity without bounds, ends the
            // loop silently; whatever was collected before it is still sorted and returned.
            try
            {
                Autodesk.AutoCAD.EditorInput.SelectionFilter filter = new Autodesk.AutoCAD.EditorInput.SelectionFilter(acTypValAr);
                Autodesk.AutoCAD.EditorInput.PromptSelectionResult res = null;
                // A crossing selection takes entities that lie inside the polygon or cross its
                // edges.
                res = aed.SelectCrossingPolygon(boundry, filter);
                
                    
                int hdcount = 0;
                // Any status other than OK (nothing found or cancelled) leaves the lists empty, so
                // get_sort works on no data.
                if (res.Status == Autodesk.AutoCAD.EditorInput.PromptStatus.OK)
                {
                    int length = res.Value.GetObjectIds().Count();
                    // The document stays locked for the transaction because MTEXT is opened for
                    // write below.
                    using (adoc.LockDocument())
                    using (Autodesk.AutoCAD.DatabaseServices.Transaction tr = adb.TransactionManager.StartTransaction())
                    {
                        foreach (Autodesk.AutoCAD.DatabaseServices.ObjectId objid in res.Value.GetObjectIds())
                        {
                            // Anything that is not TEXT is treated as MTEXT, which the filter
                            // makes the only other possibility.
                            if (objid.ObjectClass.DxfName == "TEXT")
                            {
                                Autodesk.AutoCAD.DatabaseServices.DBText dText = (Autodesk.AutoCAD.DatabaseServices.DBText)tr.GetObject(objid, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForRead);
                                // Only the lower-left bounding corner is kept, rounded to whole
                                // units. Convert.ToInt32 rounds to the nearest integer and sends
                                // halves to even (12.5 to 12, 13.5 to 14), so texts whose corners
                                // fall within the same unit share one position.
                                Autodesk.AutoCAD.Geometry.Point3d pt = dText.Bounds.Value.MinPoint;
                                Autodesk.AutoCAD.Geometry.Point3d ipt = new Autodesk.AutoCAD.Geometry.Point3d(Convert.ToInt32(pt.X), Convert.ToInt32(pt.Y), 0);
                                rlist2.Add(dText.TextString.Trim());                                
                                ptsTextPos.Add(ipt);                                
                                hdcount++;                                
                            }
                            else
                            {
                                // MText.Text gives the contents without formatting codes, so the
                                // stored string is the plain text.
                                Autodesk.AutoCAD.DatabaseServices.MText mText = (Autodesk.AutoCAD.DatabaseServices.MText)tr.GetObject(objid, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForWrite);
                                Autodesk.AutoCAD.Geometry.Point3d pt = mText.Bounds.Value.MinPoint;
                                Autodesk.AutoCAD.Geometry.Point3d ipt = new Autodesk.AutoCAD.Geometry.Point3d(Convert.ToInt32(pt.X), Convert.ToInt32(pt.Y), 0);
                                rlist2.Add(mText.Text.Trim());
                                ptsTextPos.Add(ipt);                                
                                hdcount++;                             
                            }
                        }
                    }

                }
            }
            catch ( Exception)
            {
            }
            // Runs even after an exception or an empty selection and sorts whatever the lists
            // hold.
            return get_sort();
        }

        /// <summary>
        /// Picks the ordering from method and textcount and hands the joined string to
        /// Util.replace_sr. Example: method "P" with textcount 3 uses get_sort_TB_LR; method "L"
        /// with textcount 1 uses get_sort_LR; textcount 0 uses neither and passes "".
        /// </summary>
        string get_sort() 
        {
            string result = "";
            if (this.method.Equals("L") && this.textcount >= 2) { result = get_sort_TB_LR();  }
            if (this.method.Equals("L") && this.textcount == 1) { result = get_sort_LR(); }
            if (this.method.Equals("P") && this.textcount >= 2) { result = get_sort_TB_LR(); }
            if (this.method.Equals("P") && this.textcount == 1) { result = get_sort_LR(); }
            return Util.replace_sr(result);
        }
        
        /// <summary>
        /// Orders positions top to bottom (Y descending), then left to right (X ascending) within a
        /// row. Example: "C" at (5,20), "A" at (10,50) and "B" at (30,50) give "A B C ".
        /// </summary>
        string get_sort_TB_LR()
        {
            string result = "";
            if (rlist2.Count > 0)
            {
                // Duplicate rounded positions are skipped in the ordering, so each position is
                // emitted once; ptsTextPos itself keeps its order, which rlist2 shares.
                int count = 0;
                foreach (Autodesk.AutoCAD.Geometry.Point3d ptctt in ptsTextPos.Distinct().OrderByDescending(p => p.Y).ThenBy(p => p.X))
                {
                    // Finds a position's first index by exact match in ptsTextPos, and uses that
                    // index into rlist2.
                    int indexps = get_arrayindex(ptctt.X, ptctt.Y);
                    // rlist2 is indexed by where the position first appears in ptsTextPos, so a
                    // second string at an already-seen position is not emitted.
                    rlist.Add(rlist2[indexps]);
                    count++;
                }
                for (int i = 0; i < rlist.Count; i++)
                {
                    // Every string is followed by one space, including the last, so a non-empty
                    // result ends with a space.
                    result += rlist[i] + " ";
                }
            }
            return result;
        }

        /// <summary>
        /// Orders positions by X only and joins the strings with no separator. Example: "B" at
        /// (30,50) and "A" at (10,20) give "AB". OrderBy is stable, so distinct points with equal X
        /// keep their first-seen order.
        /// </summary>
        string get_sort_LR()
        {
            string result = "";
            if (rlist2.Count > 0)
            {
                int count = 0;
                foreach (Autodesk.AutoCAD.Geometry.Point3d ptctt in ptsTextPos.Distinct().OrderBy(p => p.X))
                {
                    int indexps = get_arrayindex(ptctt.X, ptctt.Y);
                    rlist.Add(rlist2[indexps]);
                    count++;
                }
                for (int i = 0; i < rlist.Count; i++)
                {
                    result += rlist[i];
                }
            }
            return result;
        }

        /// <summary>
        /// Orders positions right to left (X descending), then bottom to top (Y ascending) within a
        /// column, joined without separators. Example: "A" at (10,50), "B" at (30,20) and "C" at
        /// (30,60) give "BCA".
        /// </summary>
        string get_sort_RL_TB()
        {
            string result = "";
            if (rlist2.Count > 0)
            {
                int count = 0;
                foreach (Autodesk.AutoCAD.Geometry.Point3d ptctt in ptsTextPos.Distinct().OrderByDescending(p => p.X).ThenBy(p => p.Y))
                {
                    int indexps = get_arrayindex(ptctt.X, ptctt.Y);
                    rlist.Add(rlist2[indexps]);
                    count++;
                }
                for (int i = 0; i < rlist.Count; i++)
                {
                    result += rlist[i];
                }
            }
            return result;
        }

        /// <summary>
        /// Orders positions by Y only, top first, joined without separators; equal Y keeps
        /// first-seen order.
        /// </summary>
        string get_sort_TB()
        {
            string result = "";
            if (rlist2.Count > 0)
            {
                int count = 0;
                foreach (Autodesk.AutoCAD.Geometry.Point3d ptctt in ptsTextPos.Distinct().OrderByDescending(p => p.Y))
                {
                    int indexps = get_arrayindex(ptctt.X, ptctt.Y);
                    rlist.Add(rlist2[indexps]);
                    count++;
                }
                for (int i = 0; i < rlist.Count; i++)
                {
                    result += rlist[i];
                }
            }
            
            return result;
        }

        /// <summary>
        /// Linear scan for the first point whose X and Y both equal the arguments exactly; returns
        /// its index, or 0 when nothing matches. The sort methods pass points taken from ptsTextPos
        /// itself, so a match is found.
        /// </summary>
        int get_arrayindex(double px, double py)
        {
            int result = 0;
            int bufnum = 0;
            foreach (Autodesk.AutoCAD.Geometry.Point3d pt in this.ptsTextPos)
            {
                if (pt.X == px && pt.Y == py)
                { bufnum = result; break; }
                result++;
            }
            return bufnum;
        }

        /// <summary>
        /// Reads TEXT and MTEXT on layer layernm that cross the rectangle minp..maxp, using the
        /// stored editor, document and database, and returns them through get_sort. There is no try
        /// block here, so exceptions reach the caller.
        /// </summary>
        public string get_Layer_text(Autodesk.AutoCAD.Geometry.Point3d minp , Autodesk.AutoCAD.Geometry.Point3d maxp, string layernm) 
        {
            rlist.Clear();
            rlist2.Clear();
            ptsTextPos.Clear();
            // With hrange at 0 the selection polygon is exactly the given rectangle.
            int hrange = 0;
            Autodesk.AutoCAD.DatabaseServices.TypedValue[] acTypValAr = new Autodesk.AutoCAD.DatabaseServices.TypedValue[2];
            // The filter needs both conditions: entity type MTEXT or TEXT, and layer name equal to
            // layernm.
            acTypValAr.SetValue(new Autodesk.AutoCAD.DatabaseServices.TypedValue((int)Autodesk.AutoCAD.DatabaseServices.DxfCode.Start, "MTEXT,TEXT"), 0); acTypValAr.SetValue(new Autodesk.AutoCAD.DatabaseServices.TypedValue((int)Autodesk.AutoCAD.DatabaseServices.DxfCode.LayerName, layernm), 1);


            Autodesk.AutoCAD.Geometry.Point3d minps = new Autodesk.AutoCAD.Geometry.Point3d(minp.X-hrange, minp.Y - hrange, 0);
            Autodesk.AutoCAD.Geometry.Point3d pt2s = new Autodesk.AutoCAD.Geometry.Point3d(minp.X - hrange, maxp.Y + hrange, 0);
            Autodesk.AutoCAD.Geometry.Point3d minfs = new Autodesk.AutoCAD.Geometry.Point3d(maxp.X + hrange, maxp.Y + hrange, 0);
            Autodesk.AutoCAD.Geometry.Point3d pt4 = new Autodesk.AutoCAD.Geometry.Point3d(maxp.X + hrange, minp.Y - hrange, 0);

            Autodesk.AutoCAD.Geometry.Point3dCollection boundry = new Autodesk.AutoCAD.Geometry.Point3dCollection();
            // sel.add polygon pt1 pt2 pt3 p4이다. dcl도 bounds를 고려해서 p1,2,3,4 + olgp+10컴을 다지정해줘야한다.
            boundry.Add(minps); boundry.Add(pt2s); boundry.Add(minfs); boundry.Add(pt4);

            Autodesk.AutoCAD.EditorInput.SelectionFilter filter = new Autodesk.AutoCAD.EditorInput.SelectionFilter(acTypValAr);
            Autodesk.AutoCAD.EditorInput.PromptSelectionResult res = null;
            res = this.ed.SelectCrossingPolygon(boundry, filter);
            // res.Value is null when nothing is selected, hence the guard before counting.
            int length = res.Value != null ? res.Value.GetObjectIds().Count() : 0;
            int hdcount = 0;
            List<string> textidarr = new List<string>(); textidarr.Clear();
            // On any other status an info message is shown, the lists stay empty and get_sort
            // still runs.
            if (res.Status == Autodesk.AutoCAD.EditorInput.PromptStatus.OK )
            {
                using (this.doc.LockDocument())
                using (Autodesk.AutoCAD.DatabaseServices.Transaction tr = this.db.TransactionManager.StartTransaction())
                {
                    foreach (Autodesk.AutoCAD.DatabaseServices.ObjectId objid in res.Value.GetObjectIds())
                    {
                        // Collects the same way as GetText_Area_pos_read2: trimmed string plus
                        // rounded lower-left corner.
                        if (objid.ObjectClass.DxfName == "TEXT")
                        {
                            Autodesk.AutoCAD.DatabaseServices.DBText dText = (Autodesk.AutoCAD.DatabaseServices.DBText)tr.GetObject(objid, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForRead);
                            
                            Autodesk.AutoCAD.Geometry.Point3d pt = dText.Bounds.Value.MinPoint;
                            Autodesk.AutoCAD.Geometry.Point3d ipt = new Autodesk.AutoCAD.Geometry.Point3d(Convert.ToInt32( pt.X), Convert.ToInt32(pt.Y), 0);
                            rlist2.Add(dText.TextString.Trim());
                            ptsTextPos.Add(ipt);
                            
                            hdcount++;
                            
                        }
                        else
                        {
                            Autodesk.AutoCAD.DatabaseServices.MText mText = (Autodesk.AutoCAD.DatabaseServices.MText)tr.GetObject(objid, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForWrite);
                            Autodesk.AutoCAD.Geometry.Point3d pt = mText.Bounds.Value.MinPoint;
                            Autodesk.AutoCAD.Geometry.Point3d ipt = new Autodesk.AutoCAD.Geometry.Point3d(Convert.ToInt32(pt.X), Convert.ToInt32(pt.Y), 0);
                            rlist2.Add(mText.Text.Trim());
                            ptsTextPos.Add(ipt);
                            
                            hdcount++;
           
                        }
                    }
                }

            }
            else { UtilP.InfoMsg("error", "자료 없음 2!"); }
            
            return get_sort();
        }
        /* 폴리라인 도면프레임 (위치는 select polygon)과 프레임이동후 텍스트위치 모두필요 */
        public string GetText_Area_pos_read_Portate_INSERT
        (
            Autodesk.AutoCAD.Geometry.Point3d minfmain, Autodesk.AutoCAD.Geometry.Point3d maxfpmain, Autodesk.AutoCAD.Geometry.Point3d minpmain, Autodesk.AutoCAD.Geometry.Point3d maxpmain,
            double X21, double Y21, double X31, double Y31, int addvalue, string bname, string textlayer_, int ang
        )
        {
            // Finds the block reference named bname inside the picked area and rotates it by ang
            // degrees about p2. It then rotates every TEXT about the same point and keeps those
            // whose rotated lower-left corner falls inside the offset rectangle measured from the
            // rotated block's corner. The transaction is aborted, so the rotation only serves to
            // measure positions.
            rlist.Clear();
            rlist2.Clear();
            ptsTextPos.Clear();            
            // Util.DegreeToRadian converts ang for Matrix3d.Rotation, which takes radians.
            double degrangle = Util.DegreeToRadian(Convert.ToDouble(ang));

            double maxinnerX = maxfpmain.X - minfmain.X;
            double maxinnerY = maxfpmain.Y - minfmain.Y;
            double incinner = 0.0;
            double scaleland = 0.0;
            // Compares the longer side of the frame with the longer side of the picked area to
            // decide whether to scale.
            if (maxinnerX >= maxinnerY) incinner = maxinnerX; else incinner = maxinnerY;
            double maxpckX = maxpmain.X - minpmain.X;
            double maxpckY = maxpmain.Y - minpmain.Y;
            if (maxpckX >= maxpckY) scaleland = maxpckX; else scaleland = maxpckY;

            Autodesk.AutoCAD.Geometry.Point3d p1, p2;
            // When the longer sides differ, the picked width is divided by the frame height and
            // the picked height by the frame width. Example: frame 300 wide and 400 tall, picked
            // area 800 by 600: 400 is not 800, so widescale = 800/400 = 2 and heightscale =
            // 600/300 = 2.
            if ( incinner != scaleland )
            {
                double widescale = maxpckX / maxinnerY;
                double heightscale = maxpckY / maxinnerX;
                
                X21 *= widescale;
                X31 *= widescale;
                Y21 *= heightscale;
                Y31 *= heightscale;                
                p1 = new Autodesk.AutoCAD.Geometry.Point3d(minpmain.X + X21, minpmain.Y + Y21, 0);
                p2 = new Autodesk.AutoCAD.Geometry.Point3d(minpmain.X + X31, minpmain.Y + Y31, 0);
            }
            else
            {                
                p1 = new Autodesk.AutoCAD.Geometry.Point3d(minpmain.X + X21, minpmain.Y + Y21, 0);
                p2 = new Autodesk.AutoCAD.Geometry.Point3d(minpmain.X + X31, minpmain.Y + Y31, 0);
            }

            Autodesk.AutoCAD.Geometry.Point3d minp = new Autodesk.AutoCAD.Geometry.Point3d(), maxp = new Autodesk.AutoCAD.Geometry.Point3d(), pt2 = new Autodesk.AutoCAD.Geometry.Point3d(), pt4 = new Autodesk.AutoCAD.Geometry.Point3d();
            UtilP.Convert_MinMax(p1, p2, 1.0, ref minp, ref maxp);

            Autodesk.AutoCAD.DatabaseServices.TypedValue[] acTypValAr = new Autodesk.AutoCAD.DatabaseServices.TypedValue[1];
            acTypValAr.SetValue(new Autodesk.AutoCAD.DatabaseServices.TypedValue((int)Autodesk.AutoCAD.DatabaseServices.DxfCode.Start, "INSERT,TEXT,MTEXT"), 0);
            Autodesk.AutoCAD.EditorInput.SelectionFilter filter = new Autodesk.AutoCAD.EditorInput.SelectionFilter(acTypValAr);
            Autodesk.AutoCAD.EditorInput.PromptSelectionResult res = null;
            // Window selection over the whole picked area (not p1..p2) takes only entities lying
            // entirely inside it.
            res = this.ed.SelectWindow(minpmain, maxpmain, filter);
            try
            {
                if (res.Status == Autodesk.AutoCAD.EditorInput.PromptStatus.OK)
                {
                    int length = res.Value.GetObjectIds().Count();

                    using (this.doc.LockDocument())
                    using (Autodesk.AutoCAD.DatabaseServices.Transaction tr = this.db.TransactionManager.StartTransaction())
                    {
                        // First pass: finds the frame block. It must run before the text pass so
                        // that minpmain holds the rotated frame's corner when texts are tested.
                        foreach (Autodesk.AutoCAD.DatabaseServices.ObjectId objId in res.Value.GetObjectIds())
                        {                        
                            // Open the selected object for write
                            Autodesk.AutoCAD.DatabaseServices.Entity entity = tr.GetObject(objId, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForWrite) as Autodesk.AutoCAD.DatabaseServices.Entity;
                            bool blchk = false;
                            Autodesk.AutoCAD.DatabaseServices.BlockReference objBlock = entity as Autodesk.AutoCAD.DatabaseServices.BlockReference;
                            if (objBlock != null)
                            {
                                Autodesk.AutoCAD.DatabaseServices.BlockTableRecord blkTableRecord = (Autodesk.AutoCAD.DatabaseServices.BlockTableRecord)tr.GetObject(objBlock.BlockTableRecord, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForRead);                            
                                // A block counts only when it has bounds and its name equals
                                // bname.
                                if ((objBlock.Bounds != null) &&  objBlock.Name.Equals(bname))
                                {
                                    blchk = true;
                                }
                            }
                            if (blchk)
                            {
                                Autodesk.AutoCAD.Geometry.Matrix3d leftcenterMat = Autodesk.AutoCAD.Geometry.Matrix3d.Rotation(degrangle, Autodesk.AutoCAD.Geometry.Vector3d.ZAxis, Autodesk.AutoCAD.Geometry.Point3d.Origin);
                                // The rotation about the origin is replaced at once; the matrix
                                // used rotates about p2, the second corner of the mapped
                                // rectangle, computed from the unrotated picked area.
                                leftcenterMat = Autodesk.AutoCAD.Geometry.Matrix3d.Rotation(degrangle, Autodesk.AutoCAD.Geometry.Vector3d.ZAxis, p2);
                                entity.TransformBy(leftcenterMat);
                                Autodesk.AutoCAD.DatabaseServices.BlockReference objBlock2 = entity as Autodesk.AutoCAD.DatabaseServices.BlockReference;
                                if (objBlock2 != null)
                                {
                                    Autodesk.AutoCAD.DatabaseServices.BlockTableRecord blkTableRecord = (Autodesk.AutoCAD.DatabaseServices.BlockTableRecord)tr.GetObject(objBlock2.BlockTableRecord, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForRead);
                                    if (objBlock2.Bounds != null )
                                    {
                                        // minpmain and maxpmain take the rotated block's extents;
                                        // if several blocks match, the last one handled sets them.
                                        minpmain = objBlock2.Bounds.Value.MinPoint;
                                        maxpmain = objBlock2.Bounds.Value.MaxPoint;

                                    }
                                }
                            }
                        }
                        // Second pass over the same selection: texts get the same rotation about
                        // p2, so they keep their place relative to the frame.
                        foreach (Autodesk.AutoCAD.DatabaseServices.ObjectId objId in res.Value.GetObjectIds())
                        {
                            // Open the selected object for write
                            Autodesk.AutoCAD.DatabaseServices.Entity entity = tr.GetObject(objId, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForWrite) as Autodesk.AutoCAD.DatabaseServices.Entity;

                            // Only TEXT is collected; MTEXT entities pass the selection filter but
                            // are skipped here.
                            if (objId.ObjectClass.DxfName == "TEXT")
                            {
                                Autodesk.AutoCAD.DatabaseServices.DBText dText = (Autodesk.AutoCAD.DatabaseServices.DBText)tr.GetObject(objId, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForRead);
                                
                                Autodesk.AutoCAD.Geometry.Matrix3d leftcenterMat = Autodesk.AutoCAD.Geometry.Matrix3d.Rotation(degrangle, Autodesk.AutoCAD.Geometry.Vector3d.ZAxis, Autodesk.AutoCAD.Geometry.Point3d.Origin);
                                leftcenterMat = Autodesk.AutoCAD.Geometry.Matrix3d.Rotation(degrangle, Autodesk.AutoCAD.Geometry.Vector3d.ZAxis, p2);
                                entity.TransformBy(leftcenterMat);
                                // rotation 03.12 밑으로는 다이았고
                                Autodesk.AutoCAD.DatabaseServices.DBText dText2 = entity as Autodesk.AutoCAD.DatabaseServices.DBText;
                                if (dText2.Bounds.HasValue)
                                {
                                    Autodesk.AutoCAD.Geometry.Point3d minp2 = dText2.Bounds.Value.MinPoint;
                                    Autodesk.AutoCAD.Geometry.Point3d maxp2 = dText2.Bounds.Value.MaxPoint;
                                    // Tests only the lower-left corner, against minpmain plus the
                                    // possibly scaled offsets, with inclusive bounds. Example: new
                                    // minpmain (2000,1000) and offsets 20,40,100,120 accept
                                    // corners with X 2020..2100 and Y 1040..1120.
                                    if ((minp2.X >= (minpmain.X + X21) && minp2.X <= ( minpmain.X + X31)) && ( minp2.Y >= (minpmain.Y + Y21) && minp2.Y <= (minpmain.Y + Y31) ))
                                    {

                                        Autodesk.AutoCAD.Geometry.Point3d pt = dText2.Bounds.Value.MinPoint;
                                        Autodesk.AutoCAD.Geometry.Point3d ipt = new Autodesk.AutoCAD.Geometry.Point3d(Convert.ToInt32(pt.X), Convert.ToInt32(pt.Y), 0);
                                        rlist2.Add(dText2.TextString.Trim());
                                        this.ptsTextPos.Add(ipt);                                
                                    }
                                }
                            }
                        }
                        // Aborting rolls back every rotation from both passes, so the drawing
                        // keeps its geometry; the collected strings and positions are plain values
                        // and stay.
                        tr.Abort();
                    }
                    int hdcount = this.ptsTextPos.Count();
                }
            }
            catch (Exception)
            {
            }
            // Sorts whatever was collected, also after an exception or an empty selection.
            return get_sort();
        }
        /// <summary>
        /// Works like GetText_Area_pos_read_Portate_INSERT, but the frame is a lightweight polyline
        /// found by color index, line weight and layer instead of a block reference by name.
        /// </summary>
        public string GetText_Area_pos_read_Portate_POLY
        (
            Autodesk.AutoCAD.Geometry.Point3d minfmain, Autodesk.AutoCAD.Geometry.Point3d maxfpmain, Autodesk.AutoCAD.Geometry.Point3d minpmain, Autodesk.AutoCAD.Geometry.Point3d maxpmain,
            double X21, double Y21, double X31, double Y31, int addvalue, Autodesk.AutoCAD.DatabaseServices.LineWeight lineWeight
            , string textlayer_, int ang, string polylayer, int colorindex
        )
        {
            rlist.Clear();
            rlist2.Clear();
            ptsTextPos.Clear();            
            double degrangle = Util.DegreeToRadian(Convert.ToDouble(ang));

            double maxinnerX = maxfpmain.X - minfmain.X;
            double maxinnerY = maxfpmain.Y - minfmain.Y;
            double incinner = 0.0;
            double scaleland = 0.0;
            if (maxinnerX >= maxinnerY) incinner = maxinnerX; else incinner = maxinnerY;
            double maxpckX = maxpmain.X - minpmain.X;
            double maxpckY = maxpmain.Y - minpmain.Y;
            if (maxpckX >= maxpckY) scaleland = maxpckX; else scaleland = maxpckY;      
            
            Autodesk.AutoCAD.Geometry.Point3d p1, p2;
            if (incinner != scaleland)
            {
                double widescale = maxpckX / maxinnerY;
                double heightscale = maxpckY / maxinnerX;
                
                X21 *= widescale;
                X31 *= widescale;
                Y21 *= heightscale;
                Y31 *= heightscale;
                p1 = new Autodesk.AutoCAD.Geometry.Point3d(minpmain.X + X21, minpmain.Y + Y21, 0);
                p2 = new Autodesk.AutoCAD.Geometry.Point3d(minpmain.X + X31, minpmain.Y + Y31, 0);
            }
            else
            {                
                p1 = new Autodesk.AutoCAD.Geometry.Point3d(minpmain.X + X21, minpmain.Y + Y21, 0);
                p2 = new Autodesk.AutoCAD.Geometry.Point3d(minpmain.X + X31, minpmain.Y + Y31, 0);
            }

            Autodesk.AutoCAD.Geometry.Point3d minp = new Autodesk.AutoCAD.Geometry.Point3d(), maxp = new Autodesk.AutoCAD.Geometry.Point3d(), pt2= new Autodesk.AutoCAD.Geometry.Point3d() , pt4 = new Autodesk.AutoCAD.Geometry.Point3d();
            UtilP.Convert_MinMax(p1, p2, 1.0, ref minp, ref maxp);
            
            Autodesk.AutoCAD.DatabaseServices.TypedValue[] acTypValAr = new Autodesk.AutoCAD.DatabaseServices.TypedValue[1];
            // LWPOLYLINE is the DXF type of Polyline, the class the frame test casts to.
            acTypValAr.SetValue(new Autodesk.AutoCAD.DatabaseServices.TypedValue((int)Autodesk.AutoCAD.DatabaseServices.DxfCode.Start, "LWPOLYLINE,TEXT,MTEXT"), 0);
            Autodesk.AutoCAD.EditorInput.SelectionFilter filter = new Autodesk.AutoCAD.EditorInput.SelectionFilter(acTypValAr);
            Autodesk.AutoCAD.EditorInput.PromptSelectionResult res = null;
            res = this.ed.SelectWindow(minpmain, maxpmain, filter);
            try
            {
                if (res.Status == Autodesk.AutoCAD.EditorInput.PromptStatus.OK)
                {
                    int length = res.Value.GetObjectIds().Count();

                    using (this.doc.LockDocument())
                    using (Autodesk.AutoCAD.DatabaseServices.Transaction tr = this.db.TransactionManager.StartTransaction())
                    {
                        // Reassigned for each selected entity, so it only reflects the current
                        // one.
                        Autodesk.AutoCAD.DatabaseServices.Polyline  layerinfo = null;
                        foreach (Autodesk.AutoCAD.DatabaseServices.ObjectId objId in res.Value.GetObjectIds())
                        {
                            bool blchk = false;
                            // Open the selected object for write
                            Autodesk.AutoCAD.DatabaseServices.Entity entity = tr.GetObject(objId, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForWrite) as Autodesk.AutoCAD.DatabaseServices.Entity;
                            layerinfo = entity as Autodesk.AutoCAD.DatabaseServices.Polyline;
                            if ( layerinfo != null ) 
                            {
                                
                                // All three properties must match exactly; a polyline that differs
                                // in any one is neither rotated nor used as the frame.
                                if ( layerinfo.ColorIndex == colorindex && layerinfo.LineWeight == lineWeight && layerinfo.Layer == polylayer)
                                {
                                    blchk = true;
                                }
                            }
                            if (blchk)
                            {
                                Autodesk.AutoCAD.Geometry.Matrix3d leftcenterMat = Autodesk.AutoCAD.Geometry.Matrix3d.Rotation(degrangle, Autodesk.AutoCAD.Geometry.Vector3d.ZAxis, Autodesk.AutoCAD.Geometry.Point3d.Origin);
                                leftcenterMat = Autodesk.AutoCAD.Geometry.Matrix3d.Rotation(degrangle, Autodesk.AutoCAD.Geometry.Vector3d.ZAxis, p2);
                                entity.TransformBy(leftcenterMat);
                                if ( (entity as Autodesk.AutoCAD.DatabaseServices.Polyline) != null )
                                {
                                    // The rotated polyline's extents become the new frame; with
                                    // several matching polylines the last one handled wins.
                                    minpmain = entity.Bounds.Value.MinPoint;
                                    maxpmain = entity.Bounds.Value.MaxPoint;                                    
                                }
                            }
                        }
                        // Runs after the frame pass so the containment test below uses the rotated
                        // frame's corner.
                        foreach (Autodesk.AutoCAD.DatabaseServices.ObjectId objId in res.Value.GetObjectIds()) 
                        {
                            Autodesk.AutoCAD.DatabaseServices.Entity entity = tr.GetObject(objId, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForWrite) as Autodesk.AutoCAD.DatabaseServices.Entity;
                            if ( objId.ObjectClass.DxfName == "TEXT" )
                            {                                
                                Autodesk.AutoCAD.DatabaseServices.DBText dText = (Autodesk.AutoCAD.DatabaseServices.DBText)tr.GetObject(objId, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForRead);                                
                                Autodesk.AutoCAD.Geometry.Matrix3d leftcenterMat = Autodesk.AutoCAD.Geometry.Matrix3d.Rotation(degrangle, Autodesk.AutoCAD.Geometry.Vector3d.ZAxis, Autodesk.AutoCAD.Geometry.Point3d.Origin);
                                leftcenterMat = Autodesk.AutoCAD.Geometry.Matrix3d.Rotation(degrangle, Autodesk.AutoCAD.Geometry.Vector3d.ZAxis, p2);
                                entity.TransformBy(leftcenterMat);                                
                                Autodesk.AutoCAD.DatabaseServices.DBText dText2 = entity as Autodesk.AutoCAD.DatabaseServices.DBText;
                                if (dText2.Bounds.HasValue)
                                {                                   
                                    Autodesk.AutoCAD.Geometry.Point3d minp2 = dText2.Bounds.Value.MinPoint;
                                    Autodesk.AutoCAD.Geometry.Point3d maxp2 = dText2.Bounds.Value.MaxPoint;
                                    // Same inclusive test on the rotated text's lower-left corner
                                    // as in the INSERT variant.
                                    if ((minp2.X >= (minpmain.X + X21) && minp2.X <= (minpmain.X + X31)) && (minp2.Y >= (minpmain.Y + Y21) && minp2.Y <= (minpmain.Y + Y31)))
                                    {
                                        Autodesk.AutoCAD.Geometry.Point3d pt = dText2.Bounds.Value.MinPoint;
                                        Autodesk.AutoCAD.Geometry.Point3d ipt = new Autodesk.AutoCAD.Geometry.Point3d(Convert.ToInt32(pt.X), Convert.ToInt32(pt.Y), 0);                                        
                                        rlist2.Add(dText2.TextString.Trim());
                                        this.ptsTextPos.Add(ipt);                                        
                                    }
                                }
                            }
                        }
                        // Rolls back the rotations of the polyline and the texts; only the
                        // collected values remain.
                        tr.Abort();
                    }
                    int hdcount = this.ptsTextPos.Count();                    
                }
            }
            catch (Exception)
            {
            }
            // Returns the sorted text even when the selection failed or an exception stopped
            // collection partway.
            return get_sort();
        }
    }
}
