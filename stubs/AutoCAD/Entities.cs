// Stand-in for AutoCAD (not rebuilt here): the entities a drawing holds, each with its own
// geometry and properties, and the geometry computed for real (lengths, areas, extents, moves).
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public abstract class Entity : DBObject
    {
        string layer = "0";
        internal bool layerSet;
        Color color = Color.FromColorIndex(ColorMethod.ByLayer, 256);
        string linetype = "ByLayer";
        bool visible = true;

        public string Layer { get => layer; set { layer = value; layerSet = true; } }

        public Color Color => color;
        public int ColorIndex { get => color.ColorIndex; set => color = Color.FromColorIndex(ColorMethod.ByAci, (short)value); }
        public string Linetype { get => linetype; set => linetype = value; }

        public bool Visible { get => visible; set => visible = value; }
        public LineWeight LineWeight { get; } = LineWeight.ByLayer;
        public double LinetypeScale { get; set; } = 1;

        // Xdata: each application's values, headed by its 1001 name.
        List<TypedValue> xdata = new List<TypedValue>();

        /// <summary>Setting xdata replaces the groups of the applications it names.</summary>
        public ResultBuffer XData
        {
            get => xdata.Count == 0 ? null : new ResultBuffer(xdata.ToArray());
            set
            {
                var apps = value.values.Where(v => v.TypeCode == 1001).Select(v => (string)v.Value).ToList();
                xdata = Groups().Where(g => !apps.Contains((string)g[0].Value)).SelectMany(g => g).Concat(value.values).ToList();
            }
        }

        public ResultBuffer GetXDataForApplication(string applicationName)
        {
            List<TypedValue> group = Groups().FirstOrDefault(g => string.Equals((string)g[0].Value, applicationName, StringComparison.OrdinalIgnoreCase));
            return group == null ? null : new ResultBuffer(group.ToArray());
        }

        IEnumerable<List<TypedValue>> Groups()
        {
            List<TypedValue> group = null;
            foreach (TypedValue v in xdata)
            {
                if (v.TypeCode == 1001)
                {
                    if (group != null) yield return group;
                    group = new List<TypedValue>();
                }
                group?.Add(v);
            }
            if (group != null) yield return group;
        }

        List<HyperLink> hyperlinks = new List<HyperLink>();
        public HyperLinkCollection Hyperlinks => new HyperLinkCollection(hyperlinks);
        public ObjectId BlockId => owner;

        public void SetDatabaseDefaults() => SetDatabaseDefaults(HostApplicationServices.WorkingDatabase);

        public void SetDatabaseDefaults(Database database)
        {
            layer = ((SymbolTableRecord)database.Clayer.obj).Name;
            layerSet = true;
            color = Color.FromColorIndex(ColorMethod.ByLayer, 256);
            linetype = "ByLayer";
        }

        /// <summary>The points that span the entity, for its extents.</summary>
        internal abstract IEnumerable<Point3d> Points { get; }

        public virtual Extents3d GeometricExtents
        {
            get
            {
                var pts = Points.ToList();
                var e = new Extents3d(pts[0], pts[0]);
                foreach (Point3d p in pts) e.AddPoint(p);
                return e;
            }
        }

        public override Extents3d? Bounds => GeometricExtents;

        public abstract void TransformBy(Matrix3d m);

        /// <summary>Called once the entity has joined a drawing, for the objects it owns.</summary>
        internal virtual void Appended() { }

        /// <summary>
        /// The points where this entity meets the other, each taken as its straight segments and
        /// circles; the Intersect option says which of the two may be extended (lines only).
        /// </summary>
        public void IntersectWith(Entity entityPointer, Intersect intersectType, Point3dCollection points, IntPtr thisGraphicSystemMarker, IntPtr otherGraphicSystemMarker)
        {
            bool extendThis = intersectType == Intersect.ExtendThis || intersectType == Intersect.ExtendBoth;
            bool extendOther = intersectType == Intersect.ExtendArgument || intersectType == Intersect.ExtendBoth;
            foreach (var a in Segments)
                foreach (var b in entityPointer.Segments)
                {
                    Point3d? p = Geometry2d.LineLine(a.Item1, a.Item2, b.Item1, b.Item2, extendThis && this is Line, extendOther && entityPointer is Line);
                    if (p.HasValue && !points.Any(q => q.IsEqualTo(p.Value))) points.Add(p.Value);
                }
        }

        /// <summary>The entity as straight segments, for intersections.</summary>
        internal virtual IEnumerable<Tuple<Point3d, Point3d>> Segments
        {
            get
            {
                var pts = Points.ToList();
                for (int i = 0; i + 1 < pts.Count; i++) yield return Tuple.Create(pts[i], pts[i + 1]);
            }
        }

        public virtual void Explode(DBObjectCollection entitySet) => throw new Runtime.Exception(Runtime.ErrorStatus.NotApplicable);

        /// <summary>A copy that belongs to no database.</summary>
        public object Clone()
        {
            var e = (Entity)Snapshot();
            e.db = null;
            e.id = ObjectId.Null;
            e.owner = ObjectId.Null;
            e.Handle = new Handle(0);
            return e;
        }

        internal override void Save(DrawingFields f)
        {
            f.Set("layer", layer);
            f.Set("color", color.ToString());
            f.Set("linetype", linetype);
            if (!visible) f.Set("visible", "0");
        }

        internal override void Load(DrawingFields f)
        {
            layer = f.Get("layer", "0");
            layerSet = true;
            string c = f.Get("color", "BYLAYER");
            color = Color.FromColorIndex(ColorMethod.ByAci, c == "BYLAYER" ? (short)256 : c == "BYBLOCK" ? (short)0 : short.Parse(c));
            linetype = f.Get("linetype", "ByLayer");
            visible = f.Get("visible", "1") == "1";
        }
    }

    public enum LineWeight { ByLayer = -1 }

    public class HyperLink
    {
        public string Name { get; set; } = "";
        public string Description { get; set; } = "";
    }

    /// <summary>An entity's hyperlinks; adding one adds it to the entity.</summary>
    public class HyperLinkCollection
    {
        readonly List<HyperLink> links;
        internal HyperLinkCollection(List<HyperLink> links) { this.links = links; }
        public int Count => links.Count;
        public HyperLink this[int index] => links[index];
        public void Add(HyperLink link) => links.Add(link);
    }

    public enum Intersect { ExtendThis = 1, ExtendArgument, ExtendBoth }

    internal static class Geometry2d
    {
        /// <summary>The angle (radians) that a direction at the point has after the transformation.</summary>
        public static double Turned(Matrix3d m, Point3d at, double angle)
        {
            Point3d p = m.Apply(at), dir = m.Apply(at + new Vector3d(Math.Cos(angle), Math.Sin(angle), 0));
            return Math.Atan2(dir.Y - p.Y, dir.X - p.X);
        }

        /// <summary>The area of a closed outline in plan (shoelace).</summary>
        public static double Area(List<Point3d> p)
        {
            double a = 0;
            for (int i = 0; i < p.Count; i++) a += p[i].X * p[(i + 1) % p.Count].Y - p[(i + 1) % p.Count].X * p[i].Y;
            return Math.Abs(a) / 2;
        }

        /// <summary>Where segment a1-a2 meets segment b1-b2 in plan; a segment may be taken as its whole line.</summary>
        public static Point3d? LineLine(Point3d a1, Point3d a2, Point3d b1, Point3d b2, bool extendA, bool extendB)
        {
            double d = (a2.X - a1.X) * (b2.Y - b1.Y) - (a2.Y - a1.Y) * (b2.X - b1.X);
            if (Math.Abs(d) < 1e-12) return null;
            double t = ((b1.X - a1.X) * (b2.Y - b1.Y) - (b1.Y - a1.Y) * (b2.X - b1.X)) / d;
            double u = ((b1.X - a1.X) * (a2.Y - a1.Y) - (b1.Y - a1.Y) * (a2.X - a1.X)) / d;
            const double eps = 1e-9;
            if (!extendA && (t < -eps || t > 1 + eps)) return null;
            if (!extendB && (u < -eps || u > 1 + eps)) return null;
            return new Point3d(a1.X + t * (a2.X - a1.X), a1.Y + t * (a2.Y - a1.Y), a1.Z + t * (a2.Z - a1.Z));
        }
    }

    public abstract class Curve : Entity
    {
        public virtual Point3d StartPoint { get; set; }
        public virtual Point3d EndPoint { get; set; }
    }

    public class Line : Curve
    {
        Point3d start, end;

        public Line() { }
        public Line(Point3d start, Point3d end) { this.start = start; this.end = end; }

        public override Point3d StartPoint { get => start; set => start = value; }
        public override Point3d EndPoint { get => end; set => end = value; }
        public double Length => start.DistanceTo(end);

        public double Angle
        {
            get
            {
                double a = Math.Atan2(end.Y - start.Y, end.X - start.X);
                return a < 0 ? a + 2 * Math.PI : a;
            }
        }

        internal override IEnumerable<Point3d> Points => new[] { start, end };

        public override void TransformBy(Matrix3d m)
        {
            start = m.Apply(start);
            end = m.Apply(end);
        }

        internal override void Save(DrawingFields f)
        {
            base.Save(f);
            f.Set("start", start.Text);
            f.Set("end", end.Text);
        }

        internal override void Load(DrawingFields f)
        {
            base.Load(f);
            start = f.Point("start");
            end = f.Point("end");
        }
    }

    public class Circle : Curve
    {
        Point3d center;
        double radius;

        public Circle() { }
        public Circle(Point3d center, Vector3d normal, double radius) { this.center = center; this.radius = radius; }

        public double Area => Math.PI * radius * radius;
        public override Point3d StartPoint { get => center + new Vector3d(radius, 0, 0); set { } }
        public override Point3d EndPoint { get => StartPoint; set { } }

        internal override IEnumerable<Point3d> Points => new[] { center - new Vector3d(radius, radius, 0), center + new Vector3d(radius, radius, 0) };

        public override void TransformBy(Matrix3d m)
        {
            center = m.Apply(center);
            radius *= m.ScaleFactor;
        }

        internal override void Save(DrawingFields f)
        {
            base.Save(f);
            f.Set("center", center.Text);
            f.Set("radius", Point3d.Num(radius));
        }

        internal override void Load(DrawingFields f)
        {
            base.Load(f);
            center = f.Point("center");
            radius = f.Num("radius", 0);
        }
    }

    public class Arc : Curve
    {
        Point3d center;
        double radius, startAngle, endAngle;

        public Point3d Center => center;
        public double Radius => radius;

        public double TotalAngle
        {
            get
            {
                double a = endAngle - startAngle;
                while (a <= 0) a += 2 * Math.PI;
                return a;
            }
        }

        /// <summary>The area between the arc and its chord.</summary>
        public double Area => radius * radius * (TotalAngle - Math.Sin(TotalAngle)) / 2;

        Point3d At(double a) => center + new Vector3d(radius * Math.Cos(a), radius * Math.Sin(a), 0);
        public override Point3d StartPoint { get => At(startAngle); set { } }
        public override Point3d EndPoint { get => At(endAngle); set { } }

        internal override IEnumerable<Point3d> Points => Enumerable.Range(0, 65).Select(i => At(startAngle + TotalAngle * i / 64));

        public override void TransformBy(Matrix3d m)
        {
            Point3d s = m.Apply(StartPoint), c = m.Apply(center);
            double turn = Math.Atan2(s.Y - c.Y, s.X - c.X) - startAngle;
            center = c;
            radius *= m.ScaleFactor;
            startAngle += turn;
            endAngle += turn;
        }

        internal override void Save(DrawingFields f)
        {
            base.Save(f);
            f.Set("center", center.Text);
            f.Set("radius", Point3d.Num(radius));
            f.Set("start", Point3d.Num(startAngle));
            f.Set("end", Point3d.Num(endAngle));
        }

        internal override void Load(DrawingFields f)
        {
            base.Load(f);
            center = f.Point("center");
            radius = f.Num("radius", 0);
            startAngle = f.Num("start", 0);
            endAngle = f.Num("end", 0);
        }
    }

    public class Polyline : Curve
    {
        // Each vertex: x, y, bulge, start width, end width.
        List<double[]> vertices = new List<double[]>();
        bool closed;
        double elevation;

        public Polyline() { }
        public Polyline(int vertices) { }

        public double Thickness { get; set; }

        public void AddVertexAt(int index, Point2d pt, double bulge, double startWidth, double endWidth) =>
            vertices.Insert(index, new[] { pt.X, pt.Y, bulge, startWidth, endWidth });

        public Point2d GetPoint2dAt(int index) => new Point2d(vertices[index][0], vertices[index][1]);
        public Point3d GetPoint3dAt(int index) => new Point3d(vertices[index][0], vertices[index][1], elevation);

        public override Point3d StartPoint { get => GetPoint3dAt(0); set { } }
        public override Point3d EndPoint { get => closed ? GetPoint3dAt(0) : GetPoint3dAt(vertices.Count - 1); set { } }

        IEnumerable<int> Segments => Enumerable.Range(0, closed ? vertices.Count : Math.Max(0, vertices.Count - 1));

        public double Area
        {
            get
            {
                double area = 0;
                for (int i = 0; i < vertices.Count; i++)
                {
                    Point2d a = GetPoint2dAt(i), b = GetPoint2dAt((i + 1) % vertices.Count);
                    area += a.X * b.Y - b.X * a.Y;
                }
                area /= 2;
                foreach (int i in Segments)
                {
                    double bulge = vertices[i][2];
                    if (bulge == 0) continue;
                    double chord = GetPoint2dAt(i).GetDistanceTo(GetPoint2dAt((i + 1) % vertices.Count));
                    double angle = 4 * Math.Atan(bulge), r = chord / (2 * Math.Sin(Math.Abs(angle) / 2));
                    area += Math.Sign(bulge) * r * r * (Math.Abs(angle) - Math.Sin(Math.Abs(angle))) / 2;
                }
                return Math.Abs(area);
            }
        }

        internal override IEnumerable<Point3d> Points => Enumerable.Range(0, vertices.Count).Select(GetPoint3dAt);

        public override void TransformBy(Matrix3d m)
        {
            vertices = vertices.Select(v =>
            {
                Point3d p = m.Apply(new Point3d(v[0], v[1], elevation));
                return new[] { p.X, p.Y, v[2], v[3], v[4] };
            }).ToList();
            elevation = m.Apply(new Point3d(0, 0, elevation)).Z;
        }

        internal override string Kind => "LWPOLYLINE";

        internal override void Save(DrawingFields f)
        {
            base.Save(f);
            f.Set("closed", closed ? "1" : "0");
            f.Set("elevation", Point3d.Num(elevation));
            f.Set("vertices", string.Join(" ", vertices.Select(v => string.Join(",", v.Select(Point3d.Num)))));
        }

        internal override void Load(DrawingFields f)
        {
            base.Load(f);
            closed = f.Get("closed", "0") == "1";
            elevation = f.Num("elevation", 0);
            vertices = f.Get("vertices", "").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(v => v.Split(',').Select(DrawingFields.Parse).Concat(new double[] { 0, 0, 0 }).Take(5).ToArray()).ToList();
        }
    }

    /// <summary>A vertex of a 3D polyline: a database object of its own.</summary>
    public class PolylineVertex3d : DBObject
    {
        public PolylineVertex3d(Point3d position) { Position = position; }
        public Point3d Position { get; set; }
    }

    /// <summary>A 3D polyline: its vertices are objects that the polyline owns.</summary>
    public class Polyline3d : Curve, IEnumerable<ObjectId>
    {
        List<PolylineVertex3d> vertices = new List<PolylineVertex3d>();
        bool closed;

        internal override void Appended()
        {
            foreach (PolylineVertex3d v in vertices)
            {
                db.Register(v);
                v.owner = id;
            }
        }

        public IEnumerator<ObjectId> GetEnumerator() => vertices.Select(v => v.ObjectId).ToList().GetEnumerator();
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();

        /// <summary>The area of the outline in plan.</summary>
        public double Area => Geometry2d.Area(Points.ToList());

        public override Point3d StartPoint { get => vertices[0].Position; set { } }
        public override Point3d EndPoint { get => vertices[vertices.Count - 1].Position; set { } }
        internal override IEnumerable<Point3d> Points => vertices.Select(v => v.Position);

        public override void TransformBy(Matrix3d m)
        {
            foreach (PolylineVertex3d v in vertices) v.Position = m.Apply(v.Position);
        }

        internal override string Kind => "POLYLINE";

        internal override void Save(DrawingFields f)
        {
            base.Save(f);
            f.Set("closed", closed ? "1" : "0");
            f.Set("vertices", string.Join(" ", vertices.Select(v => v.Position.Text)));
        }

        internal override void Load(DrawingFields f)
        {
            base.Load(f);
            closed = f.Get("closed", "0") == "1";
            vertices = f.Get("vertices", "").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(t => new PolylineVertex3d(Point3d.Parse(t))).ToList();
        }
    }

    /// <summary>An old-style 2D polyline, as drawings from older programs hold.</summary>
    public class Polyline2d : Curve
    {
        List<Point3d> vertices = new List<Point3d>();

        public double Area => Geometry2d.Area(vertices);
        internal override IEnumerable<Point3d> Points => vertices;

        public override void TransformBy(Matrix3d m) => vertices = vertices.Select(m.Apply).ToList();
    }

    public enum TextHorizontalMode { TextLeft = 0, TextCenter = 1, TextRight = 2, TextAlign = 3, TextMid = 4, TextFit = 5 }
    public enum TextVerticalMode { TextBase = 0, TextBottom = 1, TextVerticalMid = 2, TextTop = 3 }
    public enum AttachmentPoint
    {
        TopLeft = 1, TopCenter, TopRight, MiddleLeft, MiddleCenter, MiddleRight, BottomLeft, BottomCenter, BottomRight,
        BaseLeft = 20, BaseCenter, BaseRight, BaseAlign = 32, BottomAlign, MiddleAlign, TopAlign, BaseFit = 46, BottomFit, MiddleFit, TopFit,
        BaseMid = 62, BottomMid, MiddleMid, TopMid
    }

    public class DBText : Entity
    {
        Point3d position, alignment;
        string text = "", style = "Standard";
        double height = 2.5, rotation, widthFactor = 1;
        TextHorizontalMode hmode;
        TextVerticalMode vmode;

        public Point3d Position { get => position; set => position = value; }
        public Point3d AlignmentPoint { get => alignment; set => alignment = value; }
        public string TextString { get => text; set => text = value; }
        public double Height { get => height; set => height = value; }
        public double Rotation { get => rotation; set => rotation = value; }
        public double WidthFactor { get => widthFactor; set => widthFactor = value; }
        public TextHorizontalMode HorizontalMode { get => hmode; set => hmode = value; }
        public string TextStyleName => style;

        public ObjectId TextStyleId
        {
            get => db?.Record<TextStyleTableRecord>(db.TextStyleTableId, style)?.ObjectId ?? ObjectId.Null;
            set => style = ((SymbolTableRecord)value.obj).Name;
        }

        /// <summary>The justification as one value: its vertical row and horizontal place.</summary>
        public AttachmentPoint Justify
        {
            get
            {
                string v = vmode == TextVerticalMode.TextTop ? "Top" : vmode == TextVerticalMode.TextVerticalMid ? "Middle" : vmode == TextVerticalMode.TextBottom ? "Bottom" : "Base";
                string h = hmode == TextHorizontalMode.TextCenter ? "Center" : hmode == TextHorizontalMode.TextRight ? "Right" : hmode == TextHorizontalMode.TextMid ? "Mid"
                    : hmode == TextHorizontalMode.TextAlign ? "Align" : hmode == TextHorizontalMode.TextFit ? "Fit" : "Left";
                return (AttachmentPoint)Enum.Parse(typeof(AttachmentPoint), v + h);
            }
            set
            {
                string name = value.ToString();
                vmode = name.StartsWith("Top") ? TextVerticalMode.TextTop : name.StartsWith("Middle") ? TextVerticalMode.TextVerticalMid
                    : name.StartsWith("Bottom") ? TextVerticalMode.TextBottom : TextVerticalMode.TextBase;
                hmode = name.EndsWith("Center") ? TextHorizontalMode.TextCenter : name.EndsWith("Right") ? TextHorizontalMode.TextRight : name.EndsWith("Mid") ? TextHorizontalMode.TextMid
                    : name.EndsWith("Align") ? TextHorizontalMode.TextAlign : name.EndsWith("Fit") ? TextHorizontalMode.TextFit : TextHorizontalMode.TextLeft;
                if (hmode != TextHorizontalMode.TextLeft || vmode != TextVerticalMode.TextBase) alignment = position;
            }
        }

        /// <summary>Left to right from the insertion point, one height high.</summary>
        internal override IEnumerable<Point3d> Points
        {
            get
            {
                Point3d origin = hmode == TextHorizontalMode.TextLeft ? position : alignment;
                double width = text.Length * height * widthFactor;
                double shift = hmode == TextHorizontalMode.TextRight ? width : hmode == TextHorizontalMode.TextLeft ? 0 : width / 2;
                var along = new Vector3d(Math.Cos(rotation), Math.Sin(rotation), 0);
                var up = new Vector3d(-Math.Sin(rotation), Math.Cos(rotation), 0);
                Point3d start = origin - along * shift;
                return new[] { start, start + along * width, start + up * height, start + along * width + up * height };
            }
        }

        public override void TransformBy(Matrix3d m)
        {
            Point3d p = m.Apply(position);
            rotation = Geometry2d.Turned(m, position, rotation);
            height *= m.ScaleFactor;
            position = p;
            alignment = m.Apply(alignment);
        }

        internal override string Kind => "TEXT";

        internal override void Save(DrawingFields f)
        {
            base.Save(f);
            f.Set("position", position.Text);
            if (hmode != TextHorizontalMode.TextLeft || vmode != TextVerticalMode.TextBase)
            {
                f.Set("align", alignment.Text);
                f.Set("hmode", hmode.ToString());
                f.Set("vmode", vmode.ToString());
            }
            f.Set("height", Point3d.Num(height));
            f.Set("rotation", Point3d.Num(rotation));
            f.Set("style", style);
            f.Set("text", text);
        }

        internal override void Load(DrawingFields f)
        {
            base.Load(f);
            position = f.Point("position");
            alignment = f.Has("align") ? f.Point("align") : position;
            hmode = (TextHorizontalMode)Enum.Parse(typeof(TextHorizontalMode), f.Get("hmode", "TextLeft"));
            vmode = (TextVerticalMode)Enum.Parse(typeof(TextVerticalMode), f.Get("vmode", "TextBase"));
            height = f.Num("height", 2.5);
            rotation = f.Num("rotation", 0);
            style = f.Get("style", "Standard");
            text = f.Get("text", "");
        }
    }

    public class MText : Entity
    {
        Point3d location;
        string contents = "", style = "Standard";
        double height = 2.5, width, rotation;
        AttachmentPoint attachment = AttachmentPoint.TopLeft;

        public Point3d Location { get => location; set => location = value; }
        public string Contents { get => contents; set => contents = value; }
        public string Text => contents.Replace("\\P", "\n");
        public string TextStyleName => style;
        /// <summary>The height of the text's box: its lines one and a half text heights apart.</summary>
        public double Height => Text.Split('\n').Length * height * 1.5;
        public double TextHeight { get => height; set => height = value; }
        public AttachmentPoint Attachment { get => attachment; set => attachment = value; }

        public ObjectId TextStyleId
        {
            get => db?.Record<TextStyleTableRecord>(db.TextStyleTableId, style)?.ObjectId ?? ObjectId.Null;
            set => style = ((SymbolTableRecord)value.obj).Name;
        }

        internal override IEnumerable<Point3d> Points
        {
            get
            {
                string[] lines = Text.Split('\n');
                double w = Math.Max(width, lines.Max(l => l.Length) * height), h = lines.Length * height * 1.5;
                return new[] { location, location + new Vector3d(w, -h, 0) };
            }
        }

        public override void TransformBy(Matrix3d m)
        {
            location = m.Apply(location);
            height *= m.ScaleFactor;
        }

        internal override void Save(DrawingFields f)
        {
            base.Save(f);
            f.Set("location", location.Text);
            f.Set("height", Point3d.Num(height));
            f.Set("width", Point3d.Num(width));
            f.Set("rotation", Point3d.Num(rotation));
            f.Set("attachment", attachment.ToString());
            f.Set("style", style);
            f.Set("text", contents);
        }

        internal override void Load(DrawingFields f)
        {
            base.Load(f);
            location = f.Point("location");
            height = f.Num("height", 2.5);
            width = f.Num("width", 0);
            rotation = f.Num("rotation", 0);
            attachment = (AttachmentPoint)Enum.Parse(typeof(AttachmentPoint), f.Get("attachment", "TopLeft"));
            style = f.Get("style", "Standard");
            contents = f.Get("text", "");
        }
    }

    public class BlockReference : Entity
    {
        Point3d position;
        string block = "";
        Scale3d scale = new Scale3d(1);
        double rotation;

        ObjectId blockId;

        public BlockReference(Point3d position, ObjectId blockTableRecord)
        {
            this.position = position;
            blockId = blockTableRecord;
            if (!blockTableRecord.IsNull) block = ((BlockTableRecord)blockTableRecord.obj).Name;
        }

        /// <summary>The block's definition, also before the reference joins a drawing.</summary>
        BlockTableRecord Definition => db?.Record<BlockTableRecord>(db.BlockTableId, block) ?? (blockId.IsNull ? null : (BlockTableRecord)blockId.obj);

        public double Rotation { get => rotation; set => rotation = value; }
        public Scale3d ScaleFactors { get => scale; set => scale = value; }
        public string Name => block;
        public ObjectId BlockTableRecord => Definition?.ObjectId ?? ObjectId.Null;

        /// <summary>From the block's coordinates to the drawing's.</summary>
        public Matrix3d BlockTransform
        {
            get
            {
                Point3d origin = Definition?.Origin ?? Point3d.Origin;
                return Matrix3d.Displacement(position - Point3d.Origin) * Matrix3d.Rotation(rotation, Vector3d.ZAxis, Point3d.Origin)
                    * Matrix3d.Scaling(scale.X, Point3d.Origin) * Matrix3d.Displacement(Point3d.Origin - origin);
            }
        }

        /// <summary>Copies of the block's entities, placed where this reference shows them.</summary>
        public override void Explode(DBObjectCollection entitySet)
        {
            foreach (Entity e in Definition.Entities)
            {
                var copy = (Entity)e.Clone();
                copy.TransformBy(BlockTransform);
                entitySet.Add(copy);
            }
        }

        internal override IEnumerable<Point3d> Points
        {
            get
            {
                BlockTableRecord btr = Definition;
                if (btr == null || !btr.Entities.Any()) return new[] { position };
                var set = new DBObjectCollection();
                Explode(set);
                return set.Cast<Entity>().SelectMany(e => e.Points);
            }
        }

        public override void TransformBy(Matrix3d m)
        {
            Point3d p = m.Apply(position);
            rotation = Geometry2d.Turned(m, position, rotation);
            double f = m.ScaleFactor;
            scale = new Scale3d(scale.X * f, scale.Y * f, scale.Z * f);
            position = p;
        }

        internal override string Kind => "INSERT";

        internal override void Save(DrawingFields f)
        {
            base.Save(f);
            f.Set("block", block);
            f.Set("position", position.Text);
            f.Set("scale", new Point3d(scale.X, scale.Y, scale.Z).Text);
            f.Set("rotation", Point3d.Num(rotation));
        }

        internal override void Load(DrawingFields f)
        {
            base.Load(f);
            block = f.Get("block", "");
            position = f.Point("position");
            Point3d s = f.Has("scale") ? f.Point("scale") : new Point3d(1, 1, 1);
            scale = new Scale3d(s.X, s.Y, s.Z);
            rotation = f.Num("rotation", 0);
        }
    }

    public abstract class Dimension : Entity
    {
        string text = "", style = "Standard";
        Point3d textPosition;
        bool defaultPosition = true;
        double dimscale = 1;

        public string DimensionText { get => text; set => text = value; }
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
        public double Dimscale { get => dimscale; set => dimscale = value; }
        public string DimensionStyleName { get => style; set => style = value; }
        public bool UsingDefaultTextPosition { get => defaultPosition; set => defaultPosition = value; }
        public abstract double Measurement { get; }

        internal override string Kind => "DIMENSION";

        internal override void Save(DrawingFields f)
        {
            base.Save(f);
            f.Set("style", style);
            f.Set("text", text);
            f.Set("dimscale", Point3d.Num(dimscale));
            f.Set("dimtxt", Point3d.Num(Dimtxt));
            f.Set("dimdli", Point3d.Num(Dimdli));
            if (!defaultPosition) f.Set("textpos", textPosition.Text);
            f.Set("measurement", Point3d.Num(Measurement));
        }

        internal override void Load(DrawingFields f)
        {
            base.Load(f);
            style = f.Get("style", "Standard");
            text = f.Get("text", "");
            dimscale = f.Num("dimscale", 1);
            Dimtxt = f.Num("dimtxt", 2.5);
            Dimdli = f.Num("dimdli", 3.75);
            defaultPosition = !f.Has("textpos");
            if (!defaultPosition) textPosition = f.Point("textpos");
        }
    }

    public class RotatedDimension : Dimension
    {
        Point3d x1, x2, dimLine;
        double rotation;

        public RotatedDimension() { }

        public RotatedDimension(double rotation, Point3d xLine1Point, Point3d xLine2Point, Point3d dimLinePoint, string dimText, ObjectId dimStyle)
        {
            this.rotation = rotation;
            x1 = xLine1Point;
            x2 = xLine2Point;
            dimLine = dimLinePoint;
            DimensionText = dimText;
            if (!dimStyle.IsNull) DimensionStyleName = ((SymbolTableRecord)dimStyle.obj).Name;
        }

        /// <summary>The distance between the two points along the dimension's direction.</summary>
        public override double Measurement => Math.Abs((x2 - x1).DotProduct(new Vector3d(Math.Cos(rotation), Math.Sin(rotation), 0)));

        internal override IEnumerable<Point3d> Points => new[] { x1, x2, dimLine };

        public override void TransformBy(Matrix3d m)
        {
            Point3d p = m.Apply(x1);
            rotation = Geometry2d.Turned(m, x1, rotation);
            x1 = p;
            x2 = m.Apply(x2);
            dimLine = m.Apply(dimLine);
        }

        internal override void Save(DrawingFields f)
        {
            f.Set("dimtype", "rotated");
            f.Set("rotation", Point3d.Num(rotation));
            f.Set("xline1", x1.Text);
            f.Set("xline2", x2.Text);
            f.Set("dimline", dimLine.Text);
            base.Save(f);
        }

        internal override void Load(DrawingFields f)
        {
            base.Load(f);
            rotation = f.Num("rotation", 0);
            x1 = f.Point("xline1");
            x2 = f.Point("xline2");
            dimLine = f.Point("dimline");
        }
    }
}
