// Stand-in for AutoCAD (not rebuilt here): plotting is a device stand-in. Plot settings, layouts
// and the validator keep what the plug-in sets; for each page the plot engine writes a plain text
// file at the target file name (or prints it to the host's output when there is none) that names
// the layout, device, media, window, scale and rotation and lists the entities inside the window.
// A device is "None", AutoCAD's own "DWG To PDF.pc3", or a .pc3 file in the profile's
// PrinterConfigDir: a plain text file that lists the device's paper sizes (canonical media names),
// one a line. A paper that the device does not list is refused.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public enum PlotRotation { Degrees000, Degrees090, Degrees180, Degrees270 }
    public enum PlotPaperUnit { Millimeters = 1 }
    public enum PlotType { Extents = 1, Window = 4 }
    public enum StdScaleType { ScaleToFit = 0 }

    public struct Extents2d
    {
        public Extents2d(double minX, double minY, double maxX, double maxY) { MinPoint = new Point2d(minX, minY); MaxPoint = new Point2d(maxX, maxY); }
        public Point2d MinPoint { get; }
        public Point2d MaxPoint { get; }
    }

    public class CustomScale
    {
        public CustomScale(double numerator, double denominator) { Numerator = numerator; Denominator = denominator; }
        public double Numerator { get; }
        public double Denominator { get; }
    }

    public class PlotSettings : DBObject
    {
        public PlotSettings(bool modelType) { ModelType = modelType; }

        public bool ModelType { get; internal set; }
        public string PlotConfigurationName { get; internal set; } = "None";
        public string CanonicalMediaName { get; internal set; } = "";
        public PlotRotation PlotRotation { get; internal set; }
        public PlotPaperUnit PlotPaperUnits { get; internal set; } = PlotPaperUnit.Millimeters;
        public Point2d PlotOrigin { get; internal set; }
        public bool UseStandardScale { get; internal set; } = true;
        public StdScaleType StdScaleType { get; internal set; }
        public CustomScale CustomPrintScale { get; internal set; } = new CustomScale(1, 1);
        public PlotType PlotType { get; internal set; } = PlotType.Extents;
        public Extents2d PlotWindowArea { get; internal set; }
        public bool PlotCentered { get; internal set; }
        public string CurrentStyleSheet { get; internal set; } = "";
        public bool PrintLineweights { get; set; }

        /// <summary>The paper's width and height in millimetres, from the media name ("ISO A3 (420.00 x 297.00 MM)").</summary>
        public Point2d PlotPaperSize
        {
            get
            {
                var m = System.Text.RegularExpressions.Regex.Match(CanonicalMediaName, @"\(([\d.]+) x ([\d.]+)");
                return m.Success ? new Point2d(double.Parse(m.Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture), double.Parse(m.Groups[2].Value, System.Globalization.CultureInfo.InvariantCulture)) : new Point2d(210, 297);
            }
        }

        /// <summary>The printable margins: 5 mm on each side.</summary>
        public Extents2d PlotPaperMargins => new Extents2d(5, 5, 5, 5);

        public void CopyFrom(PlotSettings other)
        {
            ModelType = other.ModelType; PlotConfigurationName = other.PlotConfigurationName; CanonicalMediaName = other.CanonicalMediaName;
            PlotRotation = other.PlotRotation; PlotPaperUnits = other.PlotPaperUnits; PlotOrigin = other.PlotOrigin; UseStandardScale = other.UseStandardScale;
            StdScaleType = other.StdScaleType; CustomPrintScale = other.CustomPrintScale; PlotType = other.PlotType; PlotWindowArea = other.PlotWindowArea;
            PlotCentered = other.PlotCentered; CurrentStyleSheet = other.CurrentStyleSheet; PrintLineweights = other.PrintLineweights;
        }
    }

    /// <summary>A layout: the plot settings of a layout block (model space is "Model").</summary>
    public class Layout : PlotSettings
    {
        internal Layout(BlockTableRecord block) : base(block.Name.Equals(BlockTableRecord.ModelSpace, StringComparison.OrdinalIgnoreCase))
        {
            BlockTableRecordId = block.ObjectId;
            LayoutName = ModelType ? "Model" : "Layout1";
        }

        public string LayoutName { get; set; }
        public ObjectId BlockTableRecordId { get; }
    }

    public class LayoutManager
    {
        public static LayoutManager Current { get; } = new LayoutManager();

        public string CurrentLayout { get; } = "Model";

        public ObjectId GetLayoutId(string name)
        {
            Database db = HostApplicationServices.WorkingDatabase;
            return ((SymbolTable)db.BlockTableId.obj).Records.OfType<BlockTableRecord>().Where(b => b.IsLayout)
                .Select(b => b.LayoutId).FirstOrDefault(id => ((Layout)id.obj).LayoutName.Equals(name, StringComparison.OrdinalIgnoreCase));
        }
    }

    public class PlotSettingsValidator
    {
        // The devices, each with its paper sizes: AutoCAD's own, and those RefreshLists reads.
        static readonly Dictionary<string, string[]> devices = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase)
        {
            { "None", new string[0] },
            { "DWG To PDF.pc3", new[] { "ISO_full_bleed_A4_(210.00_x_297.00_MM)", "ISO_full_bleed_A3_(420.00_x_297.00_MM)", "ISO_full_bleed_A2_(594.00_x_420.00_MM)", "ISO_full_bleed_A1_(841.00_x_594.00_MM)", "ISO_full_bleed_A0_(1189.00_x_841.00_MM)" } },
        };

        public static PlotSettingsValidator Current { get; } = new PlotSettingsValidator();

        /// <summary>
        /// The plot configurations (*.pc3) in the current profile's PrinterConfigDir (HKCU
        /// Autodesk\AutoCAD\<CurVer>\<product>\Profiles\<current>\General), each with the paper
        /// sizes its file lists.
        /// </summary>
        public void RefreshLists(PlotSettings plotSettings)
        {
            string key = @"SOFTWARE\Autodesk\AutoCAD";
            foreach (string name in new[] { "CurVer", "CurVer" })
                key += "\\" + (string)Microsoft.Win32.Registry.CurrentUser.OpenSubKey(key)?.GetValue(name);
            string profile = (string)Microsoft.Win32.Registry.CurrentUser.OpenSubKey(key + @"\Profiles")?.GetValue("");
            string folder = (string)Microsoft.Win32.Registry.CurrentUser.OpenSubKey(key + @"\Profiles\" + profile + @"\General")?.GetValue("PrinterConfigDir");
            if (folder == null || !Directory.Exists(folder)) return;
            foreach (string pc3 in Directory.GetFiles(folder, "*.pc3"))
                devices[Path.GetFileName(pc3)] = File.ReadAllLines(pc3).Where(l => l.Trim().Length > 0).ToArray();
        }

        public StringCollection GetPlotDeviceList()
        {
            var list = new StringCollection();
            list.AddRange(devices.Keys.ToArray());
            return list;
        }

        public StringCollection GetCanonicalMediaNameList(PlotSettings ps)
        {
            var list = new StringCollection();
            if (devices.TryGetValue(ps.PlotConfigurationName, out string[] media)) list.AddRange(media);
            return list;
        }

        public string GetLocaleMediaName(PlotSettings ps, string canonicalName) => canonicalName.Replace('_', ' ');

        public StringCollection GetPlotStyleSheetList()
        {
            var list = new StringCollection();
            list.AddRange(new[] { "acad.ctb", "monochrome.ctb" });
            return list;
        }

        public void SetPlotConfigurationName(PlotSettings ps, string plotConfigurationName, string mediaName)
        {
            RefreshLists(ps);
            string device = devices.Keys.FirstOrDefault(d => d.Equals(plotConfigurationName, StringComparison.OrdinalIgnoreCase));
            if (device == null) throw new Runtime.Exception(Runtime.ErrorStatus.InvalidInput);
            ps.PlotConfigurationName = device;
            if (mediaName != null) SetCanonicalMediaName(ps, mediaName);
        }

        public void SetCanonicalMediaName(PlotSettings ps, string mediaName)
        {
            if (!GetCanonicalMediaNameList(ps).Contains(mediaName)) throw new Runtime.Exception(Runtime.ErrorStatus.InvalidInput);
            ps.CanonicalMediaName = mediaName;
        }
        public void SetPlotPaperUnits(PlotSettings ps, PlotPaperUnit units) => ps.PlotPaperUnits = units;
        public void SetPlotOrigin(PlotSettings ps, Point2d origin) => ps.PlotOrigin = origin;
        public void SetUseStandardScale(PlotSettings ps, bool use) => ps.UseStandardScale = use;
        public void SetStdScaleType(PlotSettings ps, StdScaleType type) => ps.StdScaleType = type;
        public void SetCustomPrintScale(PlotSettings ps, CustomScale scale) => ps.CustomPrintScale = scale;
        public void SetPlotRotation(PlotSettings ps, PlotRotation rotation) => ps.PlotRotation = rotation;
        public void SetPlotType(PlotSettings ps, PlotType type) => ps.PlotType = type;
        public void SetPlotWindowArea(PlotSettings ps, Extents2d window) => ps.PlotWindowArea = window;
        public void SetPlotCentered(PlotSettings ps, bool centered) => ps.PlotCentered = centered;
        public void SetCurrentStyleSheet(PlotSettings ps, string styleSheet) => ps.CurrentStyleSheet = styleSheet;
    }
}

namespace Autodesk.AutoCAD.PlottingServices
{
    using Autodesk.AutoCAD.DatabaseServices;

    public enum ProcessPlotState { NotPlotting, ProcessPlotting }
    public enum MatchingPolicy { MatchEnabled = 1 }
    public enum PlotMessageIndex { DialogTitle, CancelJobButtonMessage, CancelSheetButtonMessage, SheetSetProgressCaption, SheetProgressCaption }

    public class PlotInfo : IDisposable
    {
        public ObjectId Layout { get; set; }
        public PlotSettings OverrideSettings { get; set; }
        public void Dispose() { }
    }

    public class PlotInfoValidator : IDisposable
    {
        public MatchingPolicy MediaMatchingPolicy { get; set; }
        public void Validate(PlotInfo info) { }
        public void Dispose() { }
    }

    public class PlotPageInfo : IDisposable
    {
        public void Dispose() { }
    }

    /// <summary>The progress window: the stand-in shows none and keeps its values.</summary>
    public class PlotProgressDialog : IDisposable
    {
        public PlotProgressDialog(bool isPreview, int numberOfSheets, bool showCancelSheetButton) { }
        public void set_PlotMsgString(PlotMessageIndex index, string message) { }
        public int LowerPlotProgressRange { get; set; }
        public int UpperPlotProgressRange { get; set; }
        public int PlotProgressPos { get; set; }
        public int LowerSheetProgressRange { get; set; }
        public int UpperSheetProgressRange { get; set; }
        public int SheetProgressPos { get; set; }
        public bool IsVisible { get; set; }
        public void OnBeginPlot() { }
        public void OnEndPlot() { }
        public void OnBeginSheet() { }
        public void OnEndSheet() { }
        public void Dispose() { }
    }

    public static class PlotFactory
    {
        public static ProcessPlotState ProcessPlotState { get; internal set; }
        public static PlotEngine CreatePublishEngine() => new PlotEngine();
    }

    /// <summary>The plot device stand-in: each page is written as text (see the top of this file).</summary>
    public class PlotEngine : IDisposable
    {
        PlotInfo info;
        string fileName = "";

        public void BeginPlot(PlotProgressDialog dialog, object parameters) => PlotFactory.ProcessPlotState = ProcessPlotState.ProcessPlotting;

        public void BeginDocument(PlotInfo plotInfo, string documentName, object parameters, int copies, bool plotToFile, string fileName)
        {
            info = plotInfo;
            this.fileName = plotToFile ? fileName : "";
        }

        public void BeginPage(PlotPageInfo pageInfo, PlotInfo plotInfo, bool lastPage, object parameters) => info = plotInfo;
        public void BeginGenerateGraphics(object parameters) { }
        public void EndGenerateGraphics(object parameters) { }

        public void EndPage(object parameters)
        {
            var layout = (Layout)info.Layout.obj;
            PlotSettings ps = info.OverrideSettings ?? layout;
            var block = (BlockTableRecord)layout.BlockTableRecordId.obj;
            Extents2d w = ps.PlotWindowArea;
            var lines = new List<string>
            {
                "PLOT", "layout=" + layout.LayoutName, "device=" + ps.PlotConfigurationName, "media=" + ps.CanonicalMediaName,
                "window=" + w.MinPoint.X + "," + w.MinPoint.Y + " " + w.MaxPoint.X + "," + w.MaxPoint.Y,
                "scale=" + (ps.UseStandardScale ? ps.StdScaleType.ToString() : ps.CustomPrintScale.Numerator + ":" + ps.CustomPrintScale.Denominator),
                "rotation=" + ps.PlotRotation
            };
            foreach (Entity e in block.Entities)
            {
                Extents3d x = e.GeometricExtents;
                if (ps.PlotType != PlotType.Window || (x.MinPoint.X >= w.MinPoint.X && x.MaxPoint.X <= w.MaxPoint.X && x.MinPoint.Y >= w.MinPoint.Y && x.MaxPoint.Y <= w.MaxPoint.Y))
                    lines.Add(DrawingFile.Line(e));
            }
            if (fileName.Length > 0)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(fileName)));
                File.WriteAllLines(fileName, lines);
                HostSession.WriteLine("Plotted: " + fileName);
            }
            else foreach (string l in lines) HostSession.WriteLine(l);
        }

        public void EndDocument(object parameters) { }
        public void EndPlot(object parameters) => PlotFactory.ProcessPlotState = ProcessPlotState.NotPlotting;
        public void Dispose() => PlotFactory.ProcessPlotState = ProcessPlotState.NotPlotting;
    }
}
