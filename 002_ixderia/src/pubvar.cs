using System.Collections.Generic;
using Autodesk.AutoCAD.DatabaseServices;

namespace ixderia
{
    /// <summary>
    /// Process-wide static state: layer and block names, a drawing folder and lists shared by every
    /// command and document for the whole session.
    /// </summary>
    internal class pubvar
    {
        public pubvar()
        {
        }

        public static string layName = "ASLAYER";
        public static string layName2 = "ASLAYER2";
        public static string layBlock = "BLOCKSCAN";
        public static string layBlockM = "BLOCKMAKE";
        public static string folder = @"C:\CAD\CADAlnono_DLL\dwg\";
        /// <summary>
        /// Nothing in this type resets these collections, so their contents persist between
        /// commands.
        /// </summary>
        public static DBObjectCollection gobjs = new DBObjectCollection();
        public static List<string> listleo = new List<string>();
        public static List<short> listlco = new List<short>();        
        public static List<short> listceo = new List<short>();
        public static List<short> listceo2 = new List<short>();       
        public static List<string> listleo2 = new List<string>();

        public static List<string> listlse = new List<string>();
        public static List<string> listlse2 = new List<string>();

        public static List<ObjectId> listlse_object = new List<ObjectId>();
        public static List<ObjectId> listlse_object2 = new List<ObjectId>();
        

    }
}
