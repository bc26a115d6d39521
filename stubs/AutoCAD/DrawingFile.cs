// Stand-in for AutoCAD (not rebuilt here): drawing files in a plain text format of the stand-in's
// own, in place of DWG. The first line is "AUTOCAD-STANDIN-DRAWING 1"; then one line an object,
// its kind and tab-separated name=value fields (\t, \n and \\ escaped in values):
//   LAYER / LTYPE / STYLE / DIMSTYLE / APPID   a table record: handle, name and its properties
//   BLOCK                                     a block (handle, name, base); the entities after it,
//                                             up to the next BLOCK, are its own
//   LINE, CIRCLE, ARC, LWPOLYLINE, POLYLINE (3D), TEXT, MTEXT, INSERT, DIMENSION   entities: handle, layer, color
//                                             (an index, BYLAYER or BYBLOCK), linetype, geometry
//   CURRENT                                   clayer, textstyle and dimstyle: the current names
// Points are x,y,z; angles are in radians. The same lines describe what the host reports.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.DatabaseServices
{
    internal class DrawingFields
    {
        readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void Set(string key, string value) => fields.Add(new KeyValuePair<string, string>(key, value ?? ""));
        public bool Has(string key) => fields.Any(f => f.Key == key);
        public string Get(string key) => Get(key, "");
        public string Get(string key, string def) => Has(key) ? fields.First(f => f.Key == key).Value : def;
        public double Num(string key, double def) => Has(key) ? Parse(Get(key)) : def;
        public Point3d Point(string key) => Has(key) ? Point3d.Parse(Get(key)) : Point3d.Origin;
        public static double Parse(string s) => double.Parse(s, CultureInfo.InvariantCulture);

        public override string ToString() => string.Join("\t", fields.Select(f => f.Key + "=" + Escape(f.Value)));

        public static DrawingFields FromText(IEnumerable<string> parts)
        {
            var f = new DrawingFields();
            foreach (string part in parts)
            {
                int eq = part.IndexOf('=');
                f.Set(part.Substring(0, eq), Unescape(part.Substring(eq + 1)));
            }
            return f;
        }

        static string Escape(string v) => v.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n");

        static string Unescape(string v)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < v.Length; i++)
            {
                if (v[i] == '\\' && i + 1 < v.Length)
                {
                    char c = v[++i];
                    sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c);
                }
                else sb.Append(v[i]);
            }
            return sb.ToString();
        }
    }

    internal static class DrawingFile
    {
        const string Header = "AUTOCAD-STANDIN-DRAWING 1";

        /// <summary>An object as one line: its kind, handle and fields.</summary>
        public static string Line(DBObject o)
        {
            var f = new DrawingFields();
            f.Set("handle", o.Handle.ToString());
            o.Save(f);
            return o.Kind + "\t" + f;
        }

        public static void Write(Database db, string path)
        {
            var lines = new List<string> { Header };
            foreach (ObjectId table in new[] { db.LayerTableId, db.LinetypeTableId, db.TextStyleTableId, db.DimStyleTableId, db.RegAppTableId })
                lines.AddRange(((SymbolTable)table.obj).Records.Select(Line));
            foreach (BlockTableRecord block in ((SymbolTable)db.BlockTableId.obj).Records)
            {
                lines.Add(Line(block));
                lines.AddRange(block.Entities.Select(Line));
            }
            var current = new DrawingFields();
            current.Set("clayer", ((SymbolTableRecord)db.Clayer.obj).Name);
            if (!db.Textstyle.IsNull) current.Set("textstyle", ((SymbolTableRecord)db.Textstyle.obj).Name);
            if (!db.Dimstyle.IsNull) current.Set("dimstyle", ((SymbolTableRecord)db.Dimstyle.obj).Name);
            lines.Add("CURRENT\t" + current);
            File.WriteAllLines(path, lines);
        }

        public static Database Read(string path)
        {
            string[] lines = File.ReadAllLines(path);
            if (lines.Length == 0 || lines[0] != Header) throw new Runtime.Exception(Runtime.ErrorStatus.InvalidInput);
            var db = new Database(false, true);
            var rows = lines.Skip(1).Where(l => l.Trim().Length > 0).Select(l => l.Split('\t'))
                .Select(p => Tuple.Create(p[0], DrawingFields.FromText(p.Skip(1)))).ToList();
            long HandleOf(DrawingFields f) => long.Parse(f.Get("handle"), NumberStyles.HexNumber);
            // A 3D polyline's vertices have no line of their own: they take handles after the file's highest.
            foreach (var row in rows.Where(r => r.Item1 != "CURRENT")) db.nextHandle = Math.Max(db.nextHandle, HandleOf(row.Item2) + 1);
            BlockTableRecord block = null;
            foreach (var row in rows)
            {
                DrawingFields f = row.Item2;
                if (row.Item1 == "CURRENT")
                {
                    db.Clayer = db.Record<LayerTableRecord>(db.LayerTableId, f.Get("clayer", "0")).ObjectId;
                    db.Textstyle = db.Record<TextStyleTableRecord>(db.TextStyleTableId, f.Get("textstyle", "Standard"))?.ObjectId ?? ObjectId.Null;
                    db.Dimstyle = db.Record<DimStyleTableRecord>(db.DimStyleTableId, f.Get("dimstyle", "Standard"))?.ObjectId ?? ObjectId.Null;
                    continue;
                }
                DBObject o = Create(row.Item1, f);
                o.Handle = new Handle(HandleOf(f));
                o.Load(f);
                if (o is BlockTableRecord b)
                {
                    ((SymbolTable)db.BlockTableId.obj).Add(b);
                    block = b;
                }
                else if (o is SymbolTableRecord r) ((SymbolTable)(r is LayerTableRecord ? db.LayerTableId : r is LinetypeTableRecord ? db.LinetypeTableId
                    : r is TextStyleTableRecord ? db.TextStyleTableId : r is DimStyleTableRecord ? db.DimStyleTableId : db.RegAppTableId).obj).Add(r);
                else block.AppendEntity((Entity)o);
            }
            db.LayerZero = db.Record<LayerTableRecord>(db.LayerTableId, "0")?.ObjectId ?? ObjectId.Null;
            if (db.Clayer.IsNull) db.Clayer = db.LayerZero;
            db.CurrentSpaceId = db.Record<BlockTableRecord>(db.BlockTableId, BlockTableRecord.ModelSpace)?.ObjectId ?? ObjectId.Null;
            db.Filename = path;
            return db;
        }

        static DBObject Create(string kind, DrawingFields f)
        {
            switch (kind)
            {
                case "LAYER": return new LayerTableRecord();
                case "LTYPE": return new LinetypeTableRecord();
                case "STYLE": return new TextStyleTableRecord();
                case "DIMSTYLE": return new DimStyleTableRecord();
                case "APPID": return new RegAppTableRecord();
                case "BLOCK": return new BlockTableRecord();
                case "LINE": return new Line();
                case "CIRCLE": return new Circle();
                case "ARC": return new Arc();
                case "LWPOLYLINE": return new Polyline();
                case "POLYLINE": return new Polyline3d();
                case "TEXT": return new DBText();
                case "MTEXT": return new MText();
                case "INSERT": return new BlockReference(Point3d.Origin, ObjectId.Null);
                case "DIMENSION": return new RotatedDimension();
                default: throw new Runtime.Exception(Runtime.ErrorStatus.InvalidInput);
            }
        }
    }
}
