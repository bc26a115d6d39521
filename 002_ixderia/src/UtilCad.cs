using System;
using System.Collections.Generic;
using System.Globalization;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace ixderia
{
    // Util's members for the plug-in's commands that no file held (see UtilP.cs for the others).
    partial class Util
    {
        // The switched-off layers that the layer-on dialog (FormOption "LEN") offers.
        internal static List<string> layer_list = new List<string>();

        //=============================================================================
        // 기능 : OFF 된 레이어 목록을 대화상자에 넘긴다
        //=============================================================================
        public static void Setlayer_List(List<string> layers)
        {
            layer_list = layers;
        }

        //=============================================================================
        // 기능 : 파일명으로 쓸 수 없는 문자 치환
        //=============================================================================
        /// <summary>
        /// The text as a file name: each character Windows does not allow in one becomes "_",
        /// and the ends are trimmed. Example: "A1: 평면도?" gives "A1_ 평면도_".
        /// </summary>
        public static string replace_sr(string str)
        {
            foreach (char c in "\\/:*?\"<>|") str = str.Replace(c, '_');
            return str.Trim();
        }

        //=============================================================================
        // 기능 : 블록 삽입 (각도: 라디안), 정의가 없으면 DWGPath의 <블록명>.dwg 에서 읽는다
        //=============================================================================
        public static BlockReference InsertBlock_do(Point3d pt, string name, double ang)
        {
            ObjectId id = InsertBlock(pt, dbconn.DWGPath + name + ".dwg", name, ConRadToDeg(ang), 0, 0);
            using (Transaction tr = id.Database.TransactionManager.StartTransaction())
            {
                return (BlockReference)tr.GetObject(id, OpenMode.ForRead);
            }
        }

        //=============================================================================
        // 기능 : 숫자 문자를 double로 (빈 문자나 숫자가 아니면 0, 천 단위 쉼표는 무시)
        //=============================================================================
        public static double ConvDou(string str)
        {
            double value;
            return double.TryParse(str.Replace(",", ""), NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : 0;
        }

        //=============================================================================
        // 기능 : 문자 생성 (빈 색상/스타일/레이어는 기본값, align "RIGHT" 는 오른쪽 정렬),
        //        commit 이면 tr 을 Commit 한다
        //=============================================================================
        public static DBText DrawText2(Document doc, Database db, Transaction tr, double x, double y, string text, double height, int rotation,
            string color, string style, string layer, string widthFactor, string align, bool commit)
        {
            BlockTableRecord space = (BlockTableRecord)tr.GetObject(db.CurrentSpaceId, OpenMode.ForWrite);
            DBText t = new DBText();
            t.SetDatabaseDefaults(db);
            t.Position = new Point3d(x, y, 0);
            t.TextString = text;
            t.Height = height;
            t.Rotation = ConDegToRad(rotation);
            if (ConvDou(widthFactor) > 0) t.WidthFactor = ConvDou(widthFactor);
            if (color.Length > 0) t.ColorIndex = Convert.ToInt32(color);
            TextStyleTable styles = (TextStyleTable)tr.GetObject(db.TextStyleTableId, OpenMode.ForRead);
            if (style.Length > 0 && styles.Has(style)) t.TextStyleId = styles[style];
            if (layer.Length > 0) t.Layer = layer;
            if (align.Equals("RIGHT"))
            {
                t.HorizontalMode = TextHorizontalMode.TextRight;
                t.AlignmentPoint = t.Position;
            }
            space.AppendEntity(t);
            tr.AddNewlyCreatedDBObject(t, true);
            if (commit) tr.Commit();
            return t;
        }

        //=============================================================================
        // 기능 : 선 생성 / 원 생성 (빈 레이어·선종류는 기본값, 색상 -1 은 ByLayer)
        //=============================================================================
        public static Line Draw_LineDo(Point3d from, Point3d to, string layer, string linetype, int colorindex)
        {
            return (Line)AppendDo(new Line(from, to), layer, linetype, colorindex);
        }

        public static Circle Draw_CircleDo(double cx, double cy, double radius, string layer, string linetype, int colorindex)
        {
            return (Circle)AppendDo(new Circle(new Point3d(cx, cy, 0), Vector3d.ZAxis, radius), layer, linetype, colorindex);
        }

        static Entity AppendDo(Entity ent, string layer, string linetype, int colorindex)
        {
            Database db = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.Database;
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                BlockTableRecord space = (BlockTableRecord)tr.GetObject(db.CurrentSpaceId, OpenMode.ForWrite);
                ent.SetDatabaseDefaults(db);
                if (layer.Length > 0) ent.Layer = layer;
                if (linetype.Length > 0) ent.Linetype = linetype;
                if (colorindex >= 0) ent.ColorIndex = colorindex;
                space.AppendEntity(ent);
                tr.AddNewlyCreatedDBObject(ent, true);
                tr.Commit();
                return ent;
            }
        }

        //=============================================================================
        // 기능 : 두 선의 끝점 사이 최단 / 최장 거리, p1·p2 는 그 두 끝점 (p1 은 a 의 끝점)
        //=============================================================================
        public static double GetDistance_Line(Line a, Line b, ref Point3d p1, ref Point3d p2)
        {
            return EndDistance(a, b, ref p1, ref p2, false);
        }

        public static double GetDistance_Line_Max(Line a, Line b, ref Point3d p1, ref Point3d p2)
        {
            return EndDistance(a, b, ref p1, ref p2, true);
        }

        static double EndDistance(Line a, Line b, ref Point3d p1, ref Point3d p2, bool farthest)
        {
            double best = farthest ? -1 : double.MaxValue;
            foreach (Point3d pa in new[] { a.StartPoint, a.EndPoint })
                foreach (Point3d pb in new[] { b.StartPoint, b.EndPoint })
                {
                    double d = pa.DistanceTo(pb);
                    if (farthest ? d > best : d < best)
                    {
                        best = d;
                        p1 = pa;
                        p2 = pb;
                    }
                }
            return best;
        }

        //=============================================================================
        // 기능 : 선을 두 점 사이에서 끊는다 (br); 두 점은 선 위로 투영, commit 이면 tr 을 Commit
        //=============================================================================
        public static void draw_eq_inline(Database db, Transaction tr, Line line, Point3d p1, Point3d p2, bool commit)
        {
            Vector3d dir = line.EndPoint - line.StartPoint;
            double len = dir.Length;
            double t1 = (p1 - line.StartPoint).DotProduct(dir) / (len * len), t2 = (p2 - line.StartPoint).DotProduct(dir) / (len * len);
            double from = Math.Max(0, Math.Min(t1, t2)), to = Math.Min(1, Math.Max(t1, t2));
            BlockTableRecord space = (BlockTableRecord)tr.GetObject(line.BlockId, OpenMode.ForWrite);
            foreach (double[] part in new[] { new[] { 0, from }, new[] { to, 1 } })
            {
                if (part[1] - part[0] <= 1e-9) continue;
                Line piece = (Line)line.Clone();
                piece.StartPoint = line.StartPoint + dir * part[0];
                piece.EndPoint = line.StartPoint + dir * part[1];
                space.AppendEntity(piece);
                tr.AddNewlyCreatedDBObject(piece, true);
            }
            Line original = (Line)tr.GetObject(line.ObjectId, OpenMode.ForWrite);
            original.Erase();
            if (commit) tr.Commit();
        }

        //=============================================================================
        // 기능 : 현재 레이어 저장 / 복원 (dbconn.CLAYER)
        //=============================================================================
        public static void getCurrentLayer()
        {
            dbconn.CLAYER = Autodesk.AutoCAD.ApplicationServices.Application.GetSystemVariable("CLAYER").ToString();
        }

        public static void setCurrentLayer()
        {
            if (dbconn.CLAYER.Length > 0) Autodesk.AutoCAD.ApplicationServices.Application.SetSystemVariable("CLAYER", dbconn.CLAYER);
        }

        //=============================================================================
        // 기능 : 직교 모드 켜기 / 끄기
        //=============================================================================
        public static void OrthoOn()
        {
            Autodesk.AutoCAD.ApplicationServices.Application.SetSystemVariable("ORTHOMODE", 1);
        }

        public static void OrthoOff()
        {
            Autodesk.AutoCAD.ApplicationServices.Application.SetSystemVariable("ORTHOMODE", 0);
        }

        //=============================================================================
        // 기능 : 두 점의 방향각 (도, 0 이상 360 미만)
        //=============================================================================
        public static double GetAngle2(System.Drawing.PointF from, System.Drawing.PointF to)
        {
            double deg = RadianToDegree(Math.Atan2(to.Y - from.Y, to.X - from.X));
            return deg < 0 ? deg + 360 : deg;
        }

        //=============================================================================
        // 기능 : 방향각(도)의 주된 축과 부호: "X+" (-45~45), "Y+" (45~135), "X-" (135~225), "Y-"
        //=============================================================================
        public static string GetDirection_Dir(double deg)
        {
            deg = ((deg % 360) + 360) % 360;
            if (deg < 45 || deg >= 315) return "X+";
            if (deg < 135) return "Y+";
            if (deg < 225) return "X-";
            return "Y-";
        }

        //=============================================================================
        // 기능 : 객체 삭제 (없거나 이미 지워진 객체는 그대로 둔다)
        //=============================================================================
        public static void deleteEntityID(ObjectId id)
        {
            if (id.IsNull || id.IsErased) return;
            using (Transaction tr = id.Database.TransactionManager.StartTransaction())
            {
                tr.GetObject(id, OpenMode.ForWrite).Erase();
                tr.Commit();
            }
        }

        //=============================================================================
        // 기능 : 문자 생성 (justify 는 AttachmentPoint 이름, rotation 은 도)
        //=============================================================================
        public static ObjectId CreateDBText(Point3d pos, double height, string text, string layer, string style, int colorindex, bool isCommit, string justify, double rotation)
        {
            Database db = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.Database;
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                BlockTableRecord space = (BlockTableRecord)tr.GetObject(db.CurrentSpaceId, OpenMode.ForWrite);
                DBText t = new DBText();
                t.SetDatabaseDefaults(db);
                t.Position = pos;
                t.Height = height;
                t.TextString = text;
                t.Rotation = ConDegToRad(rotation);
                if (layer.Length > 0) t.Layer = layer;
                if (colorindex > 0) t.ColorIndex = colorindex;
                TextStyleTable styles = (TextStyleTable)tr.GetObject(db.TextStyleTableId, OpenMode.ForRead);
                if (styles.Has(style)) t.TextStyleId = styles[style];
                t.Justify = (AttachmentPoint)Enum.Parse(typeof(AttachmentPoint), justify);
                ObjectId id = space.AppendEntity(t);
                tr.AddNewlyCreatedDBObject(t, true);
                if (isCommit) tr.Commit();
                return id;
            }
        }

        //=============================================================================
        // 기능 : 레이어 생성 (없을 때만) / 문자스타일
        //=============================================================================
        public static ObjectId CreateLayer(string name)
        {
            Database db = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.Database;
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                LayerTable lt = (LayerTable)tr.GetObject(db.LayerTableId, OpenMode.ForWrite);
                if (lt.Has(name)) return lt[name];
                LayerTableRecord ltr = new LayerTableRecord { Name = name };
                ObjectId id = lt.Add(ltr);
                tr.AddNewlyCreatedDBObject(ltr, true);
                tr.Commit();
                return id;
            }
        }

        /// <summary>The text style of that name; an unknown name throws.</summary>
        public static ObjectId GetTextStyle(string name)
        {
            Database db = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.Database;
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                return ((TextStyleTable)tr.GetObject(db.TextStyleTableId, OpenMode.ForRead))[name];
            }
        }

        /// <summary>Makes the text style current; an unknown name throws.</summary>
        public static void SetTextStyle(string name)
        {
            Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.Database.Textstyle = GetTextStyle(name);
        }

        //=============================================================================
        // 기능 : 블록 폭 (isWidth 가 false 면 높이)
        //=============================================================================
        public static double GetBlockWidthAndHeight(BlockReference blockReference, bool isWidth)
        {
            if (isWidth) return GetBlockWidthAndHeight(blockReference);
            Extents3d ext = blockReference.GeometricExtents;
            return ext.MaxPoint.Y - ext.MinPoint.Y;
        }

        //=============================================================================
        // 기능 : 두 날짜(yyyy-MM-dd)의 차이 일수 (dateA - dateB)
        //=============================================================================
        public static int getday_remain(string dateA, string dateB)
        {
            return (System.DateTime.Parse(dateA) - System.DateTime.Parse(dateB)).Days;
        }

        //=============================================================================
        // 기능 : 레이어의 색상번호
        //=============================================================================
        public static short GetLayer_Attr_color(string layerName)
        {
            Database db = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.Database;
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                LayerTable lt = (LayerTable)tr.GetObject(db.LayerTableId, OpenMode.ForRead);
                return ((LayerTableRecord)tr.GetObject(lt[layerName], OpenMode.ForRead)).Color.ColorIndex;
            }
        }

        //=============================================================================
        // 기능 : 폴더 생성 (없을 때만)
        //=============================================================================
        public static void CreateDirM(string folder)
        {
            System.IO.Directory.CreateDirectory(folder);
        }

        //=============================================================================
        // 기능 : 두 직선(무한)의 교점
        //=============================================================================
        public static Point3d GetIntersectionPoint3d(Point3d a1, Point3d a2, Point3d b1, Point3d b2)
        {
            return InterSectionPoint(new Line(a1, a2), new Line(b1, b2));
        }
    }
}
