/*
 * Creates, loads, reloads and unloads a partial AutoCAD customization file named ixderian.cuix in
 * a given install folder. The bm command writes this file with one pull-down menu of seven command
 * macros, but only when the file is not already there. The load, reload and unload methods open
 * the main customization file named by the MENUNAME system variable. They check its list of
 * partial files for the same path, then call the application's partial-menu load or unload.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Customization;
using Autodesk.AutoCAD.EditorInput;

namespace ixderia
{
    /// <summary>
    /// Builds, loads and unloads the add-in's partial menu file ixderian.cuix, kept in the
    /// install folder (dbconn.ExePath).
    /// </summary>
    public class BuildMenuCUI_ap
    {
        String ExePath = "C:\\ixderia\\BinA\\";
        public void Initialize()
        {

        }  
        public void Terminate()
        {
        }


        [CommandMethod("bm")] // 메뉴 생성! 2023-01-05
        public void BuildMenuCUI1()
        {
            // Path.Combine adds a separator when ExePath has no trailing one. The load and unload
            // methods below join the strings directly instead.
            string acadLocalPath = dbconn.ExePath;
            string cuiFileLocalPath = System.IO.Path.Combine(acadLocalPath, "ixderian.cuix");
            string cuiFileRootPath = Path.Combine(acadLocalPath, "ixderian.cuix");
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;

            // AutoCAD-menu name
            string menuFileName1 = Application.GetSystemVariable("MENUNAME")?.ToString();

            // check existance of CUIX-file
            if (System.IO.File.Exists(cuiFileLocalPath))
            {
                // An existing file is never overwritten, so the menu is written only when the file
                // is absent.
                ed.WriteMessage("\nCustomization file \"" + cuiFileLocalPath + "\" exists - loading it.");
                return;
            }
            ed.WriteMessage("\nCustomization file \"" + cuiFileLocalPath + "\" does not exist - building it.");
            // define new CUIX file
            CustomizationSection cs = new CustomizationSection();
            // define menugroup-name
            cs.MenuGroupName = "SASAC오토플롯";
            // define macrogroup for commands
            MacroGroup mg = new MacroGroup("SASAC오토플롯", cs.MenuGroup);
            // Each macro takes the group, a display name, the command string and an element ID.
            // The ^C^C prefix cancels any running command twice before the named command starts.
            MenuMacro mm1 = new MenuMacro(mg, "BelbeLor", "^C^Cbelbelor", "ID_belbelor");
            MenuMacro mm2 = new MenuMacro(mg, "ApUpdate", "^C^Cappdate", "ID_apupdate");
            // The separator item reuses the belbelor macro, so picking it runs that command.
            MenuMacro mm3 = new MenuMacro(mg, "--", "^C^Cbelbelor", "ID_UNDERLINE1");
            MenuMacro mm4 = new MenuMacro(mg, "DWG분리", "^C^Cap_dwg", "ID_ap_dwg");
            MenuMacro mm5 = new MenuMacro(mg, "PDF생성", "^C^Cap_pdf", "ID_p_pdf");
            MenuMacro mm6 = new MenuMacro(mg, "PRINT출력", "^C^Cap_print", "ID_ap_print");
            MenuMacro mm7 = new MenuMacro(mg, "도움말", "^C^Cap_help", "ID_ap_help");



            // define list with only one element for AutoCAD's top-menu-string
            var pmNames = new StringCollection
            { "POP15" };
            // Define MenuPopup
            
            PopMenu pm = new PopMenu("SASAC오토플롯", pmNames, "ID_MyPop1", cs.MenuGroup);
            // Define MenuItem holding our new set of commands
            PopMenuItem pi1 = new PopMenuItem(mm1, "BelbeLor", pm, -1);
            // Index -1 appends each item after the ones before it, so the menu follows the order
            // of these lines. The label shown comes from the item name, which may differ from the
            // macro name, as appdate and ApUpdate do here.
            PopMenuItem pi2 = new PopMenuItem(mm2, "appdate", pm, -1);
            PopMenuItem pi3 = new PopMenuItem(mm3, "--", pm, -1);
            PopMenuItem pi4 = new PopMenuItem(mm4, "DWG분리", pm, -1);
            PopMenuItem pi5 = new PopMenuItem(mm5, "PDF생성", pm, -1);
            PopMenuItem pi6 = new PopMenuItem(mm6, "PRINT출력", pm, -1);
            PopMenuItem pi7 = new PopMenuItem(mm7, "도움말", pm, -1);


            // save CUIX-file.
            cs.SaveAs(cuiFileLocalPath);
        }
        /// <summary>
        /// The bml command loads from the install folder, while the overload below accepts any
        /// folder.
        /// </summary>
        [CommandMethod("bml")]
        public void BuildMenuCUI_load()
        {
            BuildMenuCUI_load(dbconn.ExePath);
        }
        /// <summary>
        /// Exepath_ must end with a path separator, because the file name is appended by plain
        /// concatenation: "D:\app\" gives "D:\app\ixderian.cuix", but "D:\app" gives
        /// "D:\appixderian.cuix".
        /// </summary>
        public void BuildMenuCUI_load(String Exepath_)
        {
            string acadLocalPath = Exepath_;
            string cuiFileLocalPath = acadLocalPath + "ixderian.cuix";

            Document doc = Application.DocumentManager.MdiActiveDocument;
            if (doc == null) return;
            Editor ed = doc.Editor;
            string menuFileName1 = Application.GetSystemVariable("MENUNAME")?.ToString();
            // MENUNAME gives the main menu file without its extension, so ".cuix" is appended to
            // open that customization section.
            CustomizationSection cs = new CustomizationSection(menuFileName1 + ".cuix");
            bool Exists = false;
            foreach (string value in cs.PartialCuiFiles)
            {
                    // Entries are compared with the path in any case, so a listed entry is not
                    // loaded again.
                    if (value.Equals(cuiFileLocalPath, StringComparison.OrdinalIgnoreCase))
                    {
                        Exists = true;
                    }
            }
            // 중복해서 로딩되면 메뉴가 중복되서 나타나기때문에 ---
            if (Exists == false)
            {
                // The menu is loaded only when no listed entry matched, so repeated bml calls do
                // not add a second copy of the same menu.
                Application.LoadPartialMenu(cuiFileLocalPath.ToLower());
            }


        }
        /// <summary>
        /// Forces a reload. A listed file is unloaded and loaded again so that later edits to it on
        /// disk take effect; an unlisted file is simply loaded.
        /// </summary>
        public void BuildMenuCUI_loadall(String Exepath_)
        {
            string acadLocalPath = Exepath_;
            string cuiFileLocalPath = acadLocalPath + "ixderian.cuix";
            Document doc = Application.DocumentManager.MdiActiveDocument;
            if (doc == null) return;
            Editor ed = doc.Editor;
            string menuFileName1 = Application.GetSystemVariable("MENUNAME")?.ToString();
            CustomizationSection cs = new CustomizationSection(menuFileName1 + ".cuix");
            bool Exists = false;
            foreach (string value in cs.PartialCuiFiles)
            {
                if (value.Equals(cuiFileLocalPath, StringComparison.OrdinalIgnoreCase))
                {
                    Exists = true;
                }
            }
            if (Exists == true)
            {
                Application.UnloadPartialMenu(cuiFileLocalPath.ToLower());
                Application.LoadPartialMenu(cuiFileLocalPath.ToLower());
            }
            else
            {
                Application.LoadPartialMenu(cuiFileLocalPath.ToLower());
            }


        }
        /// <summary>
        /// Unloads the menu whether or not it appears in the partial list, using the same
        /// lowercased, concatenated path as the load methods.
        /// </summary>
        public void UnBuildMenuCUI(String Exepath_)
        {
            string acadLocalPath = Exepath_;
            string cuiFileLocalPath = acadLocalPath + "ixderian.cuix";

            Document doc = Application.DocumentManager.MdiActiveDocument;
            if (doc == null) return;
            Editor ed = doc.Editor; 
            string menuFileName1 = Application.GetSystemVariable("MENUNAME")?.ToString();
            CustomizationSection cs = new CustomizationSection(menuFileName1 + ".cuix");
            foreach (string value in cs.PartialCuiFiles)
            {
                if (value.Equals(cuiFileLocalPath.ToLower()))
                {

                }
            }
            
            Application.UnloadPartialMenu(cuiFileLocalPath.ToLower());
        }

    }
}
