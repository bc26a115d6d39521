using System;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.PlottingServices;
using Autodesk.AutoCAD.Runtime;
using System.Globalization;
using System.Text.RegularExpressions;
using Exception = System.Exception;
// ReSharper disable InconsistentNaming

namespace ixderia
{
    public class PlotLay
    {
        public string DocumentName;

        /// <summary>
        /// Bound from accore.dll; used when the host's major version is above 12.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("accore.dll", EntryPoint = "acedTrans", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern int acedTrans13(double[] point, IntPtr fromRb, IntPtr toRb, int disp, double[] result);

        /// <summary>
        /// The same native entry point exported from acad.exe, used for major version 12 and below.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("acad.exe", EntryPoint = "acedTrans", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern int acedTrans12(double[] point, IntPtr fromRb, IntPtr toRb, int disp, double[] result);

        /// <summary>
        /// Chooses the import by Application.Version.Major. P/Invoke binds a DLL on first call, so
        /// only the matching library has to exist.
        /// </summary>
        static int acedTrans(double[] point, IntPtr fromRb, IntPtr toRb, int disp, double[] result)
        {
            if (Application.Version.Major <= 12)
                return acedTrans12(point, fromRb, toRb, disp, result);
            else
                return acedTrans13(point, fromRb, toRb, disp, result);
        }

        /// <summary>
        /// Plots model space to a PDF at 1:50 through the DWG to PDF plotter. Any exception is
        /// written to the command line and not rethrown.
        /// </summary>
        [CommandMethod("PrintTest1")]
        public void Test1()
        {
            int scale = 50;
            // Get to the current document and database
            Document doc = Application.DocumentManager.MdiActiveDocument;
            // BeginDocument later labels the plot job with this name.
            DocumentName = doc.Name;
            try
            {
                using (doc.LockDocument())
                {
                    using (var t = doc.TransactionManager.StartTransaction())
                    {
                        Database db = doc.Database;
                        using (var bt = t.GetObject(db.BlockTableId, OpenMode.ForRead) as BlockTable)
                        {
                            if (bt == null)
                                throw new Exception("block table is null");
                            using (var btr = t.GetObject(bt[BlockTableRecord.ModelSpace], OpenMode.ForRead) as BlockTableRecord)
                            {
                                if (btr == null)
                                    throw new Exception("model space is null");
                                // The plot is bound to model space's own layout. It is opened
                                // read-only because its settings are copied, not edited.
                                using (var layout = t.GetObject(btr.LayoutId, OpenMode.ForRead) as Layout)
                                {
                                    if (layout == null)
                                        throw new Exception("layout is null");
                                    SetPlotSettingsAndPrint("DWG to PDF.pc3", layout, scale);
                                }
                            }
                        }
                        // Nothing opened in this transaction is modified, so committing only ends
                        // it.
                        t.Commit();
                    }
                }
            }
            catch (Exception e)
            {
                doc.Editor.WriteMessage("Exception: " + e.Message);
            }
        }

        /// <summary>
        /// Plots copy_count times to one fixed PDF path, so every copy targets the same file. A
        /// copy_count of 0 plots nothing. Throws when no paper close to 210x297 mm is found.
        /// </summary>
        public void SetPlotSettingsAndPrint(string plotter_name, Layout layout, double scale, int copy_count = 1)
        {
            var layout_plot_settings_validator = PlotSettingsValidator.Current;
            using (PlotSettings eng_layout_settings = new PlotSettings(layout.ModelType))
            {
                // The copy keeps the plotter, media and scale changes below off the layout itself.
                eng_layout_settings.CopyFrom(layout);
                // The device must be set and its lists refreshed before its media names can be
                // queried.
                layout_plot_settings_validator.SetPlotConfigurationName(eng_layout_settings, plotter_name, null);
                layout_plot_settings_validator.RefreshLists(eng_layout_settings);

                // The media search also sets a rotation on these settings, which the rotation step
                // below reads back.
                if (String.IsNullOrEmpty(SetClosestMediaName(eng_layout_settings, new Point2d(210, 297), true)))
                    throw new Exception("Paper format not found");

                layout_plot_settings_validator.SetPlotPaperUnits(eng_layout_settings, PlotPaperUnit.Millimeters);
                layout_plot_settings_validator.SetPlotOrigin(eng_layout_settings, Point2d.Origin);

                layout_plot_settings_validator.SetUseStandardScale(eng_layout_settings, false);
                // One paper millimetre equals 1.004 * scale drawing units. At scale 50 that is
                // 50.2 units, which shrinks the output by about 0.4%.
                layout_plot_settings_validator.SetCustomPrintScale(eng_layout_settings, new CustomScale(1, 1.004 * scale));

                // Turns the rotation chosen by the media search: 0 becomes 180, and any other
                // value, including 90, becomes 270.
                layout_plot_settings_validator.SetPlotRotation(eng_layout_settings, eng_layout_settings.PlotRotation == PlotRotation.Degrees000 ? PlotRotation.Degrees180 : PlotRotation.Degrees270);

                // The window spans 10500 x 14850 world units, which is 210 x 297 times the scale
                // of 50.
                Point3d ll = new Point3d(0.126985232607694, -0.501646732562222, 0);
                Point3d ur = new Point3d(10500.1269852326, 14849.4983532674, 0);

                // The DB object we use to hold a DCS ResultBuffer and a WCS
                // ResultBuffer
                ResultBuffer rbFrom = new ResultBuffer(new TypedValue(5003, 0)); // WCS
                ResultBuffer rbTo = new ResultBuffer(new TypedValue(5003, 2));   // DCS

                // Convert from world to display coordinates
                var ll3dRes=ll.ToArray();
                var ur3dRes= ur.ToArray();

                // Receive the converted corners; only X and Y are used for the window.
                double[] ll2dRes = new double[3];
                double[] ur2dRes = new double[3];

                // The window area is given in display coordinates, so both corners are mapped from
                // WCS to DCS. A disp of 0 treats them as points, not displacements.
                acedTrans(ll3dRes,
                    rbFrom.UnmanagedObject, rbTo.UnmanagedObject,
                    0, ll2dRes);

                acedTrans(ur3dRes,
                    rbFrom.UnmanagedObject, rbTo.UnmanagedObject,
                    0, ur2dRes);

                layout_plot_settings_validator.SetPlotWindowArea(eng_layout_settings, new Extents2d(ll2dRes[0], ll2dRes[1], ur2dRes[0], ur2dRes[1]));

                layout_plot_settings_validator.SetPlotType(eng_layout_settings, Autodesk.AutoCAD.DatabaseServices.PlotType.Window);

                eng_layout_settings.PrintLineweights = true;

                for (int i = 0; i < copy_count; i++)
                    PrintLayout(eng_layout_settings, layout.ObjectId, layout.LayoutName, @"c:\1\temp.pdf");
            }
        }

        /// <summary>
        /// Best candidate so far. An empty Name means nothing has been recorded yet.
        /// </summary>
        private class SelectedMedia
        {
            public string Name = "";
            public double Offset;
            public PlotRotation Rotation;

            public void Update(string name, double offset, PlotRotation rotation_type)
            {
                Name = name;
                Offset = offset;
                Rotation = rotation_type;
            }
        }

        /// <summary>
        /// Picks the device media whose area is closest to need_layout_size in mm, applies it and
        /// its rotation to ps, and returns its localized name. Stops early on a near-exact match.
        /// Leaves ps on scale-to-fit.
        /// </summary>
        public string SetClosestMediaName(PlotSettings ps, Point2d need_layout_size, bool match_printable_area = true)
        {
            var plot_settings_validator = PlotSettingsValidator.Current;
            plot_settings_validator.SetUseStandardScale(ps, false);
            plot_settings_validator.SetStdScaleType(ps, StdScaleType.ScaleToFit);
            plot_settings_validator.RefreshLists(ps);

            var canonical_media_name_list = plot_settings_validator.GetCanonicalMediaNameList(ps);
            SelectedMedia selected_media = new SelectedMedia { Offset = 0.0, Name = "", Rotation = PlotRotation.Degrees000 };

            foreach (var canonical_media_name in canonical_media_name_list) // Canon_A0
            {
                double current_size_difference;

                double current_width = 0.0;
                double current_height = 0.0;
                // True while the size came from parsing the name and the media has not yet been
                // applied to ps.
                bool is_bad_media_name = true;
                PlotRotation current_rotation;
                try
                {
                    var locale_media_name = plot_settings_validator.GetLocaleMediaName(ps, canonical_media_name); // A0
                    var locale_media_size = GetSizeByLocaleMediaName(locale_media_name); // 841x1189 mm (Maximum printable area)
                    current_width = locale_media_size.X;
                    current_height = locale_media_size.Y;
                }
                catch
                {
                    // The name has no parsable size, so the media is applied and ps reports its
                    // paper size in millimetres.
                    plot_settings_validator.SetCanonicalMediaName(ps, canonical_media_name);
                    plot_settings_validator.SetPlotPaperUnits(ps, PlotPaperUnit.Millimeters);
                    current_width = ps.PlotPaperSize.X;
                    current_height = ps.PlotPaperSize.Y;
                    is_bad_media_name = false;
                }

                // With a 0.1 mm tolerance, a sheet narrower or shorter than needed is marked for
                // 90-degree rotation.
                if ((current_width + 0.1 < need_layout_size.X) || (current_height + 0.1 < need_layout_size.Y))
                    current_rotation = PlotRotation.Degrees090;
                else
                    current_rotation = PlotRotation.Degrees000;

                // Compares areas, not sides. A4 wanted is 62370 mm², an A3 sheet of 297x420 is
                // 124740 mm², so the difference is 62370.
                current_size_difference = Math.Abs((current_width * current_height - need_layout_size.X * need_layout_size.Y));
                // The first candidate is always taken, so Offset holds a real value before
                // comparisons start.
                if (String.IsNullOrEmpty(selected_media.Name) || current_size_difference < selected_media.Offset)
                    selected_media.Update(canonical_media_name, current_size_difference, current_rotation);

                // Entered when no rotation is needed, or when the sheet still fits with its sides
                // swapped.
                if ((current_rotation != PlotRotation.Degrees090) || ((!(current_height < need_layout_size.X)) && (!(current_width < need_layout_size.Y))))
                {
                    // Margins are only known after the media has been applied to ps.
                    if (is_bad_media_name)
                    {
                        plot_settings_validator.SetCanonicalMediaName(ps, canonical_media_name);
                        plot_settings_validator.SetPlotPaperUnits(ps, PlotPaperUnit.Millimeters);
                        current_width = ps.PlotPaperSize.X;
                        current_height = ps.PlotPaperSize.Y;
                    }


                    // The printable area is the paper minus both margins on each axis.
                    if (match_printable_area)
                    {
                        current_width -= ps.PlotPaperMargins.MinPoint.X + ps.PlotPaperMargins.MaxPoint.X;
                        current_height -= ps.PlotPaperMargins.MinPoint.Y + ps.PlotPaperMargins.MaxPoint.Y;
                    }


                    // Rescored on the printable area, so a sheet that fits can replace the
                    // provisional choice made above.
                    current_size_difference = Math.Abs((current_width * current_height - need_layout_size.X * need_layout_size.Y));
                    if (String.IsNullOrEmpty(selected_media.Name) || current_size_difference < selected_media.Offset)
                    {
                        selected_media.Update(canonical_media_name, current_size_difference, current_rotation);
                        // A difference under 0.01 mm² counts as exact, and later media are not
                        // examined.
                        if (Math.Abs(selected_media.Offset) < 0.01) break;
                    }
                }
            }

            // Name is still empty here only when the media list was empty.
            plot_settings_validator.SetCanonicalMediaName(ps, selected_media.Name);
            plot_settings_validator.SetPlotRotation(ps, selected_media.Rotation);
            // The caller treats an empty result as failure.
            return plot_settings_validator.GetLocaleMediaName(ps, selected_media.Name);
        }


        /// <summary>
        /// Reads width and height from a name ending in "(w x h ...)", such as "A4 (210.00 x 297.00
        /// MM)". A bare "210x297" is wrapped so it matches too. Throws when nothing matches, which
        /// the caller catches.
        /// </summary>
        private Point2d GetSizeByLocaleMediaName(string locale_media_name)
        {
            var regex = new Regex(@"^.+?\((\d+(?:[,.]\d*)?)[^\d]+(\d+(?:[,.]\d*)?)[^\d]+\)$");
            if (!regex.IsMatch(locale_media_name)) locale_media_name = string.Format("temp({0})", locale_media_name);
            var match = regex.Matches(locale_media_name);

            // A comma becomes a dot before invariant parsing, so "841,5" gives 841.5 on any
            // locale.
            var width = Convert.ToDouble(match[0].Groups[1].Value.Replace(",", "."), NumberFormatInfo.InvariantInfo);
            var height = Convert.ToDouble(match[0].Groups[2].Value.Replace(",", "."), NumberFormatInfo.InvariantInfo);

            return new Point2d(width, height);
        }

        /// <summary>
        /// Plots in the foreground and restores BACKGROUNDPLOT in all cases, including on error.
        /// </summary>
        public void PrintLayout(PlotSettings plot_settings, ObjectId layout_id, string layout_name, string filename = "")
        {
            var old_bg_plot = Application.GetSystemVariable("BACKGROUNDPLOT");
            try
            {
                // Foreground plotting makes the job finish within this call.
                Application.SetSystemVariable("BACKGROUNDPLOT", 0);
                // Aborts if another plot is in progress; the message says the plotter is busy.
                if (PlotFactory.ProcessPlotState != ProcessPlotState.NotPlotting)
                    throw new Exception("Плоттер в данный момент занят");

                using (PlotInfo plot_info = new PlotInfo())
                {
                    plot_info.Layout = layout_id;
                    plot_info.OverrideSettings = plot_settings;
                    Print(layout_name, plot_info, filename);

                }

            }
            finally
            {
                Application.SetSystemVariable("BACKGROUNDPLOT", old_bg_plot);
            }

        }


        /// <summary>
        /// Each Begin call on the engine is closed by its matching End in reverse order: plot,
        /// document, page, graphics.
        /// </summary>
        protected void Print(string layout_name, PlotInfo plot_info, string filename)
        {
            using (PlotInfoValidator pi_validator = new PlotInfoValidator())
            {
                // Lets validation substitute a matching media when the requested one does not fit
                // exactly.
                pi_validator.MediaMatchingPolicy = MatchingPolicy.MatchEnabled;
                pi_validator.Validate(plot_info);
            }
            using (PlotEngine pe = PlotFactory.CreatePublishEngine())
            {
                using (PlotProgressDialog ppd = new PlotProgressDialog(false, 1, true))
                {

                    ppd.set_PlotMsgString(PlotMessageIndex.DialogTitle, "Печать листа");
                    ppd.set_PlotMsgString(PlotMessageIndex.CancelJobButtonMessage, "Отмена печати");
                    ppd.set_PlotMsgString(PlotMessageIndex.CancelSheetButtonMessage, String.Format(" Печатается лист : {0}", layout_name));                     //Cancel plot" 
                    ppd.set_PlotMsgString(PlotMessageIndex.SheetSetProgressCaption, "Выполнение печати:");                                               //overall plot progress"
                    ppd.LowerPlotProgressRange = 0;
                    ppd.UpperPlotProgressRange = 100;
                    ppd.PlotProgressPos = 0;

                    ppd.OnBeginPlot();
                    ppd.IsVisible = true;
                    pe.BeginPlot(ppd, null);
                    // A non-empty filename sends the output to that file instead of the device.
                    pe.BeginDocument(plot_info, DocumentName, null, 1, !string.IsNullOrEmpty(filename), filename);
                    ppd.OnBeginSheet();
                    ppd.LowerSheetProgressRange = 0;
                    ppd.UpperSheetProgressRange = 100;
                    ppd.SheetProgressPos = 0;
                    using (PlotPageInfo ppi = new PlotPageInfo())
                    {
                        pe.BeginPage(ppi, plot_info, true, null);
                        pe.BeginGenerateGraphics(null);
                        // Progress positions are fixed steps, not measured progress.
                        ppd.SheetProgressPos = 50;
                        pe.EndGenerateGraphics(null);
                        pe.EndPage(null);
                    }

                    ppd.SheetProgressPos = 100;
                    ppd.OnEndSheet();
                    pe.EndDocument(null);

                    ppd.PlotProgressPos = 100;
                    ppd.OnEndPlot();
                    pe.EndPlot(null);
                }
            }
        }


        public void Initialize()
        {
        }

        public void Terminate()
        {

        }
    }
}
