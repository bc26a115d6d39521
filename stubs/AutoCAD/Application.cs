// Stand-in for AutoCAD (not rebuilt here): the application, its documents and system variables.
// Alerts and messages go to the host's output; commands sent to the command line are queued for
// the host, which runs a plug-in command next and only echoes AutoCAD's own.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;

namespace Autodesk.AutoCAD.ApplicationServices
{
    /// <summary>What the host program gives the stand-in: its input and output and the command queue.</summary>
    public static class HostSession
    {
        public static TextReader Input { get; set; } = Console.In;
        public static TextWriter Output { get; set; } = Console.Out;

        /// <summary>Whether the last message left its line open (AutoCAD's messages start with "\n").</summary>
        public static bool LineOpen { get; internal set; }

        /// <summary>Command strings sent to the command line, for the host to run after the current command.</summary>
        public static Queue<string> Commands { get; } = new Queue<string>();

        /// <summary>Each object of the drawing by its handle, as one line of the drawing file format.</summary>
        public static Dictionary<string, string> Describe(Database db) =>
            db.Objects.Where(o => !o.IsErased && !(o is SymbolTable) && !(o is PlotSettings)).ToDictionary(o => o.Handle.ToString(), DrawingFile.Line);

        /// <summary>Writes a line of its own, after closing a line a message left open.</summary>
        public static void WriteLine(string text)
        {
            EndLine();
            Output.WriteLine(text);
        }

        /// <summary>Closes a line a message left open.</summary>
        public static void EndLine()
        {
            if (LineOpen) Output.WriteLine();
            LineOpen = false;
        }

        /// <summary>The next line of input; null at its end.</summary>
        internal static string ReadLine() => Input.ReadLine();
    }

    public static class Application
    {
        static readonly Dictionary<string, object> variables = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase)
        {
            { "CMDINPUTHISTORYMAX", (short)20 }, { "ORTHOMODE", (short)0 }, { "OSMODE", (short)4133 }, { "FILEDIA", (short)1 },
            { "CMDECHO", (short)1 }, { "BACKGROUNDPLOT", (short)2 },
            { "MENUNAME", Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "acad-standin", "acad") }, { "DIMSCALE", 1.0 }, { "TEXTSIZE", 2.5 }, { "LTSCALE", 1.0 }, { "PICKFIRST", (short)1 },
        };

        public static DocumentCollection DocumentManager { get; } = new DocumentCollection();

        /// <summary>The version the stand-in answers for: AutoCAD 2024.</summary>
        public static Version Version { get; } = new Version(24, 3);

        public static void ShowAlertDialog(string message) => HostSession.WriteLine("** ALERT: " + message);

        /// <summary>Loads a partial menu: the main menu's list of partial files gains it.</summary>
        public static bool LoadPartialMenu(string file)
        {
            Customization.CustomizationSection.ChangePartial(file, true);
            HostSession.WriteLine("Menu loaded: " + file);
            return true;
        }

        public static bool UnloadPartialMenu(string file)
        {
            Customization.CustomizationSection.ChangePartial(file, false);
            HostSession.WriteLine("Menu unloaded: " + file);
            return true;
        }

        public static object GetSystemVariable(string name)
        {
            Database db = DocumentManager.MdiActiveDocument?.Database;
            if (name.Equals("CLAYER", StringComparison.OrdinalIgnoreCase) && db != null) return ((SymbolTableRecord)db.Clayer.obj).Name;
            if (!variables.TryGetValue(name, out object value)) throw new Runtime.Exception(Runtime.ErrorStatus.InvalidInput);
            return value;
        }

        public static void SetSystemVariable(string name, object value)
        {
            Database db = DocumentManager.MdiActiveDocument?.Database;
            if (name.Equals("CLAYER", StringComparison.OrdinalIgnoreCase) && db != null) db.Clayer = ((LayerTable)db.LayerTableId.obj)[(string)value];
            else variables[name] = value;
        }
    }

    public class DocumentCollection
    {
        readonly List<Document> documents = new List<Document>();
        Document active;

        public Document MdiActiveDocument
        {
            get => active;
            set
            {
                if (!documents.Contains(value)) documents.Add(value);
                active = value;
            }
        }

        /// <summary>Runs the callback at once, as in the command context of the active document.</summary>
        public System.Threading.Tasks.Task ExecuteInCommandContextAsync(Func<object, System.Threading.Tasks.Task> callback, object data) => callback(data);

        /// <summary>Opens a drawing file (the stand-in's format) as a new document; the host makes it active.</summary>
        public Document Open(string fileName, bool forReadOnly) => Open(fileName);

        internal Document Open(string fileName)
        {
            var doc = new Document(DrawingFile.Read(fileName), fileName);
            documents.Add(doc);
            active = doc;
            return doc;
        }

        /// <summary>A new document on a new default drawing, made active.</summary>
        public Document Add(string templateFileName)
        {
            var doc = new Document(new Database(true, false), "Drawing" + (documents.Count + 1) + ".dwg");
            documents.Add(doc);
            active = doc;
            return doc;
        }
    }

    public class DocumentLock : IDisposable
    {
        public void Dispose() { }
    }

    public static class DocumentCollectionExtension
    {
        public static Document Open(this DocumentCollection docs, string fileName, bool forReadOnly) => docs.Open(fileName, forReadOnly);
    }

    public class Document
    {
        public Document(Database database, string name)
        {
            Database = database;
            Name = name;
            Editor = new Editor(this);
        }

        public Database Database { get; }
        public Editor Editor { get; }
        public string Name { get; }

        public DocumentLock LockDocument() => new DocumentLock();

        public TransactionManager TransactionManager => Database.TransactionManager;

        /// <summary>Queues the text for the command line; each word (ended by a space) is one input.</summary>
        public void SendStringToExecute(string command, bool activate, bool wrapUpInactiveDoc, bool echoCommand)
        {
            HostSession.WriteLine("Command: " + command.TrimEnd());
            foreach (string part in command.Split(new[] { ' ', '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries)) HostSession.Commands.Enqueue(part);
        }


    }
}

namespace Autodesk.AutoCAD.ApplicationServices.Core
{
    public static class Application
    {
        public static DocumentCollection DocumentManager => ApplicationServices.Application.DocumentManager;
        public static object GetSystemVariable(string name) => ApplicationServices.Application.GetSystemVariable(name);
        public static void SetSystemVariable(string name, object value) => ApplicationServices.Application.SetSystemVariable(name, value);
    }
}

namespace Autodesk.AutoCAD.DatabaseServices
{
    public class HostApplicationServices
    {
        public static Database WorkingDatabase => ApplicationServices.Application.DocumentManager.MdiActiveDocument?.Database;

        public static HostApplicationServices Current { get; } = new HostApplicationServices();

        /// <summary>The full path of a file: the drawing's own file, or the file itself where it exists.</summary>
        public string FindFile(string fileName, Database database, FindFileHint hint)
        {
            if (database != null && database.Filename.Length > 0 && System.IO.Path.GetFileName(database.Filename) == System.IO.Path.GetFileName(fileName)) return database.Filename;
            if (System.IO.File.Exists(fileName)) return System.IO.Path.GetFullPath(fileName);
            throw new Runtime.Exception(Runtime.ErrorStatus.FileNotFound);
        }
    }
}
