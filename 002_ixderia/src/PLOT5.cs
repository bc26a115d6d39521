/*
 * Plots a list of drawing windows to separate PDF files through the AutoCAD plotting API. The
 * MPLOT5 command locks the active document, opens the current layout in a transaction and hands it
 * to SetPlotSettingsAndPrint. That method parses each pdfPreview entry into window corners, a
 * scale, a file name and an orientation flag, zooms to the window and builds plot settings.
 * PrintLayout then runs each file in the foreground, and Print drives the publish engine through
 * one document and one page. If the run with the progress form throws,
 * SetPlotSettingsAndPrint_single plots every entry again from the first, without the form.
 * SetClosestMediaName and its helpers choose the device paper whose area is nearest to a requested
 * size.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.PlottingServices;
using Autodesk.AutoCAD.Runtime;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Application = Autodesk.AutoCAD.ApplicationServices.Core.Application;
using InvalidOperationException = System.InvalidOperationException;

namespace ixderia
{
    /// <summary>
    /// AutoCAD calls Initialize when the assembly loads, but MPLOT5 reads the active document again
    /// itself, so each command works on the drawing that is active when it runs.
    /// </summary>
    public class PLOT5 : IExtensionApplication
    {
        /// <summary>
        /// Each entry is one semicolon-separated record, read by index: 0 and 1 are window corners
        /// "x,y", 2 is the scale ("FIT" or "1=N"), 3 is the output file, 4 is the orientation flag
        /// and 5 is a comma pair. For example "0,0;12600,8910;1=30;C:\out\A1.pdf;L;420,297". An
        /// empty list plots nothing.
        /// </summary>
        public List<string> pdfPreview = new List<string>();

        /// <summary>
        /// Passed to BeginDocument as the job's document name; MPLOT5 sets it from the active
        /// document before plotting.
        /// </summary>
        public string DocumentName;

        /// <summary>
        /// Plotter configuration applied to every entry together with media_name, whatever plotter
        /// name the caller passes.
        /// </summary>
        public string devname = $"ALNONO DWG To PDF.pc3";
        /// <summary>
        /// Canonical media name the device must offer; SetPlotConfigurationName receives it for
        /// every entry.
        /// </summary>
        public string media_name = "UserDefinedMetric (420.00 x 297.00MM)_1";
        /// <summary>
        /// Plot style table set as the current style sheet on every entry's settings.
        /// </summary>
        public string stylecb = "ALNONO 건축.ctb";

        public string layout_name = "Model";

        /// <summary>
        /// Chooses how the orientation flag maps to a rotation: when true, "L" gives 90° and any
        /// other flag gives 0°; when false, the mapping is reversed.
        /// </summary>
        public bool IsPrint;

        Document doc;
        private Database db;
        private Editor ed;
        /// <summary>
        /// Set by MPLOT5 to the current layout opened for read, and read during plotting.
        /// </summary>
        private Layout acLayout;

        /// <summary>
        /// Progress window; SetPlotSettingsAndPrint replaces it with a new instance on each run.
        /// </summary>
        FmProgress form2 = new FmProgress();


        public void Initialize()
        {
            doc = Application.DocumentManager.MdiActiveDocument;
            db = doc.Database;
            ed = Application.DocumentManager.MdiActiveDocument.Editor;
        }



        public void Terminate()
        {
        }


        [CommandMethod("MPLOT5")]
        public void MPLOT5()
        {
            // Starting scale only; each non-FIT entry overwrites it with the denominator from its
            // own record.
            double scale = 30;


            // The document is read again here so the command works on the drawing active at call
            // time, not the one captured by Initialize.
            doc = Application.DocumentManager.MdiActiveDocument;
            db = doc.Database;
            ed = doc.Editor;
            // Stored before plotting because Print reads it for every sheet.
            DocumentName = doc.Name;
            var count = pdfPreview.Count();



            try
            {
                // The lock and the transaction below stay open across every zoom and plot job, so
                // the whole list runs as one locked operation.
                using (DocumentLock dl = doc.LockDocument())
                {
                    using (Transaction trans = doc.TransactionManager.StartTransaction())
                    {
                        // Only the layout is opened here; all plot settings are built on a
                        // separate PlotSettings object, not written to the layout.
                        Database acCurDb = doc.Database;

                        // Get the layout name from the Layout Manager
                        string layoutName = LayoutManager.Current.CurrentLayout;

                        // Get the Layout's object ID from the layout name  
                        ObjectId layoutId = LayoutManager.Current.GetLayoutId(layoutName);

                        // Open the Layout object using the Layout's object ID, for read
                        acLayout = (Layout)trans.GetObject(layoutId, OpenMode.ForRead);

                        // All entries are plotted before the transaction commits.
                        SetPlotSettingsAndPrint("DWG to PDF.pc3", acLayout, scale);
                        trans.Commit();
                    }
                }
            }
            catch (System.Exception e)
            {
                // Closes the progress form when a failure reaches this level, so it does not stay
                // on screen.
                if (form2 != null)
                    form2.Close();
                Util.InfoMsg("알림=>", $"Exception: {e.Message}");
            }
        }


        /// <summary>
        /// Runs every pdfPreview entry in order and shows progress as "current / total". Any
        /// exception stops the loop, closes the form and restarts the whole list in
        /// SetPlotSettingsAndPrint_single, so entries already plotted are plotted again.
        /// </summary>
        public void SetPlotSettingsAndPrint(string plotter_name, Layout layout, double scale, int copy_count = 1)
        {
            // A closed progress form is disposed, so each run shows a new one.
            form2 = new FmProgress();
            form2.SetProgressValue_title("3.PLOT 중..");
            // The bar's maximum is the entry count, and InitProgressBar1 receives i + 1 per entry,
            // so the last entry fills it.
            form2.maxr = pdfPreview.Count();
            form2.Show();
            form2.InitProgressBar1(1, "");

            try
            {
                PlotSettingsValidator psv = PlotSettingsValidator.Current;



                // One PlotSettings object is reused for all entries; CopyFrom below reloads it
                // from the layout at the start of each iteration.
                using (PlotSettings ps = new PlotSettings(layout.ModelType))
                {

                    for (int i = 0; i < pdfPreview.Count(); i++)
                    {
                        // A record with fewer than six fields, or a corner without a comma, throws
                        // IndexOutOfRangeException here and sends the run to the fallback path.
                        string[] strArr = pdfPreview[i].Split(new string[] { ";" }, StringSplitOptions.None);

                        string[] pt1 = strArr[0].Split(new string[] { "," }, StringSplitOptions.None);
                        string[] pt2 = strArr[1].Split(new string[] { "," }, StringSplitOptions.None);

                        string[] layoutscale = strArr[2].Split(new string[] { "=" }, StringSplitOptions.None);

                        var pdfname = strArr[3];
                        var rotate = strArr[4];


                        string[] size = strArr[5].Split(new string[] { "," }, StringSplitOptions.None);
                        // With 5 entries, the third iteration shows "3 / 5".
                        form2.InitProgressBar1(i + 1, (i + 1).ToString() + " / " + pdfPreview.Count().ToString());
                        form2.Update();

                        // Configure validator
                        psv.SetPlotOrigin(ps, Point2d.Origin);

                        // Reloads the layout's own settings so changes made for the previous entry
                        // do not carry over.
                        ps.CopyFrom(layout);

                        ps.PrintLineweights = true;

                        var p_rot = ps.PlotRotation;

                        Point3d pt1p = new Point3d(Convert.ToDouble(pt1[0]), Convert.ToDouble(pt1[1]), 0);
                        Point3d rt1p = new Point3d(Convert.ToDouble(pt2[0]), Convert.ToDouble(pt2[1]), 0);


                        #region
                        // The zoom runs before GetCurrentView, so the view read below is the one
                        // after zooming to this window.
                        ExtensionMethods.ZoomWindow20(ed, pt1p, rt1p);

                        // Determine the extents
                        ViewTableRecord view = doc.Editor.GetCurrentView();
                        Extents3d ext = new Extents3d(pt1p, rt1p);
                        // Builds the display-to-world matrix from the view direction, target and
                        // twist, then inverts it so the world corners map into display
                        // coordinates, the space the window area is given in. For a plan view with
                        // the target at the origin and no twist, the matrix is the identity and
                        // the corners stay as entered.
                        Matrix3d m3d = Matrix3d.PlaneToWorld(view.ViewDirection);
                        m3d = Matrix3d.Displacement(view.Target - Point3d.Origin) * m3d;
                        m3d = Matrix3d.Rotation(-view.ViewTwist, view.ViewDirection, view.Target) * m3d;
                        m3d = m3d.Inverse();
                        ext.TransformBy(m3d);


                        if (!acLayout.ModelType)
                        {
                            // A window plot uses the corner box after transformation, taking its
                            // min and max X and Y as the area.
                            psv.SetPlotType(ps, Autodesk.AutoCAD.DatabaseServices.PlotType.Window);
                            psv.SetPlotWindowArea(ps, new Extents2d(ext.MinPoint.X, ext.MinPoint.Y, ext.MaxPoint.X, ext.MaxPoint.Y));
                        }
                        else
                        {
                            psv.SetPlotType(ps, Autodesk.AutoCAD.DatabaseServices.PlotType.Window);
                            psv.SetPlotWindowArea(ps, new Extents2d(ext.MinPoint.X, ext.MinPoint.Y, ext.MaxPoint.X, ext.MaxPoint.Y));
                        }
                        #endregion

                        psv.SetPlotConfigurationName(ps, devname, media_name);
                        psv.SetCurrentStyleSheet(ps, stylecb);

                        // Refreshes the device's media and style lists after the device and style
                        // sheet change, so the settings that follow are validated against the new
                        // device.
                        psv.RefreshLists(ps);
                        psv.GetPlotStyleSheetList();



                        // An empty media_name throws, which ends this run and starts the fallback
                        // path.
                        if (string.IsNullOrEmpty(media_name))
                        {
                            throw new System.Exception("Paper format not found");
                        }

                        // This is array Contains, so one '='-separated part must equal "FIT"
                        // exactly: "FIT" and "1=FIT" match, "FIT100" does not.
                        if (layoutscale.Contains("FIT"))
                        {
                            psv.SetUseStandardScale(ps, true);
                            psv.SetStdScaleType(ps, StdScaleType.ScaleToFit);
                            psv.SetPlotCentered(ps, true);
                        }
                        else
                        {
                            // Paper units are set to millimeters before the custom scale, so the
                            // scale below reads as millimeters of paper per drawing unit.
                            psv.SetPlotPaperUnits(ps, PlotPaperUnit.Millimeters);
                            // For "1=30", layoutscale[1] is "30", giving CustomScale(1, 30): 1 mm
                            // on paper for 30 drawing units. A part with no '=' throws here.
                            scale = Convert.ToDouble(layoutscale[1]);
                            psv.SetUseStandardScale(ps, false);
                            psv.SetCustomPrintScale(ps, new CustomScale(1, (1 * scale)));
                            psv.SetPlotCentered(ps, true);

                            var margin = ps.PlotPaperMargins;
                        }
                        // With IsPrint true and flag "L", the rotation is 90°; with IsPrint false
                        // and the same flag, it is 0°.
                        if (IsPrint)
                        {
                            if (rotate.Equals("L"))
                            {
                                psv.SetPlotRotation(ps, PlotRotation.Degrees090);
                            }
                            else
                            {
                                psv.SetPlotRotation(ps, PlotRotation.Degrees000);
                            }
                        }
                        else
                        {
                            if (rotate.Equals("L"))
                            {
                                psv.SetPlotRotation(ps, PlotRotation.Degrees000);
                            }
                            else
                            {
                                psv.SetPlotRotation(ps, PlotRotation.Degrees090);
                            }
                        }



                        // Centering is set again after the rotation is chosen.
                        psv.SetPlotCentered(ps, true);

                        // Each copy is a separate plot job with the same file name and entry
                        // index.
                        for (int nCopy = 0; nCopy < copy_count; ++nCopy)
                        {
                            PrintLayout(ps, layout.ObjectId, layout.LayoutName, pdfname, i);
                        }


                    }

                }
            }
            catch (System.Exception e1)
            {
                // The form is closed before the fallback, because the fallback shows no progress
                // of its own.
                form2.Close();
                // The fallback starts again at the first entry with the original scale argument.
                SetPlotSettingsAndPrint_single(plotter_name, layout, scale, copy_count);
            }

            // Runs after a completed loop and also after the fallback returns.
            this.form2.Close();
        }


        /// <summary>
        /// Same per-entry steps as SetPlotSettingsAndPrint but without progress updates: each sheet
        /// plots its own window.
        /// </summary>
        public void SetPlotSettingsAndPrint_single(string plotter_name, Layout layout, double scale, int copy_count = 1)
        {
            // Failures here are not retried; the message below ends the run, and any entries after
            // the failing one are not plotted.
            try
            {
                PlotSettingsValidator psv = PlotSettingsValidator.Current;

                using (PlotSettings ps = new PlotSettings(layout.ModelType))
                {
                    // Parses each record the same way as SetPlotSettingsAndPrint, so the same
                    // field and culture rules apply.
                    for (int i = 0; i < pdfPreview.Count(); i++)
                    {
                        string[] strArr = pdfPreview[i].Split(new string[] { ";" }, StringSplitOptions.None);

                        string[] pt1 = strArr[0].Split(new string[] { "," }, StringSplitOptions.None);
                        string[] pt2 = strArr[1].Split(new string[] { "," }, StringSplitOptions.None);

                        string[] layoutscale = strArr[2].Split(new string[] { "=" }, StringSplitOptions.None);

                        var pdfname = strArr[3];
                        var rotate = strArr[4];


                        string[] size = strArr[5].Split(new string[] { "," }, StringSplitOptions.None);

                        // Configure validator
                        psv.SetPlotOrigin(ps, Point2d.Origin);

                        ps.CopyFrom(layout);

                        ps.PrintLineweights = true;

                        var p_rot = ps.PlotRotation;

                        Point3d pt1p = new Point3d(Convert.ToDouble(pt1[0]), Convert.ToDouble(pt1[1]), 0);
                        Point3d rt1p = new Point3d(Convert.ToDouble(pt2[0]), Convert.ToDouble(pt2[1]), 0);


                        #region
                        // The zoom comes before GetCurrentView so the view matrix reflects this
                        // entry's window.
                        ExtensionMethods.ZoomWindow20(ed, pt1p, rt1p);

                        // Determine the extents
                        ViewTableRecord view = doc.Editor.GetCurrentView();
                        Extents3d ext = new Extents3d(pt1p, rt1p);
                        Matrix3d m3d = Matrix3d.PlaneToWorld(view.ViewDirection);
                        m3d = Matrix3d.Displacement(view.Target - Point3d.Origin) * m3d;
                        m3d = Matrix3d.Rotation(-view.ViewTwist, view.ViewDirection, view.Target) * m3d;
                        m3d = m3d.Inverse();
                        ext.TransformBy(m3d);
                        // Window plot type is set for model and paper space alike.
                        psv.SetPlotType(ps, Autodesk.AutoCAD.DatabaseServices.PlotType.Window);
                        psv.SetPlotWindowArea(ps, new Extents2d(ext.MinPoint.X, ext.MinPoint.Y, ext.MaxPoint.X, ext.MaxPoint.Y));
                        #endregion

                        psv.SetPlotConfigurationName(ps, devname, media_name);
                        psv.SetCurrentStyleSheet(ps, stylecb);

                        psv.RefreshLists(ps);
                        psv.GetPlotStyleSheetList();



                        if (string.IsNullOrEmpty(media_name))
                        {
                            throw new System.Exception("Paper format not found");
                        }

                        if (layoutscale.Contains("FIT"))
                        {
                            psv.SetUseStandardScale(ps, true);
                            psv.SetStdScaleType(ps, StdScaleType.ScaleToFit);
                            psv.SetPlotCentered(ps, true);
                        }
                        else
                        {
                            psv.SetPlotPaperUnits(ps, PlotPaperUnit.Millimeters);
                            // "1=30" gives CustomScale(1, 30); a scale part with no '=' throws and
                            // goes to the catch below.
                            scale = Convert.ToDouble(layoutscale[1]);
                            psv.SetUseStandardScale(ps, false);
                            psv.SetCustomPrintScale(ps, new CustomScale(1, (1 * scale)));
                            psv.SetPlotCentered(ps, true);

                            var margin = ps.PlotPaperMargins;
                        }
                        // Same orientation mapping as the progress path: IsPrint flips which flag
                        // gives 90°.
                        if (IsPrint)
                        {
                            if (rotate.Equals("L"))
                            {
                                psv.SetPlotRotation(ps, PlotRotation.Degrees090);
                            }
                            else
                            {
                                psv.SetPlotRotation(ps, PlotRotation.Degrees000);
                            }
                        }
                        else
                        {
                            if (rotate.Equals("L"))
                            {
                                psv.SetPlotRotation(ps, PlotRotation.Degrees000);
                            }
                            else
                            {
                                psv.SetPlotRotation(ps, PlotRotation.Degrees090);
                            }
                        }
                        
                        psv.SetPlotCentered(ps, true);
                       

                        for (int nCopy = 0; nCopy < copy_count; ++nCopy)
                        {
                            PrintLayout(ps, layout.ObjectId, layout.LayoutName, pdfname, i);
                        }
                    

                    }
                }
            }
            catch (System.Exception e1)
            {
                // Reports the first failure and stops the loop at that point.
                Util.InfoMsg("알림=>", $"SetPlotSettingsAndPrint  Exception2 : {e1.Message}");
            }

        }





        /// <summary>
        /// Chooses, from the device's canonical media list, the paper whose area is nearest
        /// need_layout_size, applies it with a rotation and returns its localized name. A size is
        /// first read from the localized name text; if that parse throws, the paper is set on ps
        /// and its actual size is read instead. A second, more exact comparison uses the real paper
        /// size, minus margins when match_printable_area is set, and stops early on a near-exact
        /// area match.
        /// </summary>
        public string SetClosestMediaName(PlotSettings ps, Point2d need_layout_size, bool match_printable_area = true)
        {
            PlotSettingsValidator psv = PlotSettingsValidator.Current;

            // Now we are going to find a name that most closely matches the paper size we're interested in
            // because we do not want to use hardcoded names as they will be different on different machines
            psv.SetUseStandardScale(ps, false);
            // Scale-to-fit and refreshed lists are set before the media list is read, so the list
            // matches the current device.
            psv.SetStdScaleType(ps, StdScaleType.ScaleToFit);
            psv.RefreshLists(ps);
            StringCollection names = psv.GetCanonicalMediaNameList(ps);

            SelectedMedia best_match = new SelectedMedia() { Offset = 0, Name = "", Rotation = PlotRotation.Degrees000 };
            foreach (string media_name in names)
            {
                double width = 0, height = 0;
                bool locale_exist = true;
                try
                {
                    string locale_media_name = psv.GetLocaleMediaName(ps, media_name);
                    Point2d layout_size = GetSizeByLocaleMediaName(locale_media_name);
                    width = layout_size.X;
                    height = layout_size.Y;
                }
                catch
                {
                    psv.SetCanonicalMediaName(ps, media_name);
                    psv.SetPlotPaperUnits(ps, PlotPaperUnit.Millimeters);
                    width = ps.PlotPaperSize.X;
                    height = ps.PlotPaperSize.Y;
                    locale_exist = false;

                }

                // The 0.1 tolerance absorbs rounding in the parsed size. Example: need 297 x 420
                // on paper 420 x 297: 420.1 >= 297 but 297.1 < 420, so 90° is chosen.
                PlotRotation rt = (width + 0.1 < need_layout_size.X || height + 0.1 < need_layout_size.Y)
                    ? PlotRotation.Degrees090
                    : PlotRotation.Degrees000;
                // Area difference only: 420 x 297 against 297 x 420 gives offset 0, so orientation
                // does not change the score.
                double offset = Math.Abs(width * height - need_layout_size.X * need_layout_size.Y);

                // The first candidate is always recorded, because best_match starts with an empty
                // name.
                if (string.IsNullOrEmpty(best_match.Name) || offset < best_match.Offset)
                {
                    best_match.Update(media_name, offset, rt);
                }

                // A rotated paper that is still too small in either direction skips the exact
                // check, but may already have been recorded by the area comparison above.
                if (rt == PlotRotation.Degrees090 && (height < need_layout_size.X || width < need_layout_size.Y))
                {
                    continue;
                }
                if (locale_exist)
                {
                    // When the size came from the name text, the paper is now set on ps so its
                    // real size and margins can be read.
                    psv.SetCanonicalMediaName(ps, media_name);
                    psv.SetPlotPaperUnits(ps, PlotPaperUnit.Millimeters);
                    width = ps.PlotPaperSize.X;
                    height = ps.PlotPaperSize.Y;
                }

                if (match_printable_area)
                {
                    // The margins on both sides are subtracted, so the comparison uses the
                    // printable area rather than the full sheet.
                    width -= (ps.PlotPaperMargins.MinPoint.X + ps.PlotPaperMargins.MaxPoint.X);
                    height -= (ps.PlotPaperMargins.MinPoint.Y + ps.PlotPaperMargins.MaxPoint.Y);
                }

                offset = Math.Abs(width * height - need_layout_size.X * need_layout_size.Y);

                if (string.IsNullOrEmpty(best_match.Name) || offset < best_match.Offset)
                {
                    best_match.Update(media_name, offset, rt);
                    // A difference below 0.01 counts as an exact fit and ends the search early.
                    if (Math.Abs(best_match.Offset) < 0.01)
                    {
                        break;
                    }
                }
            }

            // The best paper and its rotation are written to ps, so the caller's settings reflect
            // the choice.
            psv.SetCanonicalMediaName(ps, best_match.Name);
            psv.SetPlotRotation(ps, best_match.Rotation);

            return psv.GetLocaleMediaName(ps, best_match.Name);
        }

        /// <summary>
        /// Holds the nearest candidate so far: its canonical name, area difference and rotation.
        /// </summary>
        private class SelectedMedia
        {
            public string Name = "";
            public double Offset = 0.0d;
            public PlotRotation Rotation = PlotRotation.Degrees000;

            public void Update(string name, double offset, PlotRotation rotation_type)
            {
                this.Name = name;
                this.Offset = offset;
                this.Rotation = rotation_type;
            }
        }

        private Point2d GetSizeByLocaleMediaName(string locale_media_name)
        {
            // Matches names ending in a parenthesised pair of numbers, for example "ISO A4 (210.00
            // x 297.00 MM)", which gives 210 and 297. A name with no such pair, such as "Letter",
            // is wrapped as "temp(Letter)", still fails to match, and matches[0] then throws;
            // SetClosestMediaName catches this and reads the paper size instead.
            Regex rx = new Regex(@"^.+?\((\d+(?:[,.]\d*)?)[^\d]+(\d+(?:[,.]\d*)?)[^\d]+\)$");
            if (!rx.IsMatch(locale_media_name))
            {
                locale_media_name = string.Format("temp({0})", locale_media_name);
            }
            MatchCollection matches = rx.Matches(locale_media_name);
            // The comma is replaced and invariant culture is used, so "297,00" and "297.00" both
            // read as 297.
            double width = Convert.ToDouble(matches[0].Groups[1].Value.Replace(",", "."), NumberFormatInfo.InvariantInfo);
            double height = Convert.ToDouble(matches[0].Groups[2].Value.Replace(",", "."), NumberFormatInfo.InvariantInfo);

            return new Point2d(width, height);
        }


        // Plots a given layout on a given plotter (plot_settings)
        public void PrintLayout(PlotSettings plot_settings, ObjectId layout_id, string layout_name, string filename, int ind)
        {

            // The previous BACKGROUNDPLOT value is saved and set to 0 so each file plots in the
            // foreground and finishes before the next entry starts; the finally block restores it
            // even when plotting throws.
            var prevBGP = Application.GetSystemVariable("BACKGROUNDPLOT");
            try
            {
                Application.SetSystemVariable("BACKGROUNDPLOT", 0);

                // A plot already in progress makes this call throw instead of starting a second
                // job.
                if (PlotFactory.ProcessPlotState != ProcessPlotState.NotPlotting)
                    throw new System.Exception("Sheet Set Progres error");

                // OverrideSettings makes the job use the built settings instead of those stored in
                // the layout.
                using (PlotInfo plot_info = new PlotInfo() { Layout = layout_id, OverrideSettings = plot_settings })
                {
                    Print(layout_name, plot_info, filename, ind);
                }
            }
            finally
            {
                Application.SetSystemVariable("BACKGROUNDPLOT", prevBGP);
            }
        }

        // Plots one sheet of the layout to the given file
        protected void Print(string layout_name, PlotInfo plot_info, string filename, int ind)
        {
            // Validate the provided plot configuration info 
            using (var pi_validator = new PlotInfoValidator { MediaMatchingPolicy = MatchingPolicy.MatchEnabled })
            {
                // The validator checks the settings before the engine starts, with media matching
                // enabled; invalid settings throw here, before any file is opened.
                pi_validator.Validate(plot_info);
            }

            using (var _plot_engine = PlotFactory.CreatePublishEngine())
            {
                using (var plot_progress = new PlotProgressDialog(false, 2, true))
                {
                    // ind is zero-based, so the third entry of 5 shows "3 / 5" in the title.
                    plot_progress.set_PlotMsgString(PlotMessageIndex.DialogTitle, "Custom Plot Progress   " + (ind + 1) + " / " + pdfPreview.Count().ToString());
                    plot_progress.set_PlotMsgString(PlotMessageIndex.SheetProgressCaption, string.Format("filename : {0}", filename));
                    plot_progress.set_PlotMsgString(PlotMessageIndex.CancelJobButtonMessage, "Cancel Shee");
                    plot_progress.set_PlotMsgString(PlotMessageIndex.CancelSheetButtonMessage, "Cancel Sheet");
                    plot_progress.set_PlotMsgString(PlotMessageIndex.SheetSetProgressCaption, "Sheet Set Progres:");
                    plot_progress.LowerPlotProgressRange = 0;
                    plot_progress.UpperPlotProgressRange = 100;
                    plot_progress.PlotProgressPos = 0;

                    // The engine calls that follow must keep this nesting: BeginPlot,
                    // BeginDocument, BeginPage, BeginGenerateGraphics, EndGenerateGraphics,
                    // EndPage, EndDocument, EndPlot.
                    plot_progress.OnBeginPlot();

                    // Start plotting 
                    _plot_engine.BeginPlot(plot_progress, null);

                    // Start a document in which we will put all the sheets
                    _plot_engine.BeginDocument(plot_info, DocumentName, null, 1 /*1 - one sheet = one page */, !string.IsNullOrEmpty(filename), filename);

                    // BeginDocument above writes to a file only when filename is not empty, using
                    // that name as the output path.
                    plot_progress.OnBeginSheet();

                    plot_progress.LowerSheetProgressRange = 0;
                    plot_progress.UpperSheetProgressRange = 100;
                    plot_progress.SheetProgressPos = 0;

                    // One page per document, so each record produces a single-page file.
                    using (var page_info = new PlotPageInfo())
                    {
                        // Start a new page
                        _plot_engine.BeginPage(page_info, plot_info, true, null);

                        // Call the BeginGenerateGraphics method of our PlotEngine object.
                        _plot_engine.BeginGenerateGraphics(null);

                        // Sheet progress is set by hand at fixed points (0, 50, 100) rather than
                        // from engine feedback.
                        plot_progress.SheetProgressPos = 50;

                        // Call the EndGenerateGraphics method of our PlotEngine object.
                        _plot_engine.EndGenerateGraphics(null);

                        // Finish the page
                        _plot_engine.EndPage(null);
                    }

                    plot_progress.SheetProgressPos = 100;
                    plot_progress.OnEndSheet();

                    // Finish the document.
                    _plot_engine.EndDocument(null);

                    plot_progress.PlotProgressPos = 100;
                    plot_progress.OnEndPlot();
                    // EndPlot runs after the progress dialog has reported the end, and both
                    // objects are disposed as this method returns.
                    _plot_engine.EndPlot(null);

                }
            }
        }
    }


}
