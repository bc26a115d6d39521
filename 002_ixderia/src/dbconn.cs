/*
 * Reads and writes a local Access database through OLE DB and holds static settings shared across
 * the process: install paths, unit factors and current drawing values. Each query method opens a
 * fresh connection from ConnStr into the shared conn field, runs one statement and disposes it at
 * the end of its using block. Entity records arrive as semicolon-separated strings that are split
 * and bound by position to parameters for TBL_ENTITY or TBL_ENTITY_SUB. ExistsTBL_ENTITY reads
 * through select_Data and keeps its result in ADS[0].
 */
using System;
using System.Linq;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;

namespace ixderia
{
    public class dbconn
    {
        public string partcode;
        public string partcode2;
        
        /// <summary>
        /// Every query method assigns a new connection here and disposes it when its using block
        /// ends, so between calls this field holds a closed, disposed connection.
        /// </summary>
        public OleDbConnection conn;
        /// <summary>
        /// The constructor replaces this default whenever it is given a non-empty string.
        /// </summary>
        public string ConnStr = "Provider=Microsoft.ACE.OLEDB.12.0;;Jet OLEDB:Database Password=DB_PASSWORD;" + "Data Source =" + @" C:\CAD\CADAlnono_dll\Data\CADAlnono.accdb";
        public string COMP_CD = "";
        public static string ExePathOri = @"C:\ixderiags\BinA\";                       // 원 실행주소
        public static string UpdateExePath = @"C:\ixderiags\";                      // 실행파일 Path
        public static bool Authok = false;
        public static string ExePath = @"C:\ixderia\BinA\";                       // 실행주소
        public static string DWGPath = @"C:\ixderia\DWG\";                        // 다운로드 받는 주소
        public static string defLine = "1.천정매입배관배선";                            // 도면관리 자동도면화디폴트레이어
        public static string defTray = "1.트레이";                                // 도면관리 자동도면화 트레이 디폴트
        /// <summary>
        /// One foot is exactly 304.8 mm, so 10 ft times 304.8 gives 3048 mm.
        /// </summary>
        public static double ftinMM = 304.8;                                        // 1ft -> mm
        /// <summary>
        /// This is a square-foot factor, 0.3048 squared: 0.3048 × 0.3048 = 0.09290304 m² per ft².
        /// </summary>
        public static double ft2inM2 = 0.09290304;                                  // 1ft -> m2
        /// <summary>
        /// This is a cubic-foot factor, 0.3048 cubed (0.028316846…), rounded to six decimal places.
        /// </summary>
        public static double ft3inM3 = 0.028317;                                    // 1ft -> m3
        /// <summary>
        /// These drawing settings are static, so every dbconn instance in the process reads and
        /// writes the same values.
        /// </summary>
        public static string CLAYER = "";                                           // 현재레이어이름  CadMethod -> setCurrentLayer,getCurrentLayer 
        public static string LINELAYER = "";                                        // 라인레이어 CadMethod -> setLineData
        public static string LINETYPE = "";                                         // 라인타입 CadMethod -> setLineData
        public static string LINEWEIGHT = "";                                       // 라인굵기 CadMethod -> setLineData
        public static string LINECOLOR = "";                                        // 라인색상 CadMethod -> setLineData
        public static string LINEATTS = "";                                         // 라인부속물 CadMethod -> setLineData
        public static string LINEETC = "";                                          // 라인기타 CadMethod -> setLineData
        public static string LINECODE = "";                                         // 라인코드 CadMethod -> setLineData
        public static string LINEDESC11 = "";                                       // 라인비고1 CadMethod -> setLineData
        public static string LINEDESC22 = "";                                       // 라인비고2 CadMethod -> setLineData
        public static string TRAY = "";                                             // 트레이 CadMethod -> setLineData
        public static string TEXTSTYLE = "";                                        // 텍스트스타일 CadMethod -> setTextData
        public static string TEXTLAYER = "";                                        // 텍스트레이어 CadMethod -> setTextData
        public static string TEXTHEIGHT = "";                                       // 텍스트높이 CadMethod -> setTextData
        public static string TEXTCOLOR = "";                                        // 텍스트색상 CadMethod -> setTextData
        public static string TEXTATTS = "";                                         // 텍스트부속물 CadMethod -> setTextData
        /// <summary>
        /// The scale values are kept as strings, not numbers, and each starts at "1".
        /// </summary>
        public static string SCALE1 = "1";                                          // 1축 스케일값
        public static string SCALE2 = "1";                                          // 2축 스케일값
        public static string SCALE3 = "1";                                          // 3축 스케일값
        public static string BCODE = "1";                                           // 블록코드 CadMethod -> setBlockData
        public static string BJONG= "1";                                            // 블럭종류 CadMethod -> setBlockData
        public static string helpfile = "";                                         // 서버번호, 도면관리 한번만 실행
        public static string CadVer = "";

        /// <summary>
        /// Holds 50 slots that all start null; in this class only ExistsTBL_ENTITY fills one,
        /// ADS[0].
        /// </summary>
        public DataSet[] ADS = new DataSet[50];

        /// <summary>
        /// A null argument throws on .Length, so callers pass "" to keep the default database.
        /// </summary>
        public dbconn(String ConnStr_)
        {
            // An empty string keeps the default database.
            if (ConnStr_.Length > 0) ConnStr = ConnStr_;
        }
        

        /// <summary>
        /// Runs the SQL text exactly as given, so any value built into it must already be escaped,
        /// as ExistsTBL_ENTITY does. Fill copies the rows into memory, so the returned DataSet
        /// stays usable after the connection closes, and its first table holds the result.
        /// </summary>
        public DataSet select_Data(string SQL, int index)
        {

            using (conn = new OleDbConnection(ConnStr))
            {
                conn.Open();

                DataSet DS = new DataSet();
                OleDbDataAdapter adt = new OleDbDataAdapter(SQL, conn);
                adt.Fill(DS);
                conn.Close();

                return DS;
            }
        }

        /// <summary>
        /// Runs a statement that returns no rows; errors are not caught here and reach the caller.
        /// </summary>
        public void EXCUTE_SQL(string SQL)
        {
                using (conn = new OleDbConnection(ConnStr))
                {
                    conn.Open();

                    OleDbCommand cmd = new OleDbCommand(SQL, conn);

                    cmd.ExecuteNonQuery();
                    conn.Close();
                }
             
            
        }

        /// <summary>
        /// Inserts one full TBL_ENTITY row from a 14-field record. Fewer fields throw
        /// IndexOutOfRangeException before anything is written, and extra fields are ignored. OLE
        /// DB binds parameters by their position, not their names, so the Add calls must follow the
        /// order of the placeholders in the SQL text.
        /// </summary>
        public void Insert_TBL_ENTITY(string strtmp1)
        {
            //  PROJECT_CD; CD; PARTCODE; COLOR; LAYER ; MINX;MINY;MAXX;MAXY;CENTERX;CENTERY;CNT; WIDTH;HEIGHT
            //   0             1       2     3       4     5     6    7      8          9      10  11  12      13
            using (conn = new OleDbConnection(ConnStr))
            {
                conn.Open();
                // An empty string splits into one element, so the read of index 1 throws. A
                // trailing semicolon adds an empty last element that is never read.
                string[] strtmp = strtmp1.Split(';');

                OleDbCommand cmd = new OleDbCommand(@" Insert InTo TBL_ENTITY  (PROJECT_CD, CODE, PARTCODE, COLOR, LAYER , MINX,MINY,MAXX,MAXY,CENTERX,CENTERY,CNT,WIDTH,HEIGHT)  VALUES  ( @PROJECT_CD, @CODE, @PARTCODE, @COLOR, @LAYER, @MINX, @MINY, @MAXX, @MAXY, @CENTERX, @CENTERY, @CNT, @WIDTH, @HEIGHT)", conn);
                // Every value is bound as a string, so conversion to each column's type is left to
                // the database.
                cmd.Parameters.AddWithValue("@PROJECT_CD", strtmp[0]);
                cmd.Parameters.AddWithValue("@CODE",       strtmp[1]);
                cmd.Parameters.AddWithValue("@PARTCODE",   strtmp[2]);
                cmd.Parameters.AddWithValue("@COLOR"   ,   strtmp[3]);
                cmd.Parameters.AddWithValue("@LAYER"   ,   strtmp[4]);
                cmd.Parameters.AddWithValue("@MINX"    ,   strtmp[5]);
                cmd.Parameters.AddWithValue("@MINY"    ,   strtmp[6]);
                cmd.Parameters.AddWithValue("@MAXX"    ,   strtmp[7]);
                cmd.Parameters.AddWithValue("@MAXY"    ,   strtmp[8]);
                cmd.Parameters.AddWithValue("@CENTERX" ,   strtmp[9]);
                cmd.Parameters.AddWithValue("@CENTERY" ,   strtmp[10]);
                cmd.Parameters.AddWithValue("@CNT"     ,   strtmp[11]);
                cmd.Parameters.AddWithValue("@WIDTH"   ,   strtmp[12]);
                cmd.Parameters.AddWithValue("@HEIGHT"  ,   strtmp[13]);
                cmd.ExecuteNonQuery();
                conn.Close();
            }
        }

        /// <summary>
        /// Inserts a short six-field record. Columns it does not name, such as LAYER and the
        /// coordinates, get whatever the table supplies when no value is given.
        /// </summary>
        public void Insert_TBL_ENTITY_simple(string strtmp1)
        {
            //  PROJECT_CD; CD; PARTCODE; COLOR; WIDTH; HEIGHT;
            //   0             1       2     3       4     5     
            using (conn = new OleDbConnection(ConnStr))
            {
                conn.Open();
                string[] strtmp = strtmp1.Split(';');

                OleDbCommand cmd = new OleDbCommand(@" Insert InTo TBL_ENTITY  (PROJECT_CD,CODE, PARTCODE, COLOR,WIDTH,HEIGHT)  VALUES  ( @PROJECT_CD, @CODE, @PARTCODE, @COLOR, @WIDTH, @HEIGHT)", conn);
                cmd.Parameters.AddWithValue("@PROJECT_CD", strtmp[0]);
                cmd.Parameters.AddWithValue("@CODE",       strtmp[1]);
                cmd.Parameters.AddWithValue("@PARTCODE",   strtmp[2]);
                cmd.Parameters.AddWithValue("@COLOR"   ,   strtmp[3]);
                cmd.Parameters.AddWithValue("@WIDTH"   ,   strtmp[4]);
                cmd.Parameters.AddWithValue("@HEIGHT"  ,   strtmp[5]);
                cmd.ExecuteNonQuery();
                conn.Close();
            }
        }

        /// <summary>
        /// Returns how many TBL_ENTITY rows carry this project code, so 0 means none. A null code
        /// is searched as an empty string.
        /// </summary>
        public int ExistsTBL_ENTITY(string PROJECT_CD)
        {
            // Doubling single quotes keeps the code inside the SQL literal; A'B becomes 'A''B'.
            string sql = @"SELECT * FROM TBL_ENTITY WHERE  PROJECT_CD = '" + (PROJECT_CD ?? "").Replace("'", "''") + @"'";


            // Each call overwrites ADS[0] with the latest lookup.
            ADS[0] = select_Data(sql, 0);
                int j = 0;
                // Counting the loop gives the same number as Rows.Count.
                foreach (DataRow item in ADS[0].Tables[0].Rows)
                {
                    j++;
                }

            return j;
        }

        /// <summary>
        /// Rewrites every row whose PROJECT_CD equals field 0 of a 14-field record laid out as for
        /// the insert. Unlike the inserts, any error, including a short record, is caught and shown
        /// through UtilP.InfoMsg instead of being thrown.
        /// </summary>
        public void updateTBL_ENTITY(string strtmp1)
        {
            //  PROJECT_CD; CD; PARTCODE; COLOR; LAYER ; MINX; MINY; MAXX; MAXY; CENTERX; CENTERY; CNT; WIDTH; HEIGHT
            try
            {
                using (conn = new OleDbConnection(ConnStr))
                {
                    conn.Open();
                    string[] strtmp = strtmp1.Split(';');

                    OleDbCommand cmd = new OleDbCommand(@" UPDATE  TBL_ENTITY SET "+
                                                          "   CODE = @CODE " +
                                                          " , PARTCODE = @PARTCODE " +
                                                          " , COLOR = @COLOR " +
                                                          " , LAYER = @LAYER " +
                                                          " , MINX = @MINX " +
                                                          " , MAXX = @MAXX " +
                                                          " , MINY = @MINY " +
                                                          " , MAXY = @MAXY " +
                                                          " , CENTERX = @CENTERX " +
                                                          " , CENTERY = @CENTERY " +
                                                          " , CNT = @CNT " +
                                                          " , WIDTH = @WIDTH " +
                                                          " , HEIGHT = @HEIGHT " +
                                                          " WHERE PROJECT_CD = @PROJECT_CD ",
                                                            conn);

                    cmd.Parameters.AddWithValue("@CODE",      strtmp[1]);
                    cmd.Parameters.AddWithValue("@PARTCODE",  strtmp[2]);
                    cmd.Parameters.AddWithValue("@COLOR"   ,  strtmp[3]);
                    cmd.Parameters.AddWithValue("@LAYER"   ,  strtmp[4]);
                    cmd.Parameters.AddWithValue("@MINX"    ,  strtmp[5]);
                    // OleDb fills the parameters in the order of the SQL text (MINX, MAXX, MINY, MAXY);
                    // the record keeps MINX, MINY, MAXX, MAXY at 5-8, as the insert has it.
                    cmd.Parameters.AddWithValue("@MAXX"    ,  strtmp[7]);
                    cmd.Parameters.AddWithValue("@MINY"    ,  strtmp[6]);
                    cmd.Parameters.AddWithValue("@MAXY"    ,  strtmp[8]);
                    cmd.Parameters.AddWithValue("@CENTERX" ,  strtmp[9]);
                    cmd.Parameters.AddWithValue("@CENTERY" ,  strtmp[10]);
                    cmd.Parameters.AddWithValue("@CNT"     ,  strtmp[11]);
                    cmd.Parameters.AddWithValue("@WIDTH"   ,  strtmp[12]);
                    cmd.Parameters.AddWithValue("@HEIGHT"  ,  strtmp[13]);
                    // PROJECT_CD is bound last because its placeholder comes last in the
                    // statement, after the SET list.
                    cmd.Parameters.AddWithValue("@PROJECT_CD", strtmp[0]);
                
                    cmd.ExecuteNonQuery();
                    conn.Close();
                }
            }
            catch(Exception ex)
            {
                UtilP.InfoMsg("error", ex.ToString());
            }
        }
        /// <summary>
        /// Updates only CODE, PARTCODE, COLOR, WIDTH and HEIGHT from a six-field record for every
        /// row with the matching project code. Errors are reported, not thrown.
        /// </summary>
        public void updateTBL_ENTITY_simple(string strtmp1)
        {
            //  PROJECT_CD; CD; PARTCODE; COLOR; WIDTH; HEIGHT; 
            try
            {
                using (conn = new OleDbConnection(ConnStr))
                {
                    conn.Open();
                    string[] strtmp = strtmp1.Split(';');

                    OleDbCommand cmd = new OleDbCommand(@" UPDATE  TBL_ENTITY SET " +
                                                          "   CODE = @CODE " +
                                                          " , PARTCODE = @PARTCODE " +
                                                          " , COLOR = @COLOR " +
                                                          " , WIDTH = @WIDTH " +
                                                          " , HEIGHT = @HEIGHT " +
                                                          " WHERE PROJECT_CD = @PROJECT_CD ",
                                                            conn);

                    cmd.Parameters.AddWithValue("@CODE",      strtmp[1]);
                    cmd.Parameters.AddWithValue("@PARTCODE",  strtmp[2]);
                    cmd.Parameters.AddWithValue("@COLOR"   ,  strtmp[3]);
                    cmd.Parameters.AddWithValue("@WIDTH"   ,  strtmp[4]);
                    cmd.Parameters.AddWithValue("@HEIGHT"  ,  strtmp[5]);
                    // Bound last to match the position of the WHERE placeholder.
                    cmd.Parameters.AddWithValue("@PROJECT_CD", strtmp[0]);

                    cmd.ExecuteNonQuery();
                    conn.Close();
                }
            }
            catch (Exception ex)
            {
                UtilP.InfoMsg("error", ex.ToString());
            }
        }

        /// <summary>
        /// Inserts one TBL_ENTITY_SUB row from a 24-field record. The cols array drives both the
        /// VALUES placeholders and the parameter binding, so those two always line up. The column
        /// list inside the SQL text is written out separately, so adding or moving a column means
        /// changing both that list and cols in the same order.
        /// </summary>
        public void Insert_TBL_ENTITY_SUB(string strtmp1)
        {
            //PROJECT_CD;CODE; OBJECT_CD;  ENTITY_CD; LAYER; LINE_TYPE; LINE_SCALE; STARTX; STARTY; STARTZ; ENDX; ENDY; ENDZ; CENTERX; CENTERY; CENTERZ; RADIOUS; STARTANGLE; ENDANGLE; LENGTH; AREA; NORMALX; NORMALY; NORMALZ 

            ////  0        1         2         3     4     5       6        7      8       9       10    11   12   13       14      15       16        17         18       19      20     21      22        23
            using (conn = new OleDbConnection(ConnStr))
            {
                conn.Open();
                string[] strtmp = strtmp1.Split(';');

                string[] cols = { "PROJECT_CD", "CODE", "OBJECT_CD", "ENTITY_CD", "LAYER", "LINE_TYPE", "LINE_SCALE", "STARTX", "STARTY", "STARTZ", "ENDX", "ENDY", "ENDZ", "CENTERX", "CENTERY", "CENTERZ", "RADIOUS", "STARTANGLE", "ENDANGLE", "LENGTH", "AREA", "NORMALX", "NORMALY", "NORMALZ" };

                // string.Join(", @", cols) plus the leading "@" yields "@PROJECT_CD, @CODE, …,
                // @NORMALZ", one placeholder for each of the 24 columns.
                OleDbCommand cmd = new OleDbCommand(@" Insert InTo TBL_ENTITY_SUB  " +
                    "(PROJECT_CD,CODE, OBJECT_CD,  ENTITY_CD, LAYER, LINE_TYPE, LINE_SCALE, STARTX, STARTY, STARTZ, ENDX, ENDY, ENDZ, CENTERX, CENTERY, CENTERZ, RADIOUS, STARTANGLE, ENDANGLE, LENGTH, AREA, NORMALX, NORMALY, NORMALZ) " +
                    @" VALUES  ( @" + string.Join(", @", cols) +
                       ")", conn);
                // A record with fewer than 24 fields throws inside this loop, before the insert
                // runs. Fields beyond 24 are ignored.
                for (int i = 0; i < cols.Length; i++)
                {
                    cmd.Parameters.AddWithValue("@" + cols[i], strtmp[i]);
                }
                cmd.ExecuteNonQuery();
                conn.Close();
            }
        }

    }
}
