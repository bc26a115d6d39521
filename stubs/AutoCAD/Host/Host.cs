// Stand-in for AutoCAD's host program (not rebuilt here), the short example that does AutoCAD's
// part for a plug-in:
//   mono AcadHost.exe <plug-in dll> [drawing file]
// It loads the plug-in, creates each IExtensionApplication and calls Initialize, then reads standard
// input line by line: a command name runs that [CommandMethod] (one instance of its class per
// document, as AutoCAD does) and the next lines answer its prompts. After each command it prints what
// the command added, changed and erased. At the end of input it calls Terminate and exits.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Runtime;

namespace AcadHost
{
    public class Host
    {
        readonly Dictionary<string, MethodInfo> commands = new Dictionary<string, MethodInfo>(StringComparer.OrdinalIgnoreCase);
        readonly Dictionary<Tuple<Document, Type>, object> instances = new Dictionary<Tuple<Document, Type>, object>();
        readonly List<IExtensionApplication> applications = new List<IExtensionApplication>();
        readonly Assembly plugin;

        public Host(Assembly plugin)
        {
            this.plugin = plugin;
            foreach (Type t in plugin.GetTypes())
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                    foreach (CommandMethodAttribute c in m.GetCustomAttributes<CommandMethodAttribute>())
                        commands[c.GlobalName] = m;
        }

        public bool IsCommand(string name) => commands.ContainsKey(name);

        public void Initialize()
        {
            foreach (Type t in plugin.GetTypes().Where(t => typeof(IExtensionApplication).IsAssignableFrom(t) && !t.IsAbstract))
            {
                var app = (IExtensionApplication)Activator.CreateInstance(t);
                applications.Add(app);
                app.Initialize();
            }
        }

        public void Terminate()
        {
            foreach (IExtensionApplication app in applications) app.Terminate();
        }

        /// <summary>Runs the command, reports its changes, then runs the plug-in commands it queued.</summary>
        public void Run(string name)
        {
            HostSession.WriteLine("Command: " + name);
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Dictionary<string, string> before = HostSession.Describe(doc.Database);
            MethodInfo m = commands[name];
            try
            {
                object target = null;
                if (!m.IsStatic)
                {
                    var key = Tuple.Create(doc, m.DeclaringType);
                    if (!instances.TryGetValue(key, out target)) instances[key] = target = Activator.CreateInstance(m.DeclaringType, true);
                }
                m.Invoke(target, null);
            }
            catch (TargetInvocationException e)
            {
                HostSession.WriteLine("** Unhandled exception in " + name + ": " + e.InnerException);
            }
            HostSession.EndLine();
            Report(before, HostSession.Describe(doc.Database));
            if (Application.DocumentManager.MdiActiveDocument != doc) HostSession.WriteLine("Active drawing: " + Application.DocumentManager.MdiActiveDocument.Name);
            while (HostSession.Commands.Count > 0)
            {
                string next = HostSession.Commands.Dequeue();
                if (IsCommand(next)) Run(next);
            }
        }

        static void Report(Dictionary<string, string> before, Dictionary<string, string> after)
        {
            foreach (var a in after.Where(a => !before.ContainsKey(a.Key))) HostSession.WriteLine("added:   " + a.Value);
            foreach (var a in after.Where(a => before.ContainsKey(a.Key) && before[a.Key] != a.Value)) HostSession.WriteLine("changed: " + a.Value);
            foreach (var b in before.Where(b => !after.ContainsKey(b.Key))) HostSession.WriteLine("erased:  " + b.Value);
        }

        /// <summary>Runs each command named in the input until its end.</summary>
        public void Loop()
        {
            string line;
            while ((line = HostSession.Input.ReadLine()) != null)
            {
                string name = line.Trim();
                if (name.Length == 0 || name == "*cancel*") continue;
                if (IsCommand(name)) Run(name);
                else HostSession.WriteLine("Unknown command \"" + name.ToUpperInvariant() + "\".  Press F1 for help.");
            }
        }

        public static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: mono AcadHost.exe <plug-in dll> [drawing file]");
                return 2;
            }
            var host = new Host(Assembly.LoadFrom(args[0]));
            if (args.Length > 1) Application.DocumentManager.Open(args[1], false);
            else Application.DocumentManager.Add("acad.dwt");
            host.Initialize();
            host.Loop();
            host.Terminate();
            HostSession.EndLine();
            return 0;
        }
    }
}
