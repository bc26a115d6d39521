/*
 * Draws chained linear dimensions and bubble rows, and holds the state shared by all the
 * DimensionDraw commands. draw_dimension asks for a direction and three points and draws a first
 * rotated dimension. It keeps adding dimensions end to end on the same line until the user stops,
 * and can add an overall dimension one step further out. For horizontal and vertical runs it then
 * puts a numbered bubble at each distinct witness point. draw_bubble places bubbles in a row along
 * an axis, and each command rereads its settings from optutil.ini through Util.read_ini into the
 * fields below.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.AccessControl;
using System.Windows.Forms;
using Application = Autodesk.AutoCAD.ApplicationServices.Application;

namespace ixderia
{
    public partial class DimensionDraw
    {
        public DimensionDraw() { }

        /// <summary>
        /// Drawing scale; every size given in paper units is multiplied by it. set_paper overwrites
        /// this default on each command.
        /// </summary>
        private double scale = 100;
        private string dds_block = "";
        private string dds_dec = "";
        /// <summary>
        /// Block name shared between steps. CreateDimStyle sets it to the arrow block that SetDim
        /// requires, while the bubble and leader inserts overwrite it with their own block's name.
        /// CreateDimStyle must therefore run again before SetDim is used.
        /// </summary>
        private string blockname = "";
        private string dds_dec2 = "";
        private string dds_bbd = "";
        private string dds_textstyle = "";
        private string dds_paper = "";
        /// <summary>
        /// Bubble numbering rule: its length (1 or 2) and whether it is a digit decide the label
        /// format.
        /// </summary>
        private string bbd_dec1 = "";
        /// <summary>
        /// Label prefix and running number. fdds_no holds a character code when bbd_dec1 is a
        /// single non-digit.
        /// </summary>
        private string fdds_part = "X";
        private int fdds_no = 1;

        private short Dimclrt = 0;
        private double Dimtxt = 0;
        private double Dimdli = 0;
        /// <summary>
        /// Leader landing length and text height in paper units, both multiplied by scale where
        /// used.
        /// </summary>
        private double dds_gap1 = 0;
        private double dds_textheight = 0;
        /// <summary>
        /// Gap between the marked point and the bubble, in paper units before scaling.
        /// </summary>
        private double bbd_gap1 = 0;
        /// <summary>
        /// Location of the last dimension line drawn; draw_dimension lines its bubbles up on it.
        /// </summary>
        private Point3d prept3;
        /// <summary>
        /// Measured points of every dimension draw_dimension makes, in order and repeated where
        /// links meet. The list is cleared at the start of each run.
        /// </summary>
        private List<Point3d> listpt1 = new List<Point3d>();
        private List<Point3d> listpt2 = new List<Point3d>();
        /// <summary>
        /// Offset of an aligned dimension line from its measured points, set by DimAlign for the
        /// aligned bubble placement.
        /// </summary>
        private double bbd_sdslen = 0;
        private int cntdim = 0;

        /// <summary>
        /// Runs "-layer", "m", "dim" in the command context, and the final empty string acts as
        /// Enter to end the command. As an async void method it cannot be awaited, so the catch
        /// here is where its errors are reported.
        /// </summary>
        public async void MakeDimLayer()
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;


            try
            {
                await Application.DocumentManager.ExecuteInCommandContextAsync
                    (
                    async ( obj ) =>
                    {
                        await ed.CommandAsync( "-layer", "m", "dim", "" );
                    },
                    null
                    );
            }
            catch ( System.Exception ex )
            {
                doc.Editor.WriteMessage( "\nException: {0}\n", ex.Message );
            }
        }

        /// <summary>
        /// The selection is taken before switching to the command context. It is then passed to
        /// SCALE with base point at the origin and factor 5, and the empty string ends object
        /// selection.
        /// </summary>
        public async void ScaleSelectionBy5()
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;

            var psr = ed.GetSelection();
            if ( psr.Status != PromptStatus.OK )
            {
                return;
            }

            try
            {
                await Application.DocumentManager.ExecuteInCommandContextAsync
                    (
                    async ( obj ) =>
                    {
                        await ed.CommandAsync( "._scale", psr.Value, "", Point3d.Origin, 5 );
                    },
                    null
                    );
            }
            catch ( System.Exception ex )
            {
                doc.Editor.WriteMessage( "\nException: {0}\n", ex.Message );
            }
        }

        /// <summary>
        /// Writes the style values onto one dimension as overrides on the entity. tag_ multiplies
        /// Dimdli: with Dimdli 9, tag 1 gives 9, tag 2 gives 18 and tag 0 (dim_u) gives 0.
        /// blockname must name a block already in the drawing, or this throws, and dds_dec must be
        /// a whole number for Convert.ToInt32.
        /// </summary>
        private void SetDim(Database db_, Transaction tr_,
            RotatedDimension dim,
           int tag_)   // 1 single 2 double
        {
            if ( dim == null )
            {
                throw new System.Exception( "Wrong Object, Dimension expected" );
            }

            // block chk
            BlockTable bt = (BlockTable)tr_.GetObject( db_.BlockTableId, OpenMode.ForRead );
            if ( !bt.Has( blockname ) )
            {
                throw new System.Exception( "Not found: " + blockname );
            }
            ObjectId arId = bt[blockname];

            // LinetypeScale is set here but not in CreateDimStyle.
            dim.LinetypeScale = scale;
            dim.Dimscale = scale;
            dim.Dimtih = false;
            dim.Dimtoh = false;
            dim.Dimtad = 3;
            dim.Dimtix = true;
            dim.Dimtxt = Dimtxt;
            dim.Dimdsep = '.';
            dim.Dimexo = 2.0;
            dim.Dimexe = 2.0;
            dim.Dimgap = 0.5;
            dim.Dimdle = 2.0;
            dim.Dimclrt = Color.FromColorIndex( ColorMethod.ByAci, Dimclrt );
            dim.Dimdli = Dimdli * tag_;    // dimension 치수선 간격  tag가 1인 경우 단일  2인 경우 겹침
            dim.Dimasz = 1.2;
            dim.Dimdec = Convert.ToInt32( dds_dec );
            dim.Dimtmove = 2;
            dim.Dimtofl = true;
            dim.Dimupt = true;

            dim.Dimblk = arId;
        }

        public void draw_dimension( string dds_bbd_ )
        {
            // Returns H, V or A, turning ortho on for H and V and off for A. It returns X for the
            // Exit keyword or a cancel, which ends draw_dimension.
            string Select_Dir( Document doc_ )
            {
                string dir = "";
                PromptKeywordOptions pko = new PromptKeywordOptions( "\n H.Horizontal V:Vertical A:Aligned X.Exit" );
                pko.Keywords.Add( "H.Horizontal" );
                pko.Keywords.Add( "V.Vertical" );
                pko.Keywords.Add( "A.Aligned" );
                pko.Keywords.Add( "X.Exit" );
                pko.Keywords.Default = "H.Horizontal";
                pko.AllowNone = false;
                PromptResult pkr = doc_.Editor.GetKeywords( pko );
                if ( pkr.Status == PromptStatus.None | pkr.Status == PromptStatus.OK )
                {
                    if ( pkr.Status == PromptStatus.None | pkr.StringResult == "H.Horizontal" )
                    {
                        dir = "H";
                        Util.OrthoOn();
                    }
                    if ( pkr.Status == PromptStatus.None | pkr.StringResult == "V.Vertical" )
                    {
                        dir = "V";
                        Util.OrthoOn();
                    }
                    if ( pkr.Status == PromptStatus.None | pkr.StringResult == "A.Aligned" )
                    {
                        dir = "A";
                        Util.OrthoOff();
                    }
                    if ( pkr.Status == PromptStatus.None | pkr.StringResult == "X.Exit" )
                    {
                        dir = "X";
                    }
                }
                else
                {
                    dir = "X";
                }
                return dir;
            }

            // Returns "D" only when the reply is the Double keyword, and "S" for anything else,
            // including a cancel.
            string Select_double( Document doc_ )
            {
                string dbl = "S";
                PromptKeywordOptions pko = new PromptKeywordOptions( "\n S.Single D:Double" );
                pko.Keywords.Add( "S.Single" );
                pko.Keywords.Add( "D:Double" );
                pko.Keywords.Default = "D:Double";
                pko.AllowNone = false;
                PromptResult pkr = doc_.Editor.GetKeywords( pko );
                if ( pkr.Status == PromptStatus.None | pkr.Status == PromptStatus.OK )
                {
                    if ( pkr.StringResult == "D:Double" )
                    {
                        dbl = "D";
                    }
                }
                else
                {
                    dbl = "S";
                }
                return dbl;
            }

            // Sign of the 2D cross product of p1→p2 and p2→p3. It is 1 when p3 lies right of the
            // p1→p2 line (a clockwise turn), -1 when left, and 0 when on it. For p1 (0,0), p2
            // (10,0) and p3 (10,5), val = 0 − 5 × 10 = −50, giving −1.
            int orient( Point3d p1, Point3d p2, Point3d p3 )
            {
                int ori = -1;
                double val = ( p2.Y - p1.Y ) * ( p3.X - p2.X ) - ( p3.Y - p2.Y ) * ( p2.X - p1.X );
                if ( val < 0 )
                {
                    ori = -1;
                }
                else if ( val > 0 )
                {
                    ori = 1;
                }
                else
                {
                    ori = 0;
                }
                return ori;
            }

            // The point lists are cleared so bubbles mark only this run's dimensions.
            listpt1.Clear();
            listpt2.Clear();
            Dimclrt = Convert.ToInt16( Util.read_ini("FormDDS", "dds_textcolor", "3", 132, dbconn.ExePath + "optutil.ini").ToString() );
            // CreateDimStyle below reads this key again and overwrites Dimtxt, so the value set
            // here does not reach the dimensions.
            Dimtxt = Convert.ToDouble( Util.read_ini("FormDDS", "dds_textheight", "3", 132, dbconn.ExePath + "optutil.ini").ToString() );
            _ = Util.ConvDou( Util.read_ini("FormDDS", "dds_gap1", "9", 132, dbconn.ExePath + "optutil.ini").ToString() );

            dds_block = Util.read_ini("FormDDS", "dds_block", "sadot", 132, dbconn.ExePath + "optutil.ini").ToString();
            dds_dec = Util.read_ini("FormDDS", "dds_dec", "0", 132, dbconn.ExePath + "optutil.ini").ToString();
            dds_dec2 = Util.read_ini("FormDDS", "dds_dec2", "0", 132, dbconn.ExePath + "optutil.ini").ToString();
            dds_bbd = Util.read_ini("FormDDS", "dds_bbd", "0", 132, dbconn.ExePath + "optutil.ini").ToString();
            // Called with "SDR", bubbles stay off whatever the ini file says, because only dds_bbd
            // "1" turns them on further down.
            if ( dds_bbd_.Equals( "SDR" ) )
            {
                dds_bbd = "2";
            }
            bbd_dec1 = Util.read_ini("FormDDS", "bbd_dec1", "0", 132, dbconn.ExePath + "optutil.ini").ToString();
            bbd_gap1 = Util.ConvDou( Util.read_ini("FormDDS", "bbd_dec2", "0", 132, dbconn.ExePath + "optutil.ini").ToString() );

            dds_textheight = Util.ConvDou( Util.read_ini("FormBBD", "dds_textheight", "4", 132, dbconn.ExePath + "optutil.ini").ToString() );
            set_paper();
            int ortagp = 0;
            // Same label parsing as draw_bubble: "A1" gives prefix A and start 1, "5" gives start
            // 5, and "A" gives start 65. A two-character value whose second character is not a
            // digit keeps the previous fdds_no. Any other length ends the command before anything
            // is drawn.
            if ( dds_bbd.Equals( "1" ) )
            {
                if ( bbd_dec1.Length == 2 )
                {
                    fdds_part = bbd_dec1.Substring( 0, 1 );
                    if ( int.TryParse( bbd_dec1.Substring( 1, 1 ), out int result ) )
                    {
                        fdds_no = Convert.ToInt32( bbd_dec1.Substring( 1, 1 ) );
                    }
                }
                else if ( bbd_dec1.Length == 1 )
                {
                    if ( int.TryParse( bbd_dec1.Substring( 0, 1 ), out int result ) )
                    {
                        fdds_no = Convert.ToInt32( bbd_dec1 );
                    }
                    else
                    {
                        char bbd_char = Char.Parse( bbd_dec1.ToString() );
                        fdds_no = bbd_char;
                    }
                }
                else
                {
                    return;
                }
            }

            // The style is rebuilt after the ini reads and before any dimension is drawn. This
            // also resets blockname to the arrow block that SetDim needs and rereads scale.
            CreateDimStyle( "sasacdim" );
            // preY holds the picked location point. The helpers read it when tag is not 1, to
            // place the overall dimension.
            Point3d preY = new Point3d( 0, 0, 0 );

            // Draws one aligned dimension from pt1_ to pt2_ at fang_ degrees, commits tr_, and
            // returns pt2_ as the start of the next link. Every helper commits the transaction it
            // is given, so the caller starts a new one for each call. With tag 1 the line passes
            // through pt3_. Otherwise it sits |gap13_| + db_.Dimdli × scale from the midpoint,
            // turned 90° right of fang_ when angdir_ is positive and left otherwise.
            Point3d DimAlign( Document doc_, Database db_, Editor ed_, Transaction tr_,
                Point3d pt1_, Point3d pt2_, Point3d pt3_, int angdir_, double fang_, double gap13_, int tag )
            {
                _ = Math.Round( Util.GetDistance( Util.ConPointF( pt1_ ), Util.ConPointF( pt2_ ) ) );
                Point3d ptEnd = pt2_;
                Point3d ptMid = Util.getcenter_twopoint( pt1_.X, pt1_.Y, ptEnd.X, ptEnd.Y );
                Point3d ptLoc = new Point3d( 0, 0, 0 );
                if ( tag == 1 )
                {
                    ptLoc = pt3_;
                }
                else if ( angdir_ > 0 )
                {
                    ptLoc = Util.PolarPoints( new Point3d( ptMid.X, ptMid.Y, 0 ), Util.ConDegToRad( fang_ ) - Util.ConDegToRad( 90 ), Math.Abs( gap13_ ) + db_.Dimdli * scale );
                }
                else
                {
                    ptLoc = Util.PolarPoints( new Point3d( ptMid.X, ptMid.Y, 0 ), Util.ConDegToRad( fang_ ) + Util.ConDegToRad( 90 ), Math.Abs( gap13_ ) + db_.Dimdli * scale );
                }
                // Stored for the aligned bubble helper as the distance of the dimension line from
                // its measured points.
                bbd_sdslen = Math.Abs( gap13_ ) + db_.Dimdli * scale;

                _ = (DimStyleTableRecord)tr_.GetObject( db_.Dimstyle, OpenMode.ForRead );
                BlockTableRecord btr = (BlockTableRecord)tr_.GetObject( db_.CurrentSpaceId, OpenMode.ForWrite );
                Point3d dimPt1 = new Point3d( pt1_.X, pt1_.Y, 0 );
                Point3d dimPt2 = new Point3d( ptEnd.X, ptEnd.Y, 0 );
                Point3d dimPt3 = new Point3d( ptLoc.X, ptLoc.Y, 0 );
                RotatedDimension rdim = new RotatedDimension( Util.ConDegToRad( fang_ ), dimPt1, dimPt2, dimPt3, "", db_.Dimstyle );
                SetDim( db_, tr_, rdim, tag );
                prept3 = ptLoc;
                listpt1.Add( dimPt1 );
                listpt1.Add( dimPt2 );
                // GetPoint returns points in the current UCS, so the finished dimension is
                // transformed to world coordinates before it is added.
                rdim.TransformBy( ed_.CurrentUserCoordinateSystem );
                btr.AppendEntity( rdim );
                tr_.AddNewlyCreatedDBObject( rdim, true );
                tr_.Commit();
                cntdim++;
                return ptEnd;
            }

            // Horizontal version: rotation 0 measures the X distance. With tag 1 the line passes
            // through pt3_. Otherwise it moves Dimdli × scale from the location's Y, down when
            // angdir_ contains "-" and up otherwise. With location Y 1000, Dimdli 9 and scale 100,
            // "Y-" gives Y 100 and "Y+" gives 1900.
            Point3d DimHorizontal( Document doc_, Database db_, Editor ed_, Transaction tr_,
                Point3d pt1_, Point3d pt2_, Point3d pt3_, string angdir_, int tag )
            {
                Point3d ptEnd = pt2_;
                Point3d ptMid = Util.getcenter_twopoint( pt1_.X, pt1_.Y, ptEnd.X, ptEnd.Y );
                Point3d ptLoc = new Point3d( 0, 0, 0 );
                if ( tag == 1 )
                {
                    ptLoc = pt3_;
                }
                else if ( angdir_.Contains( "-" ) )
                {
                    double dimY = preY.Y - db_.Dimdli * scale;
                    ptLoc = new Point3d( ptMid.X, dimY, 0 );
                }
                else
                {
                    double dimY = preY.Y + db_.Dimdli * scale;
                    ptLoc = new Point3d( ptMid.X, dimY, 0 );
                }

                _ = (DimStyleTableRecord)tr_.GetObject( db_.Dimstyle, OpenMode.ForRead );
                BlockTableRecord btr = (BlockTableRecord)tr_.GetObject( db_.CurrentSpaceId, OpenMode.ForWrite );
                Point3d dimPt1 = new Point3d( pt1_.X, pt1_.Y, 0 );
                Point3d dimPt2 = new Point3d( ptEnd.X, ptEnd.Y, 0 );
                Point3d dimPt3 = new Point3d( ptLoc.X, ptLoc.Y, 0 );
                RotatedDimension rdim = new RotatedDimension( 0, dimPt1, dimPt2, dimPt3, "", db_.Dimstyle );
                SetDim( db_, tr_, rdim, tag );
                rdim.TransformBy( ed_.CurrentUserCoordinateSystem );
                btr.AppendEntity( rdim );
                prept3 = ptLoc;
                listpt1.Add( dimPt1 );
                listpt1.Add( dimPt2 );
                tr_.AddNewlyCreatedDBObject( rdim, true );
                tr_.Commit();
                return ptEnd;
            }

            // Vertical version: rotation π/2 measures the Y distance, and the same offset rule
            // acts on X, moving left for "X-" and right otherwise.
            Point3d DimVertical( Document doc_, Database db_, Editor ed_, Transaction tr_,
                Point3d pt1_, Point3d pt2_, Point3d pt3_, string angdir_, int tag )
            {
                Point3d ptEnd = pt2_;
                Point3d ptMid = Util.getcenter_twopoint( pt1_.X, pt1_.Y, ptEnd.X, ptEnd.Y );
                Point3d ptLoc = new Point3d( 0, 0, 0 );
                if ( tag == 1 )
                {
                    ptLoc = pt3_;
                }
                else if ( angdir_.Contains( "-" ) )
                {
                    double dimX = preY.X - db_.Dimdli * scale;
                    ptLoc = new Point3d( dimX, ptMid.Y, 0 );
                }
                else
                {
                    double dimX = preY.X + db_.Dimdli * scale;
                    ptLoc = new Point3d( dimX, ptMid.Y, 0 );
                }

                _ = (DimStyleTableRecord)tr_.GetObject( db_.Dimstyle, OpenMode.ForRead );
                BlockTableRecord btr = (BlockTableRecord)tr_.GetObject( db_.CurrentSpaceId, OpenMode.ForWrite );
                Point3d dimPt1 = new Point3d( pt1_.X, pt1_.Y, 0 );
                Point3d dimPt2 = new Point3d( ptEnd.X, ptEnd.Y, 0 );
                Point3d dimPt3 = new Point3d( ptLoc.X, ptLoc.Y, 0 );
                RotatedDimension rdim = new RotatedDimension( Math.PI / 2, dimPt1, dimPt2, dimPt3, "", db_.Dimstyle );
                SetDim( db_, tr_, rdim, tag );
                rdim.TransformBy( ed_.CurrentUserCoordinateSystem );
                btr.AppendEntity( rdim );
                tr_.AddNewlyCreatedDBObject( rdim, true );
                prept3 = ptLoc;
                listpt1.Add( dimPt1 );
                listpt1.Add( dimPt2 );
                tr_.Commit();
                return ptEnd;
            }


            Document doc;
            Database db;
            Editor ed;

            string ar_dirs;

            Point3d insV = new Autodesk.AutoCAD.Geometry.Point3d( 0, 0, 0 );
            Point3d insV2 = new Autodesk.AutoCAD.Geometry.Point3d( 0, 0, 0 );
            PromptPointOptions _opts;
            PromptPointResult _res;
            Point3d pt1;
            Point3d pt2;
            Point3d pt3;


            doc = Application.DocumentManager.MdiActiveDocument;
            db = doc.Database;
            ed = doc.Editor;

            // X here returns before any point is asked for.
            ar_dirs = Select_Dir( doc );
            if ( ar_dirs.Equals( "X" ) )
            {
                return;
            }

            ortagp = 0;
            insV = new Point3d( 0, 0, 0 );
            _opts = new PromptPointOptions("\nPick the first point: ");
            _res = ed.GetPoint(_opts);
            if ( _res.Status != PromptStatus.OK ) return;
            pt1 = _res.Value;
            insV = _res.Value;

            insV2 = new Point3d( 0, 0, 0 );
            _opts = new PromptPointOptions("\nPick the Second point: ");
            _opts.BasePoint = insV;
            _opts.UseBasePoint = true;
            _res = ed.GetPoint( _opts );
            if ( _res.Status != PromptStatus.OK ) return;
            pt2 = _res.Value;
            var pt2b = _res.Value;
            insV2 = _res.Value;
            // Location point: the dimension line of every link in the chain passes through it.
            pt3 = insV2;

            var insV2b = new Point3d( 0, 0, 0 );
            _opts = new PromptPointOptions("\nPick the Location point: ");
            _opts.BasePoint = insV2;
            _opts.UseBasePoint = true;
            _res = ed.GetPoint( _opts );
            if ( _res.Status != PromptStatus.OK ) return;
            insV2b = _res.Value;
            insV2 = insV2b;
            preY = insV2b;

            // lineAngle sets the aligned dimension's rotation. gapangle2, the angle from the
            // second point to the location, becomes the side string (Y+, Y-, X+ or X-) used for
            // the overall-dimension offset and for the bubbles.
            double lineAngle = Util.GetAngle2(Util.ConPointF(insV), Util.ConPointF(pt2));


            double gapangle2 =Util.GetAngle2(Util.ConPointF(pt2), Util.ConPointF(insV2));

            string angle_selector = Util.GetDirection_Dir(gapangle2);

            // locationOffset is the perpendicular distance from the location to the line through
            // the first two points. It is the sine of the angle between the two rays from the
            // first point, times the distance to the location. For pt1 (0,0), pt2 (100,0) and
            // location (50,30), that is sin 30.96° × 58.31 ≈ 30. Past 180° the sine turns
            // negative, and DimAlign removes the sign with Math.Abs.
            double locationDistance = Util.GetDistance( Util.ConPointF( insV ), Util.ConPointF( insV2 ) );

            double la01_angle = Util.GetAngle2(Util.ConPointF(insV), Util.ConPointF(pt2));
            double la02_angle = Util.GetAngle2(Util.ConPointF(insV), Util.ConPointF(insV2));
            double _angle = Math.Max( la01_angle, la02_angle ) - Math.Min( la01_angle, la02_angle );

            double locationOffset = 0;

            locationOffset = Math.Sin( Util.ConDegToRad( _angle ) ) * locationDistance;

            // ortagp records which side of the measured line the location lies on, and so picks
            // the side DimAlign offsets the overall dimension to.
            ortagp = orient( insV, pt2, insV2 );

            doc = Application.DocumentManager.MdiActiveDocument;
            db = doc.Database;
            ed = doc.Editor;
            // First link, from the first point to the second; the helper commits this transaction.
            using ( Transaction tr = db.TransactionManager.StartTransaction() )
            {
                if ( ar_dirs.Equals( "H" ) )
                {
                    pt2 = DimHorizontal( doc, db, ed, tr, insV, pt2, insV2, angle_selector, 1 );
                }

                if ( ar_dirs.Equals( "V" ) )
                {
                    pt2 = DimVertical( doc, db, ed, tr, insV, pt2, insV2, angle_selector, 1 );
                }

                if ( ar_dirs.Equals( "A" ) )
                {
                    pt2 = DimAlign( doc, db, ed, tr, insV, pt2, insV2, ortagp, lineAngle, locationOffset, 1 );
                }
            }

            insV = pt2;
            pt3 = pt2;
            int cntg = 0;
            // Chain loop: each pick is dimensioned from the previous end point on the same
            // location line, so the dimensions follow one another. Any reply that is not a point
            // ends the loop. An ArgumentException is shown and the loop asks again.
            while ( true )
            {
                try
                {
                    doc = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
                    db = doc.Database;
                    ed = doc.Editor;

                    using ( Transaction tr = db.TransactionManager.StartTransaction() )
                    {
                        Autodesk.AutoCAD.Internal.Utils.SetFocusToDwgView();

                        _opts = new PromptPointOptions("\n" + cntg.ToString());
                        _opts.SetMessageAndKeywords("\nSelect Next Point: or Exit [Enter]", "Enter");
                        _opts.AppendKeywordsToMessage = true;
                        _opts.AllowArbitraryInput = true;
                        _opts.BasePoint = pt2;
                        _opts.UseBasePoint = true;
                        _res = ed.GetPoint( _opts );

                        if ( _res.Status == PromptStatus.Keyword ) break;
                        if ( _res.Status == PromptStatus.Cancel ) break;
                        if ( _res.Status != PromptStatus.OK ) break;
                        pt2b = _res.Value;

                        if ( cntg == 0 )
                        {
                            if ( ar_dirs.Equals( "H" ) )
                            {
                                pt2 = DimHorizontal( doc, db, ed, tr, insV, pt2b, insV2, angle_selector, 1 );
                            }

                            if ( ar_dirs.Equals( "V" ) )
                            {
                                pt2 = DimVertical( doc, db, ed, tr, insV, pt2b, insV2, angle_selector, 1 );
                            }

                            if ( ar_dirs.Equals( "A" ) )
                            {
                                pt2 = DimAlign( doc, db, ed, tr, insV, pt2b, insV2, ortagp, lineAngle, locationOffset, 1 );
                            }
                        }
                        else
                        {
                            if ( ar_dirs.Equals( "V" ) )
                            {
                                pt2 = DimVertical( doc, db, ed, tr, insV, pt2b, insV2, angle_selector, 1 );
                            }

                            if ( ar_dirs.Equals( "H" ) )
                            {
                                pt2 = DimHorizontal( doc, db, ed, tr, pt3, pt2b, insV2, angle_selector, 1 );
                            }

                            if ( ar_dirs.Equals( "A" ) )
                            {
                                pt2 = DimAlign( doc, db, ed, tr, insV, pt2b, insV2, ortagp, lineAngle, locationOffset, 1 );
                            }
                        }

                        // The new end point becomes the start of the next link.
                        insV = pt2;
                        pt3 = pt2;

                        cntg++;
                    }
                }
                catch ( ArgumentException ex )
                {
                    Util.InfoMsg( "error", ex.Message.ToString() );
                }


              
                cntg++;
               
            }
            // Double adds an overall dimension from the very first point to the last end point
            // with tag 2. It sits one Dimdli × scale step beyond the location line, and SetDim
            // doubles its Dimdli.
            string dds_double = Select_double( doc );
            if ( dds_double.Equals( "D" ) )
            {
                doc = Application.DocumentManager.MdiActiveDocument;
                db = doc.Database;
                ed = doc.Editor;
                insV = pt1;
                using ( Transaction tr = db.TransactionManager.StartTransaction() )
                {
                    if ( ar_dirs.Equals( "V" ) )
                    {
                        pt2 = DimVertical( doc, db, ed, tr, insV, pt2, insV2, angle_selector, 2 );
                    }

                    if ( ar_dirs.Equals( "H" ) )
                    {
                        pt2 = DimHorizontal( doc, db, ed, tr, insV, pt2, insV2, angle_selector, 2 );
                    }

                    if ( ar_dirs.Equals( "A" ) )
                    {
                        pt2 = DimAlign( doc, db, ed, tr, insV, pt2, insV2, ortagp, lineAngle, locationOffset, 2 );
                    }
                }
            }

            // Bubbles are drawn only for horizontal and vertical runs. Distinct drops the repeated
            // points where links meet, so each witness point gets one bubble. Each bubble sits at
            // its point's X (or Y) on prept3, the last line drawn, which is the overall one when
            // Double was chosen. The number advances by one per bubble.
            if ( dds_bbd.Equals( "1" ) )
            {
                listpt1 = listpt1.Distinct().ToList();
                for ( int cnt = 0; cnt < listpt1.Count; cnt++ )
                {
                    using ( Transaction tr2 = db.TransactionManager.StartTransaction() )
                    {
                        if ( ar_dirs.Equals( "H" ) )
                        {
                            insV = new Point3d( ( listpt1[cnt].X ), ( prept3.Y ), 0 );
                            draw_bubble_Insert_Point( doc, db, ed, tr2, insV, angle_selector, gapangle2 );
                            fdds_no = fdds_no + 1;
                        }
                        if ( ar_dirs.Equals( "V" ) )
                        {
                            insV = new Point3d( ( prept3.X ), ( listpt1[cnt].Y ), 0 );
                            draw_bubble_Insert_Point( doc, db, ed, tr2, insV, angle_selector, gapangle2 );
                            fdds_no = fdds_no + 1;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Places a row of bubbles using settings from the FormBBD ini section. A start point and a
        /// direction point, picked with ortho on, fix the side. Every later pick is squared onto
        /// the row through the start point and gets the next number.
        /// </summary>
        public void draw_bubble()
        {
            dds_dec = Util.read_ini("FormBBD", "dds_dec", "X1", 132, dbconn.ExePath + "optutil.ini").ToString();
            dds_textstyle = Util.read_ini("FormBBD", "dds_textstyle", "standard", 132, dbconn.ExePath + "optutil.ini").ToString();
            dds_gap1 = Util.ConvDou(Util.read_ini("FormBBD", "dds_gap1", "5", 132, dbconn.ExePath + "optutil.ini").ToString());
            dds_textheight = Util.ConvDou( Util.read_ini("FormBBD", "dds_textheight", "4", 132, dbconn.ExePath + "optutil.ini").ToString() );

            bbd_dec1 = Util.read_ini("FormBBD", "bbd_dec1", "0", 132, dbconn.ExePath + "optutil.ini").ToString();
            bbd_gap1 = Util.ConvDou( Util.read_ini("FormBBD", "bbd_dec2", "0", 132, dbconn.ExePath + "optutil.ini").ToString() );
            set_paper();

            // Label start from bbd_dec1, parsed as in draw_dimension. An empty or longer value
            // ends the command without drawing.
            if ( bbd_dec1.Length == 2 )
            {
                fdds_part = bbd_dec1.Substring( 0, 1 );
                if ( int.TryParse( bbd_dec1.Substring( 1, 1 ), out int result ) )
                {
                    fdds_no = Convert.ToInt32( bbd_dec1.Substring( 1, 1 ) );
                }
            }
            else if ( bbd_dec1.Length == 1 )
            {
                if ( int.TryParse( bbd_dec1.Substring( 0, 1 ), out int result ) )
                {
                    fdds_no = Convert.ToInt32( bbd_dec1 );
                }
                else
                {
                    char bbd_char = Char.Parse( bbd_dec1.ToString() );
                    fdds_no = bbd_char;
                }
            }
            else
            {
                return;
            }

            Document doc;
            Database db;
            Editor ed;
            List<Entity> selectedEntities = new List<Entity>();
            doc = Application.DocumentManager.MdiActiveDocument;
            db = doc.Database;
            ed = doc.Editor;

            try
            {
                var insV = new Point3d( 0, 0, 0 );
                PromptPointOptions _opts = new PromptPointOptions( "\n 시작점 1: " );

                PromptPointResult _res = ed.GetPoint( _opts );
                if ( _res.Status != PromptStatus.OK )
                {
                    return;
                }

                var pt1 = _res.Value;
                insV = _res.Value;
                Util.OrthoOn();

                var insV2 = new Point3d( 0, 0, 0 );
                _opts = new PromptPointOptions( "\n 방향 point : " );
                _opts.BasePoint = insV;
                _opts.UseBasePoint = true;
                _res = ed.GetPoint( _opts );
                if ( _res.Status != PromptStatus.OK )
                {
                    return;
                }
                var pt2 = _res.Value;
                insV2 = _res.Value;


                //정각도
                var gapangle1 = Util.GetAngle2(Util.ConPointF(insV), Util.ConPointF(pt2));
                // The side string from the second pick sets both the bubble offset and which
                // coordinate of later picks is kept.
                var ar_dirs = Util.GetDirection_Dir(gapangle1);

                var bbdtext = fdds_part + fdds_no.ToString();

                // The first bubble marks the start point itself, and fdds_no then advances so the
                // next pick gets the next number.
                using ( Transaction acTrans = db.TransactionManager.StartTransaction() )
                {
                    draw_bubble_Insert_Point( doc, db, ed, acTrans, insV, ar_dirs, gapangle1 );
                    fdds_no++;
                }

                Point3d inv3 = new Point3d( 0, 0, 0 );
                Point3d ptSave = new Point3d( 0, 0, 0 );
                Point3d ptSave_new = new Point3d( 0, 0, 0 );
                int cnt = 0;
                while ( true )
                {
                    try
                    {
                        doc = Application.DocumentManager.MdiActiveDocument;
                        db = doc.Database;
                        ed = doc.Editor;

                        using ( Transaction acTrans = db.TransactionManager.StartTransaction() )
                        {
                            Autodesk.AutoCAD.Internal.Utils.SetFocusToDwgView();

                            _opts = new PromptPointOptions( "\n" + cnt.ToString() );
                            _opts.SetMessageAndKeywords( "\nSelect Next Point: or Exit [Enter]", "Enter" );
                            _opts.AppendKeywordsToMessage = true;
                            _opts.AllowArbitraryInput = true;

                            _res = ed.GetPoint( _opts );

                            // Any reply other than a point ends the row.
                            if ( _res.Status == PromptStatus.Keyword ) break;
                            if ( _res.Status == PromptStatus.Cancel ) break;
                            if ( _res.Status != PromptStatus.OK ) break;

                            ptSave = _res.Value;
                            // For Y+ or Y- the row runs along X at the start point's Y, so only
                            // the picked X is kept; for X+ or X- only the picked Y is kept. With
                            // start (0,0), side Y+ and a pick at (250,80), the bubble goes at
                            // (250,0).
                            if ( ar_dirs.Equals( "Y+" ) || ar_dirs.Equals( "Y-" ) )
                            {
                                ptSave_new = new Point3d( ptSave.X, insV.Y, 0 );
                            }
                            if ( ar_dirs.Equals( "X+" ) || ar_dirs.Equals( "X-" ) )
                            {
                                ptSave_new = new Point3d( insV.X, ptSave.Y, 0 );
                            }
                            draw_bubble_Insert_Point( doc, db, ed, acTrans, ptSave_new, ar_dirs, gapangle1 );
                            fdds_no++;
                            cnt++;
                        }
                    }
                    catch(ArgumentException ex )
                    {
                        Util.InfoMsg( "error", ex.Message.ToString() );
                    }
                    cnt++;
                }

            }
            catch(System.Exception ex )
            {
                ed.WriteMessage("\nDid not find entities");
                Util.InfoMsg("error", ex.Message.ToString());
            }
        }
    }
}
