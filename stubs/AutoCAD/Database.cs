// Stand-in for AutoCAD (not rebuilt here): the drawing database the plug-in works on, held in
// memory. Objects have handles and ObjectIds; a transaction keeps its changes on Commit and puts
// every object it opened back as it was on Abort, or on Dispose without Commit.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public enum OpenMode { ForRead, ForWrite }

    public enum FileOpenMode { OpenForReadAndAllShare = 4 }

    public enum FindFileHint { Default }

    public enum DxfCode { Start = 0, BlockName = 2, LayerName = 8, ExtendedDataAsciiString = 1000, ExtendedDataRegAppName = 1001 }

    public struct TypedValue
    {
        public TypedValue(int typeCode, object value) { TypeCode = (short)typeCode; Value = value; }
        public short TypeCode { get; }
        public object Value { get; }
    }

    /// <summary>A list of typed values, as xdata is kept.</summary>
    public class ResultBuffer : IDisposable
    {
        internal readonly List<TypedValue> values = new List<TypedValue>();
        public ResultBuffer() { }
        public ResultBuffer(params TypedValue[] values) { this.values.AddRange(values); }
        public void Add(TypedValue value) => values.Add(value);
        public TypedValue[] AsArray() => values.ToArray();

        /// <summary>For native calls: the stand-in's native functions take no result buffer.</summary>
        public IntPtr UnmanagedObject => IntPtr.Zero;
        public void Dispose() { }
    }

    /// <summary>The class of a database object: its DXF name and its AcDb class name.</summary>
    public class RXClass
    {
        internal RXClass(string dxfName, string name) { DxfName = dxfName; Name = name; }
        public string DxfName { get; }
        public string Name { get; }
    }

    public enum DuplicateRecordCloning { Replace = 2 }

    public enum DwgVersion { Current }

    public struct Handle
    {
        public Handle(long value) { Value = value; }
        public long Value { get; }
        public override string ToString() => Value.ToString("X");
    }

    public struct ObjectId
    {
        internal readonly DBObject obj;

        internal ObjectId(DBObject obj) { this.obj = obj; }

        public static ObjectId Null => new ObjectId(null);
        public bool IsNull => obj == null;
        public bool IsErased => obj != null && obj.IsErased;
        public Handle Handle => obj == null ? new Handle(0) : obj.Handle;
        public RXClass ObjectClass => new RXClass(obj.Kind, "AcDb" + (obj is DBText ? "Text" : obj is BlockReference ? "BlockReference" : obj.GetType().Name));
        public Database Database => obj?.Database;
        public static bool operator ==(ObjectId a, ObjectId b) => ReferenceEquals(a.obj, b.obj);
        public static bool operator !=(ObjectId a, ObjectId b) => !(a == b);
        public override bool Equals(object o) => o is ObjectId id && id == this;
        public override int GetHashCode() => obj == null ? 0 : obj.GetHashCode();
        public override string ToString() => "(" + Handle + ")";
    }

    public class DBObject : IDisposable
    {
        internal ObjectId id;
        internal Database db;
        internal ObjectId owner;
        bool erased;

        public ObjectId ObjectId => id;
        public Handle Handle { get; internal set; }
        public Database Database => db;
        public bool IsErased => erased;

        public void Erase() => Erase(true);

        public void Erase(bool erasing)
        {
            db?.TransactionManager.Touch(this);
            erased = erasing;
        }

        /// <summary>The extents of an entity; null for other objects, as for a block definition.</summary>
        public virtual Extents3d? Bounds => null;

        public void UpgradeOpen() { }
        public void Dispose() { }

        /// <summary>A copy of the object's state: its fields, with lists copied.</summary>
        internal object Snapshot()
        {
            object copy = MemberwiseClone();
            foreach (FieldInfo f in Fields(GetType()))
                if (f.GetValue(copy) is IList list && list.GetType().IsGenericType)
                    f.SetValue(copy, Activator.CreateInstance(list.GetType(), list));
            return copy;
        }

        internal void Restore(object snapshot)
        {
            foreach (FieldInfo f in Fields(GetType())) f.SetValue(this, f.GetValue(snapshot));
        }

        static IEnumerable<FieldInfo> Fields(Type t)
        {
            for (; t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    yield return f;
        }

        /// <summary>The object as a drawing file's line and as the host reports it.</summary>
        internal virtual string Kind => GetType().Name.ToUpperInvariant();

        internal virtual void Save(DrawingFields f) { }

        internal virtual void Load(DrawingFields f) { }
    }

    public class DBObjectCollection : IEnumerable
    {
        readonly List<DBObject> items = new List<DBObject>();
        public void Add(DBObject o) => items.Add(o);
        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    public class ObjectIdCollection : IEnumerable
    {
        readonly List<ObjectId> items = new List<ObjectId>();
        public ObjectIdCollection(ObjectId[] ids) { items.AddRange(ids); }
        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    public class TransactionManager
    {
        readonly Database db;
        internal readonly List<Transaction> open = new List<Transaction>();

        internal TransactionManager(Database db) { this.db = db; }

        public Transaction StartTransaction()
        {
            var t = new Transaction(db, this);
            open.Add(t);
            return t;
        }

        public OpenCloseTransaction StartOpenCloseTransaction()
        {
            var t = new OpenCloseTransaction(db, this);
            open.Add(t);
            return t;
        }

        public Transaction TopTransaction => open.LastOrDefault();

        public DBObject GetObject(ObjectId id, OpenMode mode) => TopTransaction.GetObject(id, mode);

        /// <summary>Records the object's state in the open transaction before it changes.</summary>
        internal void Touch(DBObject o) => TopTransaction?.Touch(o);

        internal void Created(DBObject o) => TopTransaction?.Created(o);
    }

    public class Transaction : IDisposable
    {
        readonly Database db;
        readonly TransactionManager manager;
        readonly Dictionary<DBObject, object> before = new Dictionary<DBObject, object>();
        readonly List<DBObject> created = new List<DBObject>();
        bool done;

        internal Transaction(Database db, TransactionManager manager)
        {
            this.db = db;
            this.manager = manager;
        }

        public DBObject GetObject(ObjectId id, OpenMode mode) => GetObject(id, mode, false);

        public DBObject GetObject(ObjectId id, OpenMode mode, bool openErased)
        {
            if (id.IsNull) throw new Runtime.Exception(Runtime.ErrorStatus.NullObjectId);
            if (id.IsErased && !openErased) throw new Runtime.Exception(Runtime.ErrorStatus.WasErased);
            Touch(id.obj);
            return id.obj;
        }

        internal void Touch(DBObject o)
        {
            if (!done && !before.ContainsKey(o) && !created.Contains(o)) before[o] = o.Snapshot();
        }

        internal void Created(DBObject o)
        {
            if (!done && !created.Contains(o)) created.Add(o);
        }

        public void AddNewlyCreatedDBObject(DBObject o, bool add) => Created(o);

        public void Commit()
        {
            done = true;
            manager.open.Remove(this);
            Transaction outer = manager.TopTransaction;
            if (outer == null) return;
            foreach (var b in before) if (!outer.before.ContainsKey(b.Key) && !outer.created.Contains(b.Key)) outer.before[b.Key] = b.Value;
            foreach (DBObject o in created) outer.Created(o);
        }

        public void Abort()
        {
            if (done) return;
            done = true;
            manager.open.Remove(this);
            foreach (var b in before) b.Key.Restore(b.Value);
            foreach (DBObject o in created) db.Unregister(o);
        }

        public void Dispose() => Abort();
    }

    public class OpenCloseTransaction : Transaction
    {
        internal OpenCloseTransaction(Database db, TransactionManager manager) : base(db, manager) { }
    }

    public class Database : IDisposable
    {
        readonly List<DBObject> objects = new List<DBObject>();
        internal long nextHandle = 0x10;

        public Database(bool buildDefaultDrawing, bool noDocument)
        {
            TransactionManager = new TransactionManager(this);
            LayerTableId = Register(new LayerTable());
            BlockTableId = Register(new BlockTable());
            TextStyleTableId = Register(new TextStyleTable());
            DimStyleTableId = Register(new DimStyleTable());
            LinetypeTableId = Register(new LinetypeTable());
            RegAppTableId = Register(new RegAppTable());
            if (!buildDefaultDrawing) return;
            var layers = (LayerTable)LayerTableId.obj;
            LayerZero = layers.Add(new LayerTableRecord { Name = "0" });
            Clayer = LayerZero;
            var linetypes = (LinetypeTable)LinetypeTableId.obj;
            foreach (string name in new[] { "ByBlock", "ByLayer", "Continuous" }) linetypes.Add(new LinetypeTableRecord { Name = name });
            Textstyle = ((TextStyleTable)TextStyleTableId.obj).Add(new TextStyleTableRecord { Name = "Standard", FileName = "txt" });
            Dimstyle = ((DimStyleTable)DimStyleTableId.obj).Add(new DimStyleTableRecord { Name = "Standard" });
            ((RegAppTable)RegAppTableId.obj).Add(new RegAppTableRecord { Name = "ACAD" });
            var blocks = (BlockTable)BlockTableId.obj;
            CurrentSpaceId = blocks.Add(new BlockTableRecord { Name = BlockTableRecord.ModelSpace });
            blocks.Add(new BlockTableRecord { Name = BlockTableRecord.PaperSpace });
        }

        public TransactionManager TransactionManager { get; }
        public ObjectId LayerTableId { get; internal set; }
        public ObjectId BlockTableId { get; internal set; }
        public ObjectId TextStyleTableId { get; internal set; }
        public ObjectId DimStyleTableId { get; internal set; }
        public ObjectId LinetypeTableId { get; internal set; }
        public ObjectId RegAppTableId { get; internal set; }
        public ObjectId LayerZero { get; internal set; }
        public ObjectId Clayer { get; set; }
        public ObjectId Textstyle { get; set; }
        public ObjectId Dimstyle { get; set; }
        public double Dimdli { get; set; } = 3.75;

        /// <summary>Makes the style's values the drawing's current dimension values (the stand-in keeps them on the style).</summary>
        public void SetDimstyleData(DimStyleTableRecord style) => Dimdli = style.Dimdli;
        public ObjectId CurrentSpaceId { get; internal set; }
        public string Filename { get; internal set; } = "";

        public Handle Handseed => new Handle(nextHandle);

        public bool TryGetObjectId(Handle handle, out ObjectId id)
        {
            id = new ObjectId(objects.FirstOrDefault(o => o.Handle.Value == handle.Value));
            return !id.IsNull;
        }

        internal IEnumerable<DBObject> Objects => objects;

        /// <summary>Reads a drawing file (the stand-in's text format) into this empty database.</summary>
        public void ReadDwgFile(string fileName, FileOpenMode mode, bool allowCPConversion, string password)
        {
            Database read = DrawingFile.Read(fileName);
            objects.Clear();
            foreach (DBObject o in read.objects) o.db = this;
            objects.AddRange(read.objects);
            nextHandle = read.nextHandle;
            LayerTableId = read.LayerTableId; BlockTableId = read.BlockTableId; TextStyleTableId = read.TextStyleTableId;
            DimStyleTableId = read.DimStyleTableId; LinetypeTableId = read.LinetypeTableId; RegAppTableId = read.RegAppTableId;
            LayerZero = read.LayerZero; Clayer = read.Clayer; Textstyle = read.Textstyle; Dimstyle = read.Dimstyle;
            CurrentSpaceId = read.CurrentSpaceId; Filename = read.Filename;
        }

        public void SaveAs(string fileName, DwgVersion version)
        {
            DrawingFile.Write(this, fileName);
            Filename = fileName;
        }

        /// <summary>
        /// Makes the source's model space a block of this drawing (replacing a block of that name),
        /// with the definitions it uses.
        /// </summary>
        public ObjectId Insert(string blockName, Database source, bool preserveSourceDatabase)
        {
            source.CopyDefinitionsTo(this);
            var blocks = (BlockTable)BlockTableId.obj;
            BlockTableRecord target;
            if (blocks.Has(blockName))
            {
                target = (BlockTableRecord)blocks[blockName].obj;
                TransactionManager.Touch(target);
                target.entities.Clear();
            }
            else target = (BlockTableRecord)blocks.Add(new BlockTableRecord { Name = blockName }).obj;
            foreach (Entity e in ((BlockTableRecord)source.CurrentSpaceId.obj).Entities) target.AppendEntity((Entity)e.Clone());
            return target.ObjectId;
        }

        /// <summary>Copies the objects, with the definitions they use, into the target's model space.</summary>
        public void Wblock(Database outputDatabase, ObjectIdCollection outObjIds, Point3d basePoint, DuplicateRecordCloning cloning)
        {
            CopyDefinitionsTo(outputDatabase);
            var space = (BlockTableRecord)outputDatabase.CurrentSpaceId.obj;
            foreach (ObjectId id in outObjIds)
            {
                var e = (Entity)((Entity)id.obj).Clone();
                e.TransformBy(Matrix3d.Displacement(Point3d.Origin - basePoint));
                space.AppendEntity(e);
            }
        }

        /// <summary>Copies the layers, linetypes, text and dimension styles and blocks the target lacks.</summary>
        void CopyDefinitionsTo(Database target)
        {
            foreach (var t in new[] { Tuple.Create(LayerTableId, target.LayerTableId), Tuple.Create(LinetypeTableId, target.LinetypeTableId),
                Tuple.Create(TextStyleTableId, target.TextStyleTableId), Tuple.Create(DimStyleTableId, target.DimStyleTableId) })
                foreach (SymbolTableRecord r in ((SymbolTable)t.Item1.obj).Records)
                    if (!((SymbolTable)t.Item2.obj).Has(r.Name)) ((SymbolTable)t.Item2.obj).Add(Copy(r));
            var blocks = (BlockTable)target.BlockTableId.obj;
            foreach (BlockTableRecord b in ((SymbolTable)BlockTableId.obj).Records.Cast<BlockTableRecord>())
            {
                if (b.IsLayout || blocks.Has(b.Name)) continue;
                var copy = (BlockTableRecord)blocks.Add(new BlockTableRecord { Name = b.Name, Origin = b.Origin }).obj;
                foreach (Entity e in b.Entities) copy.AppendEntity((Entity)e.Clone());
            }
        }

        static SymbolTableRecord Copy(SymbolTableRecord r)
        {
            var c = (SymbolTableRecord)r.Snapshot();
            c.db = null;
            c.id = ObjectId.Null;
            c.owner = ObjectId.Null;
            c.Handle = new Handle(0);
            return c;
        }

        internal ObjectId Register(DBObject o)
        {
            if (o.db == this) return o.id;
            o.db = this;
            if (o.Handle.Value == 0) o.Handle = new Handle(nextHandle++);
            else nextHandle = Math.Max(nextHandle, o.Handle.Value + 1);
            o.id = new ObjectId(o);
            objects.Add(o);
            TransactionManager.Created(o);
            return o.id;
        }

        internal void Unregister(DBObject o)
        {
            objects.Remove(o);
            o.db = null;
        }

        /// <summary>The symbol table record of that name, or null.</summary>
        internal T Record<T>(ObjectId table, string name) where T : SymbolTableRecord =>
            ((SymbolTable)table.obj).Records.OfType<T>().FirstOrDefault(r => string.Equals(r.Name, name, StringComparison.OrdinalIgnoreCase));

        public void Dispose() { }
    }

    public abstract class SymbolTable : DBObject, IEnumerable<ObjectId>
    {
        internal List<ObjectId> records = new List<ObjectId>();

        internal IEnumerable<SymbolTableRecord> Records => records.Where(r => !r.IsErased).Select(r => (SymbolTableRecord)r.obj);

        public bool Has(string name) => Records.Any(r => string.Equals(r.Name, name, StringComparison.OrdinalIgnoreCase));

        public ObjectId this[string name]
        {
            get
            {
                SymbolTableRecord r = Records.FirstOrDefault(x => string.Equals(x.Name, name, StringComparison.OrdinalIgnoreCase));
                if (r == null) throw new Runtime.Exception(Runtime.ErrorStatus.KeyNotFound);
                return r.ObjectId;
            }
        }

        public ObjectId Add(SymbolTableRecord record)
        {
            if (Has(record.Name)) throw new Runtime.Exception(Runtime.ErrorStatus.DuplicateRecordName);
            db.TransactionManager.Touch(this);
            ObjectId rid = db.Register(record);
            record.owner = id;
            records.Add(rid);
            return rid;
        }

        public IEnumerator<ObjectId> GetEnumerator() => Records.Select(r => r.ObjectId).ToList().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class LayerTable : SymbolTable { }
    public class BlockTable : SymbolTable { }
    public class TextStyleTable : SymbolTable { }
    public class DimStyleTable : SymbolTable { }
    public class LinetypeTable : SymbolTable { }
    public class RegAppTable : SymbolTable { }

    public abstract class SymbolTableRecord : DBObject
    {
        string name = "";

        public string Name
        {
            get => name;
            set { db?.TransactionManager.Touch(this); name = value; }
        }

        internal override void Save(DrawingFields f) => f.Set("name", Name);

        internal override void Load(DrawingFields f) => name = f.Get("name");
    }

    public class LayerTableRecord : SymbolTableRecord
    {
        Color color = Color.FromColorIndex(ColorMethod.ByAci, 7);
        bool isOff, isLocked;
        string linetype = "Continuous";

        public Color Color { get => color; set { db?.TransactionManager.Touch(this); color = value; } }
        public bool IsOff { get => isOff; set { db?.TransactionManager.Touch(this); isOff = value; } }
        public bool IsLocked { get => isLocked; set { db?.TransactionManager.Touch(this); isLocked = value; } }

        internal override string Kind => "LAYER";

        internal override void Save(DrawingFields f)
        {
            base.Save(f);
            f.Set("color", color.ColorIndex.ToString());
            f.Set("linetype", linetype);
            f.Set("off", isOff ? "1" : "0");
            f.Set("locked", isLocked ? "1" : "0");
        }

        internal override void Load(DrawingFields f)
        {
            base.Load(f);
            color = Color.FromColorIndex(ColorMethod.ByAci, short.Parse(f.Get("color", "7")));
            linetype = f.Get("linetype", "Continuous");
            isOff = f.Get("off", "0") == "1";
            isLocked = f.Get("locked", "0") == "1";
        }
    }

    /// <summary>A view: its centre, size, direction, target and twist (plan views here).</summary>
    public class ViewTableRecord : SymbolTableRecord
    {
        public Point2d CenterPoint { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
        public Vector3d ViewDirection { get; } = Vector3d.ZAxis;
        public Point3d Target { get; }
        public double ViewTwist { get; }
    }

    public class LinetypeTableRecord : SymbolTableRecord
    {
        internal override string Kind => "LTYPE";
    }

    public class RegAppTableRecord : SymbolTableRecord
    {
        internal override string Kind => "APPID";
    }

    public class TextStyleTableRecord : SymbolTableRecord
    {
        public string FileName { get; set; } = "txt";
        public string BigFontFileName { get; set; } = "";
        public double TextSize { get; set; }

        internal override string Kind => "STYLE";

        internal override void Save(DrawingFields f)
        {
            base.Save(f);
            f.Set("font", FileName);
            f.Set("bigfont", BigFontFileName);
            f.Set("height", Point3d.Num(TextSize));
        }

        internal override void Load(DrawingFields f)
        {
            base.Load(f);
            FileName = f.Get("font", "txt");
            BigFontFileName = f.Get("bigfont", "");
            TextSize = f.Num("height", 0);
        }
    }

    public class DimStyleTableRecord : SymbolTableRecord
    {
        public double Dimscale { get; set; } = 1;
        public double Dimasz { get; set; } = 2.5;
        public ObjectId Dimblk { get; set; }
        public Colors.Color Dimclrt { get; set; } = Colors.Color.FromColorIndex(Colors.ColorMethod.ByBlock, 0);
        public int Dimdec { get; set; } = 4;
        public double Dimdle { get; set; }
        public double Dimdli { get; set; } = 3.75;
        public char Dimdsep { get; set; } = '.';
        public double Dimexe { get; set; } = 1.25;
        public double Dimexo { get; set; } = 0.625;
        public double Dimgap { get; set; } = 0.625;
        public int Dimtad { get; set; }
        public bool Dimtih { get; set; } = true;
        public bool Dimtix { get; set; }
        public bool Dimtofl { get; set; }
        public bool Dimtoh { get; set; } = true;
        public int Dimtmove { get; set; }
        public double Dimtxt { get; set; } = 2.5;
        public bool Dimupt { get; set; }
        public ObjectId Dimtxsty { get; set; }

        internal override string Kind => "DIMSTYLE";
    }

    public class BlockTableRecord : SymbolTableRecord, IEnumerable<ObjectId>
    {
        public const string ModelSpace = "*Model_Space";
        public const string PaperSpace = "*Paper_Space";

        internal List<ObjectId> entities = new List<ObjectId>();

        public Point3d Origin { get; set; }

        Layout layout;

        /// <summary>The layout of a layout block (made on first use), else null.</summary>
        public ObjectId LayoutId
        {
            get
            {
                if (!IsLayout) return ObjectId.Null;
                if (layout == null) db.Register(layout = new Layout(this));
                return layout.ObjectId;
            }
        }

        public bool IsLayout => Name.StartsWith("*Model_Space", StringComparison.OrdinalIgnoreCase) || Name.StartsWith("*Paper_Space", StringComparison.OrdinalIgnoreCase);

        public ObjectId AppendEntity(Entity entity)
        {
            db.TransactionManager.Touch(this);
            if (!entity.layerSet) entity.Layer = ((SymbolTableRecord)db.Clayer.obj).Name;
            ObjectId eid = db.Register(entity);
            entity.owner = id;
            entities.Add(eid);
            entity.Appended();
            return eid;
        }

        internal IEnumerable<Entity> Entities => entities.Where(e => !e.IsErased && e.obj.db == db).Select(e => (Entity)e.obj);

        public IEnumerator<ObjectId> GetEnumerator() => Entities.Select(e => e.ObjectId).ToList().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        internal override string Kind => "BLOCK";

        internal override void Save(DrawingFields f)
        {
            base.Save(f);
            f.Set("base", Origin.Text);
        }

        internal override void Load(DrawingFields f)
        {
            base.Load(f);
            Origin = f.Point("base");
        }
    }
}
