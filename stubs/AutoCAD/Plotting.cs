// Stand-in for AutoCAD (not rebuilt here): plotting is a device stand-in. This file holds what the
// plug-in asks of the plot configuration: the list of plot devices.
using System.Collections.Specialized;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public class PlotSettingsValidator
    {
        public static PlotSettingsValidator Current { get; } = new PlotSettingsValidator();

        public void RefreshLists(object plotSettings) { }

        /// <summary>The plot devices of the stand-in: none, the PDF writer and the system printer.</summary>
        public StringCollection GetPlotDeviceList() => new StringCollection { "None", "DWG To PDF.pc3", "Default Windows System Printer.pc3" };
    }
}

namespace Autodesk.AutoCAD.PlottingServices
{
    public enum ProcessPlotState { NotPlotting, ProcessPlotting, BackgroundPlotting }
}
