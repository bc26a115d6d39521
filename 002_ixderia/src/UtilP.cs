using System;
using System.Collections.Generic;
using System.IO;
using System.Management;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows;
using System.Windows.Forms;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using MessageBox = System.Windows.Forms.MessageBox;

namespace ixderia
{
    /// <summary>UtilP is Util under its former name; its callers reach the same members.</summary>
    class UtilP : Util { }

    partial class Util
    {
        public const Double _eps = 1.0e-9;
        private const double _inchToMm = 25.4;
        private const double _footToMm = _inchToMm * 12;
        private const double _footToMeter = _footToMm / 1000;
        const double _feet = 3.2808;
        const double _cubicFootToCubicMeter = _footToMeter * _footToMeter * _footToMeter;

        public static double Eps
        {
            get { return _eps; }
        }

        public static double MinLineLength
        {
            get { return _eps; }
        }

        public static double TolPointOnPlane
        {
            get { return _eps; }
        }

        public static bool IsZero(double a, double tolerance = _eps)
        {
            // Strict comparison: a value exactly equal to tolerance does not count as zero.
            return (tolerance > Math.Abs(a));
        }

        public static bool IsEqual(double a, double b, double tolerance = _eps)
        {
            return IsZero(b - a, tolerance);
        }

        public static int Compare(double a, double b, double tolerance = _eps)
        {
            if (IsEqual(a, b, tolerance)) return 0;
            // Values within tolerance compare equal, so this ordering is not transitive across
            // chains of near values.
            return ((a < b) ? -1 : 1);
        }


        //=============================================================================
        // 기능 : 메시지창 출력
        //=============================================================================
        internal static void InfoMsg(string v, string name)
        {
            Autodesk.AutoCAD.ApplicationServices.Application.ShowAlertDialog(v + " " + name);
        }


        //=============================================================================
        // 기능 : 라디안 각을 각으로
        //=============================================================================
        public static double ConRadToDeg(double radians)
        {
            double temp_Value = ((180.0 / Math.PI) * radians);

            // Maps negative results into [0,360), e.g. -π/2 gives 270; positive inputs above 2π
            // are not wrapped and can give 360 or more.
            if (temp_Value < 0) temp_Value = 360 + temp_Value;

            return temp_Value;
        }
        //=============================================================================
        // 기능 : 각을 라디안 각도로
        //=============================================================================
        public static double ConDegToRad(double degree_)
        {
            return (degree_ / 180.0) * Math.PI;
        }

        //=============================================================================
        // 기능 : 2차원상 좌표 + range
        //=============================================================================
        public static Autodesk.AutoCAD.Geometry.Point2d PolarPoints(Autodesk.AutoCAD.Geometry.Point2d pPt, double dAng, double dDist)
        {
            return new Autodesk.AutoCAD.Geometry.Point2d(pPt.X + dDist * Math.Cos(dAng), pPt.Y + dDist * Math.Sin(dAng));
        }
        //=============================================================================
        // 기능 : 3차원상 좌표 + range
        //=============================================================================
        public static Autodesk.AutoCAD.Geometry.Point3d PolarPoints(Autodesk.AutoCAD.Geometry.Point3d pPt, double dAng, double dDist)
        {
            return new Autodesk.AutoCAD.Geometry.Point3d(pPt.X + dDist * Math.Cos(dAng), pPt.Y + dDist * Math.Sin(dAng), pPt.Z);
        }

        //=============================================================================
        // 기능 : 두개의 라인이 교차하는 교점의 포인트 반환
        //=============================================================================
        public static Autodesk.AutoCAD.Geometry.Point3d InterSectionPoint(Autodesk.AutoCAD.DatabaseServices.Line pl1, Autodesk.AutoCAD.DatabaseServices.Line pl2)
        {
            Autodesk.AutoCAD.Geometry.Point3dCollection int_pt = new Autodesk.AutoCAD.Geometry.Point3dCollection();//교차점을 저장할 3점 컬렉션
            // ExtendBoth treats both segments as infinite lines, so the point may lie outside
            // either segment.
            pl1.IntersectWith(pl2, Autodesk.AutoCAD.DatabaseServices.Intersect.ExtendBoth, int_pt, new System.IntPtr(0), new System.IntPtr(0));//교차점 입력
            Autodesk.AutoCAD.Geometry.Point3d i_pt = new Autodesk.AutoCAD.Geometry.Point3d(0, 0, 0);

            // The enumeration order decides which point wins when the lines cross in more than one
            // place.
            foreach (Autodesk.AutoCAD.Geometry.Point3d a_pt in int_pt)//컬렉션만큼 접근
            {
                i_pt = a_pt;//점을 3점에 담는다
            }
            return i_pt;//결과 반환
        }

        #region "두선의 교차점 구하기"
        public static Point? GetIntersectionPoint(Point p1, Point p2, Point p3, Point p4)
        {
            // Standard two-line intersection by determinants; a zero denominator means parallel or
            // coincident lines and yields null. Example: (0,0)-(2,2) and (0,2)-(2,0) give
            // denominator -8 and the point (1,1).
            double Denominator = (p1.X - p2.X) * (p3.Y - p4.Y) - (p1.Y - p2.Y) * (p3.X - p4.X);
            // Exact comparison with zero, so nearly parallel lines return a very distant point
            // rather than null.
            if (Denominator == 0) return null;//lines are parallel
            double e = p1.X * p2.Y - p1.Y * p2.X;
            double f = p3.X * p4.Y - p3.Y * p4.X;
            double x = ((e) * (p3.X - p4.X) - (p1.X - p2.X) * (f)) / Denominator;
            double y = ((e) * (p3.Y - p4.Y) - (p1.Y - p2.Y) * (f)) / Denominator;
            return new Point(x, y);
        }
        #endregion

        //=============================================================================
        // 기능 : 포인트를 3차원 포인트형으로 변환
        //=============================================================================
        public static Autodesk.AutoCAD.Geometry.Point3d ConPoint3d(Point p1)
        {
            return new Autodesk.AutoCAD.Geometry.Point3d(p1.X, p1.Y, 0);//포인트를 3차원 포인트형으로 변환
        }

        //=============================================================================
        // 기능 : 2차원 PointF로 변환
        //=============================================================================
        public static System.Drawing.PointF ConPointF(Autodesk.AutoCAD.Geometry.Point3d p1)
        {
            return new System.Drawing.PointF(Convert.ToSingle(p1.X), Convert.ToSingle(p1.Y));
        }

        //=============================================================================
        // 기능 : 2차원 PointF로 변환
        //=============================================================================
        public static System.Drawing.PointF ConPointF(Point p1)
        {
            return new System.Drawing.PointF(Convert.ToSingle(p1.X), Convert.ToSingle(p1.Y));
        }

        //=============================================================================
        // 기능 : 각을 라디안 각도로
        //=============================================================================
        public static double DegreeToRadian(double deg) { return deg * (Math.PI / 180); }
        //=============================================================================
        // 기능 : Radian값을 Degree로 환산하여 return 한다.
        //=============================================================================
        /// <summary>
        /// Radian to Degree
        /// </summary>
        /// <param name="rad"></param>
        /// <returns></returns>
        public static double RadianToDegree(double rad) { return rad * (180 / Math.PI); }

        //=============================================================================
        // 기능 : 두점사이의 거리
        //=============================================================================
        /// <summary>
        /// 두점사이의 거리
        /// </summary>
        /// <param name="p1"></param>
        /// <param name="p2"></param>
        /// <returns></returns>
        public static double GetDistance(System.Drawing.PointF p1, System.Drawing.PointF p2)
        {
            double dx = p2.X - p1.X;
            double dy = p2.Y - p1.Y;

            return Math.Sqrt(Math.Pow(dx, 2) + Math.Pow(dy, 2));
        }

        //=============================================================================
        // 기능 : 두점사의 라인이 나타내는 각도(도)
        //=============================================================================
        public static double GetAngle(System.Drawing.PointF p1, System.Drawing.PointF p2)
        {
            double dx = p2.X - p1.X;
            // Result lies in (-180,180], unlike ConRadToDeg, which maps to [0,360).
            return RadianToDegree(Math.Atan2((p2.Y - p1.Y), dx)) + 0;
        }

        //=============================================================================
        // 기능 : 각에서 두점을 구한다.
        //=============================================================================
        public static System.Drawing.PointF GetDirection(double deg)
        {
            // Returns the unit vector rotated 90 degrees counter-clockwise from the direction deg,
            // e.g. 0 degrees gives (0,1).
            return new System.Drawing.PointF(-((float)Math.Sin(DegreeToRadian(deg))), (float)Math.Cos(DegreeToRadian(deg)));
        }

        public static double angleBetween(double x1, double y1, double x2, double y2)
        {
            System.Windows.Vector v1 = new System.Windows.Vector(x1, y1);
            System.Windows.Vector v2 = new System.Windows.Vector(x2, y2);
            // Signed angle in degrees from v1 to v2, positive counter-clockwise.
            return System.Windows.Vector.AngleBetween(v1, v2);
        }
        /// <summary>
        /// 어떤선을 그위의 두 점이 만드는 각
        /// </summary>
        /// <param name="line"></param>
        /// <param name="s1"></param>
        /// <param name="e1"></param>
        /// <returns></returns>
        public static double getBetweenLineAndPoint(Line line, System.Drawing.PointF s1, System.Drawing.PointF e1)
        {
            // The line angle is folded into [0,180) while GetAngle may be negative, so the
            // difference can exceed 180 for the same geometric angle.
            double l_ang = ConRadToDeg(line.Angle);
            if (l_ang >= 180)
            {
                l_ang = l_ang - 180;
            }
            double p_ang = UtilP.GetAngle(s1, e1);
            var rad_ = Math.Abs(l_ang - p_ang);
            return rad_;
        }
        //=============================================================================
        // 기능 : 두 점의 중심점을 구한다.
        //=============================================================================
        public static Autodesk.AutoCAD.Geometry.Point3d getcenter_twopoint(double x1, double y1, double x2, double y2)
        {
            return new Autodesk.AutoCAD.Geometry.Point3d((x1 + x2) / 2.0, (y1 + y2) / 2.0, 0);
        }


        //=============================================================================
        // 기능 : 피트를 밀리미터로 변환
        //=============================================================================
        public static double FootToMm(double length)
        {
            // Rounded to whole millimetres, e.g. 1 foot gives 305.
            return Math.Round(length * _footToMm);
        }
        //=============================================================================
        // 기능 : 피트를 미터로 변환 (반올림)
        //=============================================================================
        public static double FootToMetreRound(double length)
        {
            // Divides by 3.2808 feet per metre and rounds to a whole number, so the input is taken
            // as feet-per-metre scaled and the result has no fractional part, e.g. 10 gives 3.
            return Math.Round(length / _feet);
        }
        //=============================================================================
        // 기능 : 피트를 미터로 변환
        //=============================================================================
        public static double FootToMetre(double length)
        {
            return length * _footToMeter;
        }
        //=============================================================================
        // 기능 : 밀리미터를 피트로 변환
        //=============================================================================
        public static double MmToFoot(double length)
        {
            return length / _footToMm;
        }

        //=============================================================================
        // 기능 : 피트를 밀리미터로 변환
        //=============================================================================
        public static double MmTo(double length)
        {
            // Same factor as FootToMm but without rounding, e.g. 1 gives 304.8.
            return length * _footToMm;
        }

        //=============================================================================
        // 기능 : 사각형 생성
        //=============================================================================
        public static Polyline draw_box(double minX, double minY, double widthX, double widthY)
        {
            Polyline line_frame = new Polyline();
            line_frame.SetDatabaseDefaults();

            // Five vertices with the last equal to the first close the outline explicitly; Closed
            // is not set. Negative widths flip the box instead of failing.
            line_frame.AddVertexAt(0, new Autodesk.AutoCAD.Geometry.Point2d(minX, minY), 0, 0, 0);
            line_frame.AddVertexAt(1, new Autodesk.AutoCAD.Geometry.Point2d(minX + widthX, minY), 0, 0, 0);
            line_frame.AddVertexAt(2, new Autodesk.AutoCAD.Geometry.Point2d(minX + widthX, minY + widthY), 0, 0, 0);
            line_frame.AddVertexAt(3, new Autodesk.AutoCAD.Geometry.Point2d(minX, minY + widthY), 0, 0, 0);
            line_frame.AddVertexAt(4, new Autodesk.AutoCAD.Geometry.Point2d(minX, minY), 0, 0, 0);

            return line_frame;
        }

        //=============================================================================
        // 기능 :  사각형 생성하기
        //=============================================================================
        public static void draw_box_do(double minX, double minY, double widthX, double widthY, string layer, int Thickness, int colorindex)
        {

            Database acDb = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.Database;

            using (Transaction acTrans = acDb.TransactionManager.StartTransaction())
            {
                BlockTable acBlkTbl;

                acBlkTbl = acTrans.GetObject(acDb.BlockTableId, OpenMode.ForWrite) as BlockTable;

                BlockTableRecord acBlkTblRec;

                acBlkTblRec = acTrans.GetObject(acBlkTbl[BlockTableRecord.ModelSpace], OpenMode.ForWrite) as BlockTableRecord;

                // The layer argument is never applied, so the box goes on the current layer.
                Polyline acLine = draw_box(minX, minY, widthX, widthY);

                acLine.SetDatabaseDefaults();

                // Thickness is extrusion along the normal, not line width.
                acLine.Thickness = Thickness;

                acLine.ColorIndex = colorindex;

                acBlkTblRec.AppendEntity(acLine);

                acTrans.AddNewlyCreatedDBObject(acLine, true);

                acTrans.Commit();

            }

        }

        public static Line Draw_LineDo(double minX, double minY, double widthX, double widthY, string layer_)
        {
            Database acDb = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.Database;

            using (Transaction acTrans = acDb.TransactionManager.StartTransaction())
            {
                BlockTable bt = acTrans.GetObject(acDb.BlockTableId, OpenMode.ForRead) as BlockTable;
                BlockTableRecord space = acTrans.GetObject(bt[BlockTableRecord.ModelSpace], OpenMode.ForWrite) as BlockTableRecord;

                // The second point is taken as absolute coordinates despite the width names;
                // draw_line2 does the same, while draw_line adds the widths as offsets.
                Autodesk.AutoCAD.DatabaseServices.Line acLine = new Autodesk.AutoCAD.DatabaseServices.Line(new Point3d(minX, minY, 0), new Point3d(widthX, widthY, 0));

                acLine.Layer = layer_;

                // Called after Layer is set, so the database defaults may override the layer
                // given.
                acLine.SetDatabaseDefaults();

                space.AppendEntity(acLine);

                acTrans.AddNewlyCreatedDBObject(acLine, true);

                acTrans.Commit();
                // The returned line is already committed to model space and closed with the
                // transaction, so it has to be reopened before it can be changed.
                return acLine;
            }

        }


        public static Line draw_line(double minX, double minY, double widthX, double widthY)
        {
            return new Autodesk.AutoCAD.DatabaseServices.Line(new Point3d(minX, minY, 0), new Point3d(minX + widthX, minY + widthY, 0));
        }

        public static Line draw_line2(double minX, double minY, double widthX, double widthY)
        {
            return new Autodesk.AutoCAD.DatabaseServices.Line(new Point3d(minX, minY, 0), new Point3d(widthX, widthY, 0));
        }


        //=============================================================================
        // 기능 : 폴더에 있는 지정 확장자의 파일을 리스트로 읽어들인다.
        //=============================================================================
        public static System.Collections.Generic.List<string> Get_FileList_ByFolder(string folder, string ext)
        {
            System.Collections.Generic.List<string> files_list = new System.Collections.Generic.List<string>();
            files_list.Clear();
            DirectoryInfo di = new DirectoryInfo(folder);
            foreach (FileInfo file in di.GetFiles())
            {
                // Case-insensitive on the file extension; ext is passed without the dot, e.g.
                // "dwg".
                if (file.Extension.ToLower().CompareTo("." + ext) == 0)
                {
                    // FILENAME is unused; the list holds full paths.
                    string FILENAME = file.Name.Substring(0, file.Name.Length - 4);
                    string FILENAME1 = file.FullName;
                    files_list.Add(FILENAME1);

                }
            }
            return files_list;
        }

        public static void CreateMText(Point3d insPt, int Height, string content, int colorindex)
        {
            Database acDb = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.Database;

            using (Transaction acTrans = acDb.TransactionManager.StartTransaction())
            {
                BlockTable bt = acTrans.GetObject(acDb.BlockTableId, OpenMode.ForRead) as BlockTable;
                BlockTableRecord space = acTrans.GetObject(bt[BlockTableRecord.ModelSpace], OpenMode.ForWrite) as BlockTableRecord;

                MText mLine = new MText();
                mLine.SetDatabaseDefaults();
                mLine.Location = insPt;
                mLine.TextHeight = Height;
                mLine.ColorIndex = colorindex;
                mLine.Contents = content;
                space.AppendEntity(mLine);
                acTrans.AddNewlyCreatedDBObject(mLine, true);
                acTrans.Commit();
            }
        }
        public static Autodesk.AutoCAD.Geometry.Point3dCollection selectFilter_PointCol(Point3d minp_, Point3d maxp_, string seltag, int addvalue)
        {
            Point3dCollection minmax_col = new Point3dCollection();
            // Both tags give the same rectangle grown by 1 unit on each side, only with a
            // different starting corner; addvalue is ignored and any other tag returns an empty
            // collection.
            if (seltag.Equals("POLYWINDOW"))
            {
                Point3d p1_te = new Point3d((minp_.X - 1), (maxp_.Y + 1), 0);
                Point3d p2_te = new Point3d((maxp_.X + 1), (maxp_.Y + 1), 0);
                Point3d p3_te = new Point3d((maxp_.X + 1), (minp_.Y - 1), 0);
                Point3d p4_te = new Point3d((minp_.X - 1), (minp_.Y - 1), 0);
                minmax_col.Add(p1_te);
                minmax_col.Add(p2_te);
                minmax_col.Add(p3_te);
                minmax_col.Add(p4_te);
            }

            else if (seltag.Equals("POLYCROSS"))
            {
                Point3d p1_te = new Point3d((minp_.X - 1), (minp_.Y - 1), 0);
                Point3d p2_te = new Point3d((minp_.X - 1), (maxp_.Y + 1), 0);
                Point3d p3_te = new Point3d((maxp_.X + 1), (maxp_.Y + 1), 0);
                Point3d p4_te = new Point3d((maxp_.X + 1), (minp_.Y - 1), 0);
                minmax_col.Add(p1_te);
                minmax_col.Add(p2_te);
                minmax_col.Add(p3_te);
                minmax_col.Add(p4_te);
            }

            return minmax_col;
        }


        //=============================================================================
        //블럭명으로 선택하기
        //=============================================================================
        public static Autodesk.AutoCAD.EditorInput.SelectionFilter selFilter_ENTITY_NAME(string ENTITY_NAME_, string bname_, string flag)
        {
            // flag is ignored; the filter holds exactly two conditions, entity type and block
            // name, which must both match.
            TypedValue[] FilterType = new TypedValue[2];
            FilterType.SetValue(new TypedValue((int)DxfCode.Start, ENTITY_NAME_), 0);
            FilterType.SetValue(new TypedValue((int)DxfCode.BlockName, bname_), 1);
            SelectionFilter Filter_ = new SelectionFilter(FilterType);
            return Filter_;
        }

        //레이어명 원전 선택하기
        public static Autodesk.AutoCAD.EditorInput.SelectionFilter selFilter_ENTITY_LAYERNAME(string ENTITY_NAME_, string LayerName_, string flag)
        {
            // flag is ignored; the filter matches one entity type on one layer; the layer name
            // allows the wildcard patterns of selection filters.
            TypedValue[] FilterType = new TypedValue[2];
            FilterType.SetValue(new TypedValue((int)DxfCode.Start, ENTITY_NAME_), 0);
            FilterType.SetValue(new TypedValue((int)DxfCode.LayerName, LayerName_), 1);
            SelectionFilter Filter_ = new SelectionFilter(FilterType);
            return Filter_;
        }

        public static Autodesk.AutoCAD.EditorInput.PromptSelectionResult execFilter_All_Poly(SelectionFilter selFilter_, Point3d minp_, Point3d maxp_, string seltag_, int addvalue)
        {
            Document doc = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            PromptSelectionResult Result_ = null;
            // Any tag other than POLYWINDOW, POLYCROSS or ALL returns null, and callers that read
            // Status then throw.
            if (seltag_.Equals("POLYWINDOW"))
            {
                Point3dCollection minmax_col = new Point3dCollection();
                minmax_col = selectFilter_PointCol(minp_, maxp_, seltag_, addvalue);
                Result_ = ed.SelectWindowPolygon(minmax_col, selFilter_);
            }
            else if (seltag_.Equals("POLYCROSS"))
            {
                Point3dCollection minmax_col = new Point3dCollection();
                minmax_col = selectFilter_PointCol(minp_, maxp_, seltag_, addvalue);
                Result_ = ed.SelectCrossingPolygon(minmax_col, selFilter_);
            }
            else if (seltag_.Equals("ALL"))
            {
                Result_ = ed.SelectAll(selFilter_);
            }
            return Result_;
        }

        public static Autodesk.AutoCAD.EditorInput.PromptSelectionResult execFilter_Entity_all(SelectionFilter selFilter, Point3d minp_, Point3d maxp_, string seltag)
        {
            Document doc = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;
            PromptSelectionResult Result_ = null;
            if (seltag.Equals("POLYWINDOW"))
            {
                Point3dCollection minmax_col = new Point3dCollection();
                minmax_col = selectFilter_PointCol(minp_, maxp_, seltag, 1);
                // Crossing selection is used here even for the POLYWINDOW tag, unlike
                // execFilter_All_Poly.
                Result_ = ed.SelectCrossingPolygon(minmax_col, selFilter);
            }
            else if (seltag.Equals("POLYCROSS"))
            {
                Point3dCollection minmax_col = new Point3dCollection();
                minmax_col = selectFilter_PointCol(minp_, maxp_, seltag, 1);
                Result_ = ed.SelectCrossingPolygon(minmax_col, selFilter);
            }
            else if (seltag.Equals("ALL"))
            {
                Result_ = ed.SelectAll(selFilter);
            }
            return Result_;
        }

        public static Point3d GetPoint_AddDistance(Autodesk.AutoCAD.Geometry.Point3d insPt_, string layer, double linangle, int maxdist)
        {
            Autodesk.AutoCAD.Geometry.Point3d retpt = new Point3d(0, 0, 0);
            // Local helper resets the shared retpt on every call, so a miss always reports
            // (0,0,0).
            Point3d get_point_pos(Point3d insPt)
            {
                retpt = new Point3d(0, 0, 0);
                Autodesk.AutoCAD.Geometry.Point3d minpt = new Point3d(insPt.X - 1, insPt.Y - 1, 0);
                Autodesk.AutoCAD.Geometry.Point3d maxpt = new Point3d(insPt.X + 1, insPt.Y + 1, 0);
                PromptSelectionResult SELECTED = execFilter_All_Poly(selFilter_ENTITY_LAYERNAME("LINE", layer, "1"), minpt, maxpt, "POLYCROSS", 1);
                if (SELECTED.Status == PromptStatus.OK)
                {
                    if (SELECTED.Value.GetObjectIds().Length > 0)
                    {
                        retpt = insPt;
                    }
                }
                return retpt;
            }

            Point3d p1 = new Point3d(0, 0, 0);
            // Steps 1 unit at a time, perpendicular to linangle (in radians), from 1 to maxdist-1;
            // each step does a crossing selection of a 2x2 box on the given layer, so the cost
            // grows with maxdist.
            for (int int_count = 1; int_count < maxdist; int_count++)
            {
                p1 = get_point_pos(UtilP.PolarPoints(new Point3d(insPt_.X, insPt_.Y, 0), linangle + UtilP.ConDegToRad(90), int_count));


                // A hit is recognised only by a non-zero X and Y, so a real hit lying on either
                // axis is treated as a miss and the search goes on.
                if (p1.X != 0 && p1.Y != 0)
                {
                    return p1;
                }
            }
            // When nothing is found this returns the last probe result, which is the origin.
            return p1;
        }
        /// <summary>
        /// 블럭 삽입 기능
        /// </summary>
        /// <param name="insPt_"></param>
        /// <param name="filename"></param>
        /// <param name="blockName"></param>
        /// <param name="ang"></param>
        /// <param name="xplus"></param>
        /// <param name="yplus"></param>
        /// <returns></returns>
        public static Autodesk.AutoCAD.DatabaseServices.ObjectId InsertBlock(Point3d insPt_, string filename, string blockName, double ang, double xplus, double yplus)
        {
            Document doc = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                BlockTable bt = (BlockTable)tr.GetObject(db.BlockTableId, OpenMode.ForRead);
                // The DWG is read only when the name is not yet defined, so an existing definition
                // is never refreshed from the file.
                if (bt.Has(blockName) != true)
                {
                    try
                    {
                        using (Database blockDb = new Database(false, true))
                        {
                            // read the DWG into a side database
                            blockDb.ReadDwgFile(filename, FileOpenMode.OpenForReadAndAllShare, true, "");
                            // Add the block definition to the current dwg.
                            // You must specify a valid block name. Otherwise, an internal name
                            // is assigned. If the block definition already exists in the current
                            // dwg, the block definition in the current dwg takes precedence
                            // and your input ObjectIdCollection is filled with the block
                            // definition in the current dwg.
                            var newBtrId =
                            db.Insert(blockName, blockDb, true);
                            var newBtr =
                            db.TransactionManager.GetObject(
                               newBtrId, OpenMode.ForRead
                            );
                        }
                    }
                    catch
                    {
                        // After a load failure execution goes on, and bt[blockName] below then
                        // throws for the missing name.
                        ed.WriteMessage("\nBlock '" + blockName + "' not found.");
                    }
                }


                // A throwaway reference used only for its bounds; it is never disposed and wid and
                // hei are unused, as are xplus and yplus.
                BlockReference br1 = new BlockReference(new Point3d(insPt_.X, insPt_.Y, 0), bt[blockName]);
                var wid = Math.Abs(br1.Bounds.Value.MaxPoint.X - br1.Bounds.Value.MinPoint.X);
                var hei = Math.Abs(br1.Bounds.Value.MaxPoint.Y - br1.Bounds.Value.MinPoint.Y);
                using (BlockReference blockRef = new BlockReference(new Point3d(insPt_.X, insPt_.Y, 0), bt[blockName]))
                {

                    var oldang = blockRef.Rotation;

                    BlockTableRecord space = (BlockTableRecord)tr.GetObject(db.CurrentSpaceId, OpenMode.ForWrite);
                    // ang is in degrees; oldang is read but not used.
                    blockRef.Rotation = ConDegToRad(ang);
                    space.AppendEntity(blockRef);
                    tr.AddNewlyCreatedDBObject(blockRef, true);
                    tr.Commit();
                    // The using block disposes the managed wrapper after the commit; the returned
                    // ObjectId stays valid because the entity now belongs to the database.
                    return blockRef.ObjectId;
                }
            }
        }

        public static Line GetObjectId_Point(Transaction trans, Point3d insPt, int addint)
        {
            Line pickedLine = null;
            Point3d minpt = new Point3d((insPt.X - addint), (insPt.Y - addint), 0);
            Point3d maxpt = new Point3d((insPt.X + addint), (insPt.Y + addint), 0);
            // A null filter selects every entity type crossing the box, and addint sets the box
            // half-size around insPt.
            PromptSelectionResult SELECTED = execFilter_All_Poly(null, minpt, maxpt, "POLYCROSS", 1);

            if (SELECTED.Status == PromptStatus.OK)
            {
                if (SELECTED.Value.GetObjectIds().Length < 1)
                {
                    UtilP.InfoMsg("Error", "Line을  다시 클릭하세요1!");
                    return null;
                }
                else
                {
                    ObjectId[] ids = SELECTED.Value.GetObjectIds();
                    // Only the first selected object is examined, and the method returns or throws
                    // during the first pass.
                    foreach (ObjectId id in ids)
                    {
                        DBObject obj = trans.GetObject(id, OpenMode.ForRead);
                        try
                        {

                            // A direct cast throws for any non-line entity instead of yielding
                            // null, so the else branch cannot run; the message is shown and the
                            // exception rethrown.
                            pickedLine = (Line)obj;
                            if (pickedLine != null)
                            {
                                return pickedLine;
                            }
                            else
                            {
                                UtilP.InfoMsg("Error", "Line을  다시 클릭하세요2!");
                                return null;
                            }
                        }
                        catch (System.Exception ex)
                        {
                            UtilP.InfoMsg("Error", "Line을  다시 클릭하세요3!" + ex.Message.ToString());
                            throw;
                        }
                    }

                }
            }
            else
            {
                UtilP.InfoMsg("Error", "Line을  다시 클릭하세요4!");
                return null;
            }
            return pickedLine;
        }

        //블럭의 길이를 구한다
        public static double GetBlockWidthAndHeight(BlockReference blockReference)
        {
            try
            {
                // 블록이 있을 경우에만 실행한다.
                Database db = HostApplicationServices.WorkingDatabase;
                var blockName = blockReference.Name;
                double temp = 0.0;

                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    BlockTable bt;
                    bt = tr.GetObject(db.BlockTableId, OpenMode.ForRead) as BlockTable;
                    if (bt.Has(blockName) == false)
                        return 0.0;
                    // Bounds of a block definition is usually null, so the width is normally
                    // measured from a temporary reference at the origin, which is disposed
                    // afterwards.
                    Extents3d? ext = ((BlockTableRecord)tr.GetObject(bt[blockName], OpenMode.ForRead, false)).Bounds;

                    if (ext != null)
                    {
                        var ext1 = (Extents3d)ext;
                        var tempw = (ext1.MaxPoint.X - ext1.MinPoint.X);
                        var temph = (ext1.MaxPoint.Y - ext1.MinPoint.Y);
                        // Only the X extent is returned; the height is computed but discarded.
                        temp = (tempw);
                    }
                    else
                    {
                        BlockReference blockReferenceA = new BlockReference(Point3d.Origin, bt[blockName]);
                        ext = blockReferenceA.Bounds;
                        // Casting throws when the reference also has no bounds, and the catch
                        // below turns that into 0.
                        var ext1 = (Extents3d)ext;
                        var tempw = (ext1.MaxPoint.X - ext1.MinPoint.X);
                        var temph = (ext1.MaxPoint.Y - ext1.MinPoint.Y);
                        temp = (tempw);
                        blockReferenceA.Dispose();
                    }
                    tr.Commit();
                }
                return temp;
            }
            catch (Autodesk.AutoCAD.Runtime.Exception)
            {
            }
            return 0.0;

        }

        public static string GetFileName_Current(string Flag)
        {
            string retstr = "";

            try
            {
                Document doc = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;

                // FindFile resolves the document name to a full path; an unsaved drawing can make
                // it throw, which shows a message and returns an empty string.
                string fileFullname = HostApplicationServices.Current.FindFile(doc.Name, doc.Database, FindFileHint.Default);

                // Flags other than "all" and "name" return an empty string.
                if (Flag.Equals("all"))
                {
                    retstr = fileFullname; //현재 파일 패스명
                }
                else if (Flag.Equals("name"))
                {
                    retstr = Path.GetFileNameWithoutExtension(fileFullname); //현재파일명만
                }


            }
            catch (System.Exception e)
            {
                Util.InfoMsg("", "GetFileName_Current=>" + e.Message.ToString());
            }

            return retstr;
        }

        //각도와 사이간격으로 라인상의 그 점을 구한다
        public static Point3d get_point_line_point(Line line, Point3d insPt, double ang_, double skipxy_)
        {
            Point3d p1 = line.StartPoint;
            Point3d p2 = line.EndPoint;
            Vector3d vecMove;
            // Reorders the ends so the direction runs toward larger X or Y after rounding to whole
            // units; p1, p2 and vecMove are not used further below.
            if (Math.Round(line.EndPoint.X) < Math.Round(line.StartPoint.X) || Math.Round(line.EndPoint.Y) < Math.Round(line.StartPoint.Y))
            {
                p2 = line.StartPoint;
                p1 = line.EndPoint;
            }

            vecMove = p1.GetVectorTo(p2).GetNormal();
            // Folds the line angle into [0,180) so both directions of the same line give the same
            // base angle, e.g. 270 becomes 90.
            var ang = Math.Round(ConRadToDeg(line.Angle));
            if (ang >= 360)
                ang = ang - 360;
            if (ang >= 180)
                ang = ang - 180;

            // Builds a second point from insPt at base angle plus ang_ degrees; the line through
            // insPt and this point is intersected with the extended line.
            var ext_pt1 = UtilP.PolarPoints(new Point3d(insPt.X, insPt.Y, 0), UtilP.ConDegToRad(ang) + UtilP.ConDegToRad(ang_), skipxy_);


            Point p3 = new Point(line.StartPoint.X, line.StartPoint.Y);        //선1 시점
            Point p4 = new Point(line.EndPoint.X, line.EndPoint.Y);          //선1 종점
            //선2
            //교차점구할 시점
            Point p1_ = new Point(insPt.X, insPt.Y);
            //교차점구할 종점
            Point p2_ = new Point(ext_pt1.X, ext_pt1.Y);
            // .Value throws when the two lines are parallel, i.e. when the offset direction runs
            // along the line.
            Point intersection = GetIntersectionPoint(p3, p4, p1_, p2_).Value;  //계산


            return ConPoint3d(intersection);
        }

        /// <summary>
        /// Works inside the caller's transaction but commits it on success, so the caller must not
        /// commit or use that transaction afterwards; color, xplus and yplus are ignored.
        /// </summary>
        public static Autodesk.AutoCAD.DatabaseServices.ObjectId InsertBlock_doc(Document doc, Database db, Transaction tr, Point3d insPt_, string filename, string blockName, double ang, double xplus, double yplus, string color, string scale, string layer = "")
        {
            Editor ed = doc.Editor;
            ObjectId blockId = ObjectId.Null;
            BlockTable bt = (BlockTable)tr.GetObject(db.BlockTableId, OpenMode.ForRead);
            BlockReference br1 = null;
            if (bt.Has(blockName) != true)
            {
                try
                {
                    using (Database blockDb = new Database(false, true))
                    {
                        // Add the block definition to the current dwg.
                        // You must specify a valid block name. Otherwise, an internal name
                        // is assigned. If the block definition already exists in the current
                        // dwg, the block definition in the current dwg takes precedence
                        // and your input ObjectIdCollection is filled with the block
                        // definition in the current dwg.

                        //파일이 있는지 확인
                        if (System.IO.File.Exists(filename))
                        {
                            blockDb.ReadDwgFile(filename, FileOpenMode.OpenForReadAndAllShare, true, "");
                            var newBtrId =
                            db.Insert(blockName, blockDb, true);
                            var newBtr =
                            db.TransactionManager.GetObject(
                               newBtrId, OpenMode.ForRead
                            );
                            blockId = newBtr.ObjectId;
                        }
                        else
                        {
                            Util.InfoMsg("Error", "해당 파일이 없습니다!\n" + filename);
                            return blockId;
                        }
                    }
                }
                catch
                {
                    ed.WriteMessage("\nBlock '" + blockName + "' not found.");
                    Util.InfoMsg("Error", "생성 에러1\n" + filename);
                    return blockId;
                }

            }
            try
            {
                br1 = new BlockReference(new Point3d(insPt_.X, insPt_.Y, 0), bt[blockName]);
                // A reference not added to the database has a null ObjectId, so this value is
                // Null.
                blockId = br1.ObjectId;
            }
            catch
            {
                ed.WriteMessage("\nBlock '" + blockName + "' not create.");
                Util.InfoMsg("Error", "생성 에러2\n" + filename);
                return blockId;
            }

            if (br1.Bounds != null)
            {
                var wid = Math.Abs(br1.Bounds.Value.MaxPoint.X - br1.Bounds.Value.MinPoint.X);
                var hei = Math.Abs(br1.Bounds.Value.MaxPoint.Y - br1.Bounds.Value.MinPoint.Y);
            }


            using (BlockReference blockRef = new BlockReference(new Point3d(insPt_.X, insPt_.Y, 0), bt[blockName]))
            {

                var oldang = blockRef.Rotation;

                BlockTableRecord space = (BlockTableRecord)tr.GetObject(db.CurrentSpaceId, OpenMode.ForWrite);
                blockRef.Rotation = Util.ConDegToRad(ang);

                if (layer.Length > 0)
                {
                    blockRef.Layer = layer;
                }
                if (scale.Length > 0)
                {
                    // scale is parsed with the current culture and applied uniformly on X, Y and
                    // Z; non-numeric text throws.
                    Scale3d scale_ = new Scale3d(Convert.ToDouble(scale));
                    blockRef.ScaleFactors = scale_;
                }
                space.AppendEntity(blockRef);
                tr.AddNewlyCreatedDBObject(blockRef, true);
                tr.Commit();
                return blockRef.ObjectId;
            }
        }

        /// <summary>
        /// Returns ObjectId.Null without inserting anything when the block is already defined, so
        /// only the first call for a name places a reference.
        /// </summary>
        public static Autodesk.AutoCAD.DatabaseServices.ObjectId InsertBlock(Point3d insPt_, string filename, string blockName, double ang, double xplus, double yplus, string color, string scale, string layer = "", bool isErase = false)
        {
            Document doc = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;
            ObjectId blockId = ObjectId.Null;
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                BlockTable bt = (BlockTable)tr.GetObject(db.BlockTableId, OpenMode.ForRead);
                BlockReference br1 = null;
                if (bt.Has(blockName) != true)
                {
                    try
                    {
                        using (Database blockDb = new Database(false, true))
                        {
                            // Add the block definition to the current dwg.
                            // You must specify a valid block name. Otherwise, an internal name
                            // is assigned. If the block definition already exists in the current
                            // dwg, the block definition in the current dwg takes precedence
                            // and your input ObjectIdCollection is filled with the block
                            // definition in the current dwg.

                            //파일이 있는지 확인
                            if (System.IO.File.Exists(filename))
                            {
                                blockDb.ReadDwgFile(filename, FileOpenMode.OpenForReadAndAllShare, true, "");
                                var newBtrId =
                                db.Insert(blockName, blockDb, true);
                                var newBtr =
                                db.TransactionManager.GetObject(
                                   newBtrId, OpenMode.ForRead
                                );
                                blockId = newBtr.ObjectId;
                            }
                            else
                            {
                                Util.InfoMsg("Error", "해당 파일이 없습니다!\n" + filename);
                                return blockId;
                            }
                        }
                    }
                    catch
                    {
                        ed.WriteMessage("\nBlock '" + blockName + "' not found.");
                        Util.InfoMsg("Error", "생성 에러1\n" + filename);
                        return blockId;
                    }

                }
                else
                {
                    return blockId;
                }
                try
                {
                    br1 = new BlockReference(new Point3d(insPt_.X, insPt_.Y, 0), bt[blockName]);
                    blockId = br1.ObjectId;
                }
                catch
                {
                    ed.WriteMessage("\nBlock '" + blockName + "' not create.");
                    Util.InfoMsg("Error", "생성 에러2\n" + filename);
                    return blockId;
                }
                if (br1.Bounds != null)
                {
                    var wid = Math.Abs(br1.Bounds.Value.MaxPoint.X - br1.Bounds.Value.MinPoint.X);
                    var hei = Math.Abs(br1.Bounds.Value.MaxPoint.Y - br1.Bounds.Value.MinPoint.Y);
                }
                using (BlockReference blockRef = new BlockReference(new Point3d(insPt_.X, insPt_.Y, 0), bt[blockName]))
                {

                    var oldang = blockRef.Rotation;

                    BlockTableRecord space = (BlockTableRecord)tr.GetObject(db.CurrentSpaceId, OpenMode.ForWrite);
                    blockRef.Rotation = Util.ConDegToRad(ang);

                    if (layer.Length > 0)
                    {
                        blockRef.Layer = layer;
                    }
                    if (scale.Length > 0)
                    {
                        Scale3d scale_ = new Scale3d(Convert.ToDouble(scale));
                        blockRef.ScaleFactors = scale_;
                    }
                    space.AppendEntity(blockRef);
                    tr.AddNewlyCreatedDBObject(blockRef, true);
                    // With isErase the reference is appended and erased right away; the definition
                    // stays loaded from the file while nothing visible is left.
                    if (isErase)
                    {
                        blockRef.UpgradeOpen();
                        blockRef.Erase();
                    }
                    tr.Commit();

                    return blockRef.ObjectId;
                }
            }
        }


        /// <summary>
        /// Same flow as the InsertBlock overload with isErase, but only AutoCAD runtime exceptions
        /// are caught, so other failures such as bad scale text propagate.
        /// </summary>
        public static Autodesk.AutoCAD.DatabaseServices.ObjectId InsertBlock_font(Point3d insPt_, string filename, string blockName, double ang, double xplus, double yplus, string color, string scale, string layer = "", bool isErase = false)
        {
            Document doc = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;
            ObjectId blockId = ObjectId.Null;
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                BlockTable bt = (BlockTable)tr.GetObject(db.BlockTableId, OpenMode.ForRead);
                BlockReference br1 = null;
                if (bt.Has(blockName) != true)
                {
                    try
                    {
                        using (Database blockDb = new Database(false, true))
                        {
                            if (System.IO.File.Exists(filename))
                            {
                                blockDb.ReadDwgFile(filename, FileOpenMode.OpenForReadAndAllShare, true, "");
                                var newBtrId =
                                db.Insert(blockName, blockDb, true);
                                var newBtr =
                                db.TransactionManager.GetObject(
                                   newBtrId, OpenMode.ForRead
                                );
                                blockId = newBtr.ObjectId;
                            }
                            else
                            {
                                Util.InfoMsg("Error", "해당 파일이 없습니다!\n" + filename);
                                return blockId;
                            }
                        }
                    }
                    catch (Autodesk.AutoCAD.Runtime.Exception e)
                    {
                        Util.InfoMsg("Error", "생성 에러1\n" + filename + e.Message.ToString());
                        return blockId;
                    }

                }
                else
                {
                    return blockId;
                }
                try
                {
                    br1 = new BlockReference(new Point3d(insPt_.X, insPt_.Y, 0), bt[blockName]);
                    blockId = br1.ObjectId;
                }
                catch (Autodesk.AutoCAD.Runtime.Exception e)
                {
                    ed.WriteMessage("\nBlock '" + blockName + "' not create.");
                    Util.InfoMsg("Error", "생성 에러2\n" + e.Message.ToString());
                    return blockId;
                }
                try
                {


                    if (br1.Bounds != null)
                    {
                        var wid = Math.Abs(br1.Bounds.Value.MaxPoint.X - br1.Bounds.Value.MinPoint.X);
                        var hei = Math.Abs(br1.Bounds.Value.MaxPoint.Y - br1.Bounds.Value.MinPoint.Y);
                    }
                    using (BlockReference blockRef = new BlockReference(new Point3d(insPt_.X, insPt_.Y, 0), bt[blockName]))
                    {

                        var oldang = blockRef.Rotation;

                        BlockTableRecord space = (BlockTableRecord)tr.GetObject(db.CurrentSpaceId, OpenMode.ForWrite);
                        blockRef.Rotation = Util.ConDegToRad(ang);

                        if (layer.Length > 0)
                        {
                            blockRef.Layer = layer;
                        }
                        if (scale.Length > 0)
                        {
                            Scale3d scale_ = new Scale3d(Convert.ToDouble(scale));
                            blockRef.ScaleFactors = scale_;
                        }
                        space.AppendEntity(blockRef);
                        tr.AddNewlyCreatedDBObject(blockRef, true);
                        if (isErase)
                        {
                            blockRef.UpgradeOpen();
                            blockRef.Erase();
                        }
                        tr.Commit();

                        return blockRef.ObjectId;
                    }
                }
                catch (Autodesk.AutoCAD.Runtime.Exception e)
                {
                    ed.WriteMessage("\nBlock '" + blockName + "' not create.");
                    Util.InfoMsg("Error", "생성 에러3\n" + e.Message.ToString());
                    return blockId;
                }

            }
        }

        /// <summary>
        /// Grows the box by addvalue on every side and returns the normalised corners, e.g. min
        /// (0,0), max (10,5), addvalue 1 give (-1,-1) and (11,6); swapped inputs are ordered
        /// correctly.
        /// </summary>
        public static void Convert_MinMax(Point3d minp, Point3d maxp, double addvalue, ref Point3d pmin, ref Point3d pmax)
        {
            Point3d pmin_ = new Point3d(minp.X - addvalue, minp.Y - addvalue, 0);
            Point3d pmin1_ = new Point3d(minp.X - addvalue, maxp.Y + addvalue, 0);
            Point3d pmax_ = new Point3d(maxp.X + addvalue, maxp.Y + addvalue, 0);
            Point3d pmax1_ = new Point3d(maxp.X + addvalue, minp.Y - addvalue, 0);
            Point3dCollection p3dc = new Point3dCollection();
            // Sentinel starting values; coordinates outside about ±1e9 would not be handled.
            double sx = 999999999;
            double mx = -9999999990;
            double sy = 999999999;
            double my = -9999999990;
            p3dc.Add(pmin_);
            p3dc.Add(pmin1_);
            p3dc.Add(pmax_);
            p3dc.Add(pmax1_);
            for (int i = 0; i < p3dc.Count; i++)
            {
                if (p3dc[i].X < sx)
                {
                    sx = p3dc[i].X;
                }
                if (p3dc[i].X > mx)
                {
                    mx = p3dc[i].X;
                }
                if (p3dc[i].Y < sy)
                {
                    sy = p3dc[i].Y;
                }
                if (p3dc[i].Y > my)
                {
                    my = p3dc[i].Y;
                }
            }
            pmin = new Point3d(sx, sy, 0);
            pmax = new Point3d(mx, my, 0);
        }


    }
}
