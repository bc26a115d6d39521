// Stand-in for AutoCAD (not rebuilt here): menus (Customization). A CustomizationSection keeps its
// menu group, macros and pop menus and saves and loads them as plain XML; the main menu's file
// (system variable MENUNAME + ".cuix") keeps the list of partial menu files, which
// Application.LoadPartialMenu and UnloadPartialMenu change.
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Autodesk.AutoCAD.Customization
{
    public class MenuGroup
    {
        internal readonly List<MacroGroup> macroGroups = new List<MacroGroup>();
        internal readonly List<PopMenu> popMenus = new List<PopMenu>();
        public string Name { get; set; } = "";
    }

    public class MacroGroup
    {
        internal readonly List<MenuMacro> macros = new List<MenuMacro>();

        public MacroGroup(string name, MenuGroup parent)
        {
            Name = name;
            parent.macroGroups.Add(this);
        }

        public string Name { get; }
    }

    public class MenuMacro
    {
        public MenuMacro(MacroGroup parent, string name, string command, string tag)
        {
            Name = name;
            Command = command;
            Tag = tag;
            parent.macros.Add(this);
        }

        public string Name { get; }
        public string Command { get; }
        public string Tag { get; }
    }

    public class PopMenu
    {
        internal readonly List<PopMenuItem> items = new List<PopMenuItem>();

        public PopMenu(string name, StringCollection aliases, string tag, MenuGroup parent)
        {
            Name = name;
            Aliases = aliases.Cast<string>().ToList();
            Tag = tag;
            parent.popMenus.Add(this);
        }

        public string Name { get; }
        public string Tag { get; }
        internal List<string> Aliases { get; }
    }

    public class PopMenuItem
    {
        /// <summary>An item of the pop menu: at index, or at its end for -1.</summary>
        public PopMenuItem(MenuMacro macro, string name, PopMenu parent, int index)
        {
            Macro = macro;
            Name = name;
            if (index < 0 || index > parent.items.Count) parent.items.Add(this);
            else parent.items.Insert(index, this);
        }

        public MenuMacro Macro { get; }
        public string Name { get; }
    }

    public class CustomizationSection
    {
        readonly List<string> partials = new List<string>();
        readonly string fileName;

        public CustomizationSection() { MenuGroup = new MenuGroup(); }

        /// <summary>Loads the file; a missing file gives an empty section of that name.</summary>
        public CustomizationSection(string cuiFile) : this()
        {
            fileName = cuiFile;
            if (!File.Exists(cuiFile)) return;
            XElement root = XElement.Load(cuiFile);
            MenuGroupName = (string)root.Attribute("MenuGroupName") ?? "";
            partials.AddRange(root.Elements("PartialCuiFile").Select(e => e.Value));
            foreach (XElement g in root.Elements("MacroGroup"))
            {
                var group = new MacroGroup((string)g.Attribute("Name"), MenuGroup);
                foreach (XElement m in g.Elements("MenuMacro")) new MenuMacro(group, (string)m.Attribute("Name"), (string)m.Attribute("Command"), (string)m.Attribute("Tag"));
            }
            var macros = MenuGroup.macroGroups.SelectMany(g => g.macros).ToList();
            foreach (XElement p in root.Elements("PopMenu"))
            {
                var aliases = new StringCollection();
                aliases.AddRange(((string)p.Attribute("Aliases") ?? "").Split(new[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries));
                var pop = new PopMenu((string)p.Attribute("Name"), aliases, (string)p.Attribute("Tag"), MenuGroup);
                foreach (XElement i in p.Elements("PopMenuItem")) new PopMenuItem(macros.FirstOrDefault(m => m.Tag == (string)i.Attribute("Macro")), (string)i.Attribute("Name"), pop, -1);
            }
        }

        public string MenuGroupName { get => MenuGroup.Name; set => MenuGroup.Name = value; }
        public MenuGroup MenuGroup { get; }
        public IEnumerable<string> PartialCuiFiles => partials;

        public bool SaveAs(string fileName)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(fileName)));
            new XElement("CustomizationSection", new XAttribute("MenuGroupName", MenuGroupName),
                partials.Select(p => new XElement("PartialCuiFile", p)),
                MenuGroup.macroGroups.Select(g => new XElement("MacroGroup", new XAttribute("Name", g.Name),
                    g.macros.Select(m => new XElement("MenuMacro", new XAttribute("Name", m.Name), new XAttribute("Command", m.Command), new XAttribute("Tag", m.Tag))))),
                MenuGroup.popMenus.Select(p => new XElement("PopMenu", new XAttribute("Name", p.Name), new XAttribute("Tag", p.Tag), new XAttribute("Aliases", string.Join(",", p.Aliases)),
                    p.items.Select(i => new XElement("PopMenuItem", new XAttribute("Name", i.Name), new XAttribute("Macro", i.Macro?.Tag ?? "")))))).Save(fileName);
            return true;
        }

        /// <summary>Adds or removes a partial file in the main menu's list and saves it.</summary>
        internal static void ChangePartial(string partial, bool load)
        {
            string main = ApplicationServices.Application.GetSystemVariable("MENUNAME") + ".cuix";
            var section = new CustomizationSection(main);
            section.partials.RemoveAll(p => p == partial);
            if (load) section.partials.Add(partial);
            section.SaveAs(main);
        }
    }
}
