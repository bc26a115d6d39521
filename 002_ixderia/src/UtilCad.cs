using System.Collections.Generic;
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
