// Stand-in for AutoCAD (not rebuilt here): the editor's prompts read their answer from the host's
// input, one line each, and echo prompt and answer. "x,y" or "x,y,z" is a point; an entity's handle
// answers GetEntity; GetSelection takes "all", handles
// separated by spaces, a window "w x1,y1 x2,y2" or a crossing "c x1,y1 x2,y2"; text, numbers and
// keywords as typed. An empty line is Enter (PromptStatus.None), the line "*cancel*" is Esc.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.EditorInput
{
    public enum PromptStatus { OK = 5100, None = 5000, Cancel = -5002, Error = -5001, Keyword = -5005 }

    public class PromptResult
    {
        internal PromptResult(PromptStatus status, string text) { Status = status; StringResult = text; }
        public PromptStatus Status { get; }
        public string StringResult { get; }
    }

    public class PromptPointResult : PromptResult
    {
        internal PromptPointResult(PromptStatus status, string text, Point3d value) : base(status, text) { Value = value; }
        public Point3d Value { get; }
    }

    public class PromptEntityResult : PromptResult
    {
        internal PromptEntityResult(PromptStatus status, string text, ObjectId id) : base(status, text) { ObjectId = id; }
        public ObjectId ObjectId { get; }
    }

    public class PromptIntegerResult : PromptResult
    {
        internal PromptIntegerResult(PromptStatus status, string text, int value) : base(status, text) { Value = value; }
        public int Value { get; }
    }

    public class PromptSelectionResult
    {
        internal PromptSelectionResult(PromptStatus status, SelectionSet value) { Status = status; Value = value; }
        public PromptStatus Status { get; }
        public SelectionSet Value { get; }
    }

    /// <summary>What CommandAsync gives: awaiting it finishes at once, as the echoed command does.</summary>
    public class CommandResult : System.Runtime.CompilerServices.INotifyCompletion
    {
        public CommandResult GetAwaiter() => this;
        public bool IsCompleted => true;
        public void GetResult() { }
        public void OnCompleted(Action continuation) => continuation();
    }

    public class SelectionSet
    {
        readonly List<ObjectId> ids;
        internal SelectionSet(IEnumerable<ObjectId> ids) { this.ids = ids.ToList(); }
        public int Count => ids.Count;
        public ObjectId[] GetObjectIds() => ids.ToArray();
    }

    public class KeywordCollection
    {
        readonly List<string> items = new List<string>();
        public string Default { get; set; } = "";
        public void Add(string globalName) => items.Add(globalName);

        /// <summary>The keyword typed in full, or the one keyword that starts with what was typed.</summary>
        internal string Match(string answer)
        {
            string full = items.FirstOrDefault(k => k.Equals(answer, StringComparison.OrdinalIgnoreCase));
            if (full != null || answer.Length == 0) return full;
            var starts = items.Where(k => k.StartsWith(answer, StringComparison.OrdinalIgnoreCase)).ToList();
            return starts.Count == 1 ? starts[0] : null;
        }
    }

    public abstract class PromptOptions
    {
        protected PromptOptions(string message) { Message = message; }
        public string Message { get; set; }
        public KeywordCollection Keywords { get; } = new KeywordCollection();
        public bool AllowNone { get; set; }
        public bool AppendKeywordsToMessage { get; set; } = true;
        public void SetMessageAndKeywords(string messageAndKeywords, string globalKeywords)
        {
            Message = messageAndKeywords;
            foreach (string k in globalKeywords.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)) Keywords.Add(k);
        }
    }

    public class PromptPointOptions : PromptOptions
    {
        public PromptPointOptions(string message) : base(message) { }
        public Point3d BasePoint { get; set; }
        public bool UseBasePoint { get; set; }
        public bool AllowArbitraryInput { get; set; }
    }

    public class PromptCornerOptions : PromptPointOptions
    {
        public PromptCornerOptions(string message, Point3d basePoint) : base(message) { BasePoint = basePoint; UseBasePoint = true; }
    }

    public class PromptEntityOptions : PromptOptions
    {
        internal readonly List<Type> allowed = new List<Type>();
        internal string reject = "";
        public PromptEntityOptions(string message) : base(message) { }
        public void SetRejectMessage(string message) => reject = message;
        public void AddAllowedClass(Type type, bool exactMatch) => allowed.Add(type);
    }

    public class PromptStringOptions : PromptOptions
    {
        public PromptStringOptions(string message) : base(message) { }
        public bool AllowSpaces { get; set; }
    }

    public class PromptKeywordOptions : PromptOptions
    {
        public PromptKeywordOptions(string message) : base(message) { }
    }

    public class PromptIntegerOptions : PromptOptions
    {
        public PromptIntegerOptions(string message) : base(message) { }
        public int DefaultValue { get; set; }
        public bool UseDefaultValue { get; set; }
        public bool AllowNegative { get; set; } = true;
        public bool AllowZero { get; set; } = true;
    }

    public class PromptSelectionOptions
    {
        public string MessageForAdding { get; set; } = "Select objects: ";
        public string MessageForRemoval { get; set; } = "Remove objects: ";
        public bool PrepareOptionalDetails { get; set; }
    }

    /// <summary>DXF 0 entity type (comma lists, wildcards), 8 layer, 2 block name, 62 colour.</summary>
    public class SelectionFilter
    {
        readonly TypedValue[] values;
        public SelectionFilter(TypedValue[] values) { this.values = values; }

        internal bool Accepts(Entity e)
        {
            foreach (TypedValue v in values)
            {
                string text = Convert.ToString(v.Value, CultureInfo.InvariantCulture);
                switch (v.TypeCode)
                {
                    case 0: if (!Matches(e.Kind, text)) return false; break;
                    case 8: if (!Matches(e.Layer, text)) return false; break;
                    case 2: if (!(e is BlockReference b && Matches(b.Name, text))) return false; break;
                    case 62: if (e.ColorIndex != Convert.ToInt32(v.Value)) return false; break;
                }
            }
            return true;
        }

        static bool Matches(string value, string patterns) =>
            patterns.Split(',').Any(p => Regex.IsMatch(value, "^" + Regex.Escape(p.Trim()).Replace("\\*", ".*").Replace("\\?", ".") + "$", RegexOptions.IgnoreCase));
    }

    public class Editor
    {
        readonly Document document;

        internal Editor(Document document) { this.document = document; }

        public Document Document => document;
        public Matrix3d CurrentUserCoordinateSystem => Matrix3d.Identity;

        public void WriteMessage(string message) => WriteMessage(message, new object[0]);

        public void WriteMessage(string format, params object[] args)
        {
            string text = args.Length == 0 ? format : string.Format(format, args);
            // A leading "\n" starts a new line, unless the output already stands at one.
            if (text.StartsWith("\n"))
            {
                HostSession.EndLine();
                text = text.Substring(1);
            }
            HostSession.Output.Write(text);
            if (text.Length > 0) HostSession.LineOpen = !text.EndsWith("\n");
        }

        /// <summary>AutoCAD's own commands are only echoed; a plug-in command's name is queued for the host.</summary>
        public void Command(params object[] parameter)
        {
            HostSession.WriteLine("Command: " + string.Join(" ", parameter.Select(Word)));
            if (parameter.Length > 0) HostSession.Commands.Enqueue(Word(parameter[0]));
        }

        public CommandResult CommandAsync(params object[] parameter)
        {
            Command(parameter);
            return new CommandResult();
        }

        static string Word(object o) => o is Point3d p ? p.Text : o is SelectionSet s ? "(" + s.Count + " objects)" : Convert.ToString(o, CultureInfo.InvariantCulture);

        ViewTableRecord view = new ViewTableRecord { Width = 420, Height = 297, CenterPoint = new Point2d(210, 148.5) };

        /// <summary>A copy of the current view.</summary>
        public ViewTableRecord GetCurrentView() => Copy(view);

        public void SetCurrentView(ViewTableRecord value) => view = Copy(value);

        static ViewTableRecord Copy(ViewTableRecord v) => new ViewTableRecord { CenterPoint = v.CenterPoint, Width = v.Width, Height = v.Height };

        public void Regen() { }
        public void ApplyCurDwgLayerTableChanges() { }

        /// <summary>Echoes the prompt, reads the answer line and echoes it; null is Esc.</summary>
        string Ask(string message)
        {
            string answer = Echo(message);
            return answer == null || answer.Trim() == "*cancel*" ? null : answer.Trim();
        }

        static string Echo(string message)
        {
            string answer = HostSession.ReadLine();
            HostSession.WriteLine(message.TrimStart('\n') + " " + (answer ?? "*cancel*"));
            return answer;
        }

        public PromptPointResult GetPoint(string message) => GetPoint(new PromptPointOptions(message));

        public PromptPointResult GetPoint(PromptPointOptions options)
        {
            string a = Ask(options.Message);
            if (a == null) return new PromptPointResult(PromptStatus.Cancel, "", Point3d.Origin);
            if (a.Length == 0) return new PromptPointResult(PromptStatus.None, "", Point3d.Origin);
            string k = options.Keywords.Match(a);
            if (k != null) return new PromptPointResult(PromptStatus.Keyword, k, Point3d.Origin);
            return TryPoint(a, out Point3d p) ? new PromptPointResult(PromptStatus.OK, a, p) : new PromptPointResult(PromptStatus.Error, a, Point3d.Origin);
        }

        public PromptPointResult GetCorner(string message, Point3d basePoint) => GetPoint(new PromptCornerOptions(message, basePoint));
        public PromptPointResult GetCorner(PromptCornerOptions options) => GetPoint(options);

        static bool TryPoint(string text, out Point3d p)
        {
            try { p = Point3d.Parse(text); return true; }
            catch (FormatException) { p = Point3d.Origin; return false; }
            catch (IndexOutOfRangeException) { p = Point3d.Origin; return false; }
        }

        public PromptEntityResult GetEntity(PromptEntityOptions options)
        {
            string a = Ask(options.Message);
            if (a == null) return new PromptEntityResult(PromptStatus.Cancel, "", ObjectId.Null);
            if (a.Length == 0) return new PromptEntityResult(PromptStatus.None, "", ObjectId.Null);
            string k = options.Keywords.Match(a);
            if (k != null) return new PromptEntityResult(PromptStatus.Keyword, k, ObjectId.Null);
            Entity e = SpaceEntities().FirstOrDefault(x => x.Handle.ToString().Equals(a, StringComparison.OrdinalIgnoreCase));
            if (e == null || (options.allowed.Count > 0 && !options.allowed.Any(t => t.IsInstanceOfType(e))))
            {
                if (e != null) HostSession.WriteLine(options.reject.TrimStart('\n'));
                return new PromptEntityResult(PromptStatus.Error, a, ObjectId.Null);
            }
            return new PromptEntityResult(PromptStatus.OK, a, e.ObjectId);
        }

        public PromptResult GetString(PromptStringOptions options)
        {
            string answer = Echo(options.Message);
            if (answer == null || answer.Trim() == "*cancel*") return new PromptResult(PromptStatus.Cancel, "");
            return new PromptResult(PromptStatus.OK, options.AllowSpaces ? answer : answer.Split(' ')[0]);
        }

        public PromptResult GetKeywords(PromptKeywordOptions options)
        {
            string a = Ask(options.Message);
            if (a == null) return new PromptResult(PromptStatus.Cancel, "");
            if (a.Length == 0) return options.Keywords.Default.Length > 0 ? new PromptResult(PromptStatus.OK, options.Keywords.Default) : new PromptResult(PromptStatus.None, "");
            string k = options.Keywords.Match(a);
            return k != null ? new PromptResult(PromptStatus.OK, k) : new PromptResult(PromptStatus.Error, a);
        }

        public PromptIntegerResult GetInteger(PromptIntegerOptions options)
        {
            string a = Ask(options.Message);
            if (a == null) return new PromptIntegerResult(PromptStatus.Cancel, "", 0);
            if (a.Length == 0) return options.UseDefaultValue ? new PromptIntegerResult(PromptStatus.OK, "", options.DefaultValue) : new PromptIntegerResult(PromptStatus.None, "", 0);
            string k = options.Keywords.Match(a);
            if (k != null) return new PromptIntegerResult(PromptStatus.Keyword, k, 0);
            return int.TryParse(a, out int v) ? new PromptIntegerResult(PromptStatus.OK, a, v) : new PromptIntegerResult(PromptStatus.Error, a, 0);
        }

        /// <summary>The entities of the current space, as selections see them.</summary>
        IEnumerable<Entity> SpaceEntities() => ((BlockTableRecord)document.Database.CurrentSpaceId.obj).Entities;

        PromptSelectionResult Select(IEnumerable<Entity> found, SelectionFilter filter)
        {
            List<ObjectId> ids = found.Where(e => filter == null || filter.Accepts(e)).Select(e => e.ObjectId).ToList();
            return ids.Count == 0 ? new PromptSelectionResult(PromptStatus.Error, null) : new PromptSelectionResult(PromptStatus.OK, new SelectionSet(ids));
        }

        public PromptSelectionResult GetSelection() => GetSelection(new PromptSelectionOptions(), null);
        public PromptSelectionResult GetSelection(PromptSelectionOptions options) => GetSelection(options, null);

        public PromptSelectionResult GetSelection(PromptSelectionOptions options, SelectionFilter filter)
        {
            string a = Ask(options.MessageForAdding);
            if (a == null) return new PromptSelectionResult(PromptStatus.Cancel, null);
            string[] words = a.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return new PromptSelectionResult(PromptStatus.Error, null);
            if (words[0].Equals("all", StringComparison.OrdinalIgnoreCase)) return Select(SpaceEntities(), filter);
            if ((words[0] == "w" || words[0] == "c") && words.Length == 3 && TryPoint(words[1], out Point3d p1) && TryPoint(words[2], out Point3d p2))
                return Select(InWindow(p1, p2, words[0] == "c"), filter);
            return Select(SpaceEntities().Where(e => words.Any(w => w.Equals(e.Handle.ToString(), StringComparison.OrdinalIgnoreCase))), filter);
        }

        public PromptSelectionResult SelectAll() => Select(SpaceEntities(), null);
        public PromptSelectionResult SelectAll(SelectionFilter filter) => Select(SpaceEntities(), filter);
        public PromptSelectionResult SelectWindow(Point3d p1, Point3d p2) => Select(InWindow(p1, p2, false), null);
        public PromptSelectionResult SelectWindow(Point3d p1, Point3d p2, SelectionFilter filter) => Select(InWindow(p1, p2, false), filter);
        public PromptSelectionResult SelectCrossingWindow(Point3d p1, Point3d p2, SelectionFilter filter) => Select(InWindow(p1, p2, true), filter);

        public PromptSelectionResult SelectWindowPolygon(Point3dCollection polygon) => SelectWindowPolygon(polygon, null);
        public PromptSelectionResult SelectWindowPolygon(Point3dCollection polygon, SelectionFilter filter) => Select(InPolygon(polygon, false), filter);
        public PromptSelectionResult SelectCrossingPolygon(Point3dCollection polygon, SelectionFilter filter) => Select(InPolygon(polygon, true), filter);

        /// <summary>Inside: all corners of the entity's extents lie in the polygon; crossing: any corner does, or the polygon's first corner lies in the extents.</summary>
        IEnumerable<Entity> InPolygon(Point3dCollection polygon, bool crossing)
        {
            foreach (Entity e in SpaceEntities())
            {
                Extents3d x = e.GeometricExtents;
                var corners = new[] { x.MinPoint, x.MaxPoint, new Point3d(x.MinPoint.X, x.MaxPoint.Y, 0), new Point3d(x.MaxPoint.X, x.MinPoint.Y, 0) };
                bool all = corners.All(c => Inside(polygon, c)), any = corners.Any(c => Inside(polygon, c));
                bool holds = polygon.Any(p => p.X >= x.MinPoint.X && p.X <= x.MaxPoint.X && p.Y >= x.MinPoint.Y && p.Y <= x.MaxPoint.Y);
                if (crossing ? any || holds : all) yield return e;
            }
        }

        static bool Inside(Point3dCollection polygon, Point3d p)
        {
            bool inside = false;
            for (int i = 0, j = polygon.Count - 1; i < polygon.Count; j = i++)
                if ((polygon[i].Y > p.Y) != (polygon[j].Y > p.Y) &&
                    p.X <= (polygon[j].X - polygon[i].X) * (p.Y - polygon[i].Y) / (polygon[j].Y - polygon[i].Y) + polygon[i].X)
                    inside = !inside;
            return inside;
        }

        /// <summary>Inside: the entity's extents lie in the window; crossing: they overlap it.</summary>
        IEnumerable<Entity> InWindow(Point3d a, Point3d b, bool crossing)
        {
            double x1 = Math.Min(a.X, b.X), x2 = Math.Max(a.X, b.X), y1 = Math.Min(a.Y, b.Y), y2 = Math.Max(a.Y, b.Y);
            foreach (Entity e in SpaceEntities())
            {
                Extents3d x = e.GeometricExtents;
                bool inside = x.MinPoint.X >= x1 && x.MaxPoint.X <= x2 && x.MinPoint.Y >= y1 && x.MaxPoint.Y <= y2;
                bool overlaps = x.MinPoint.X <= x2 && x.MaxPoint.X >= x1 && x.MinPoint.Y <= y2 && x.MaxPoint.Y >= y1;
                if (crossing ? overlaps : inside) yield return e;
            }
        }
    }
}
