using System;
using System.Configuration;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace ixderia
{
    // The plain members of Util, which the plug-in and the programs (setup, updater) share:
    // this one file is compiled into each part that calls them.
    partial class Util
    {
        [DllImport("kernel32")]//ini파일 쓰기 기능에 사용
        private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);

        [DllImport("kernel32")]//ini 파일 읽기 기능에 사용
        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);

        public static void add_ini(string section, string key, string val, string filePath)
        {
            // The native result is ignored, so a failed write, for example to a read-only path,
            // goes unnoticed.
            WritePrivateProfileString(section, key, val, filePath);
        }

        public static StringBuilder read_ini(string section, string key, string def, int size, string filePath)
        {
            // The buffer capacity is at least 1 so a zero or negative size does not make the
            // constructor throw; values longer than size-1 characters come back truncated.
            StringBuilder sb = new StringBuilder(Math.Max(size, 1));
            // The return value (characters copied) is ignored; when the key is missing, def is
            // returned in the buffer.
            GetPrivateProfileString(section, key, def, sb, size, filePath);
            return sb;
        }

        //=============================================================================
        // 기능 : string 0값을 0
        //=============================================================================
        public static string ConSpaceZero(string str)
        {
            // Empty text becomes "0" so later number parsing gets a value; null throws on Length.
            string iStr = "0";
            if (str.Length > 0) iStr = str;

            return iStr;
        }

        //=============================================================================
        // 기능 : 파일 전체 읽기
        //=============================================================================
        /// <summary>
        /// The whole text of the file; a missing file gives "".
        /// </summary>
        public static string read_txt(string path)
        {
            return File.Exists(path) ? File.ReadAllText(path) : "";
        }

        //=============================================================================
        // 기능 : 암호화 / 복호화 (DESDll; the key is the DesKey setting in the config file of
        //        the part itself: CAD_Setup.exe.config, ixderia.dll.config)
        //=============================================================================
        public static string en(string str)
        {
            return new DESDll().ende("en", DesKey(), str);
        }

        public static string de(string str)
        {
            return new DESDll().ende("de", DesKey(), str);
        }

        static string DesKey()
        {
            return ConfigurationManager.OpenExeConfiguration(typeof(Util).Assembly.Location).AppSettings.Settings["DesKey"].Value;
        }

#if !ACAD
        // The programs show the message in a box; the plug-in shows AutoCAD's alert (UtilP.cs).
        internal static void InfoMsg(string v, string name)
        {
            MessageBox.Show(v + " " + name);
        }
#endif

        //=============================================================================
        // 기능 : 지정 시간동안 정지
        //=============================================================================
        /// <summary>
        /// 지정한 만틈 딜레이를 취합니다.
        /// </summary>
        /// <param name="MS"></param>
        public static void DelaySystem(int MS)
        {
            DateTime ThisMoment = DateTime.Now;

            TimeSpan duration = new TimeSpan(0, 0, 0, 0, MS);

            DateTime AfterWards = ThisMoment.Add(duration);



            // Busy-waits while pumping the message loop, so UI events, including re-entrant ones,
            // run during the delay and one CPU core stays busy.
            while (AfterWards >= ThisMoment)
            {

                System.Windows.Forms.Application.DoEvents();

                ThisMoment = DateTime.Now;

            }

        }
    }
}
