/*
 * Dimension-style setup shared by the drawing commands. ap_dds shows FormSDS and then calls
 * draw_dimension. CreateDimStyle loads the FormDDS ini settings into the shared fields, builds or
 * updates the named style, makes it current and sets its arrow block. set_paper derives scale from
 * the stored scale and the paper size. Several commands call CreateDimStyle before drawing, and
 * SetDim later copies its fields and blockname onto each dimension.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using System;

using System.IO;
using System.Windows.Forms;
using Application = Autodesk.AutoCAD.ApplicationServices.Application;

namespace ixderia
{
    public partial class DimensionDraw
    {
        public void ap_dds()
        {

            CreateDimStyle( "sasacdim" );

            Document doc = Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;

            Editor ed = doc.Editor;

            using ( FormSDS frm = new FormSDS() )
            {
                frm.StartPosition = FormStartPosition.CenterParent;

                var result = frm.ShowDialog();
                // Abort is the dialog's second go-ahead: it first takes scale from a picked block,
                // then draws as OK does.
                if ( result == DialogResult.OK || result == DialogResult.Abort )
                {
                    if ( result == DialogResult.Abort )
                    {
                        PromptEntityOptions opts = new PromptEntityOptions("\n축적을 참조할 블럭을 선택 하세요.: ");
                        opts.SetRejectMessage( "\nSelect only BLOCK" );
                        opts.AddAllowedClass( typeof( BlockReference ), false );
                        PromptEntityResult res = ed.GetEntity( opts );
                        if ( res.Status != PromptStatus.OK )
                        {
                            return;
                        }

                        using (doc.LockDocument())
                        using ( Transaction trans = db.TransactionManager.StartTransaction() )
                        {

                            BlockReference br = trans.GetObject( res.ObjectId, OpenMode.ForRead ) as BlockReference;

                            var LowPoint = br.Bounds.Value.MinPoint;
                            var HighPoint = br.Bounds.Value.MaxPoint;
                            Scale3d sc1 = br.ScaleFactors;


                            // Only the X scale factor is used. It is written back as dds_sacle
                            // because draw_dimension calls set_paper, which rereads that key. A
                            // block scaled 50 on A3 paper therefore ends at scale 25.
                            scale = sc1.X;
                            Util.add_ini("FormDDS", "dds_sacle", scale.ToString(), dbconn.ExePath + "optutil.ini");
                        }
                    }




                    draw_dimension( "SDS" );


                }

            }
        }

        /// <summary>
        /// Returns the block table id of the arrow block named by the FormDDS dds_block key,
        /// inserting it from the dim folder at the origin first. The using disposes the caller's
        /// transaction on return, so the caller must not use it afterwards. A block still missing
        /// from the table throws.
        /// </summary>
        public ObjectId GetDimStyle_dotid( Database db, Transaction trans, string sname )
        {
            dds_block = Util.read_ini("FormDDS", "dds_block", "sadot", 132, dbconn.ExePath + "optutil.ini").ToString();

            string dim_db;

            dim_db = dbconn.DWGPath + "dim\\" + dds_block + ".dwg";

            blockname = Path.GetFileNameWithoutExtension( dim_db );

            using ( trans ) // Starts the transaction
            {
                ObjectId blockid = Util.InsertBlock( new Autodesk.AutoCAD.Geometry.Point3d(0, 0, 0), dim_db, blockname, 0, 0, 0, "", "", "", true);
                var brt = Util.GetBlockWidthAndHeight( trans.GetObject( blockid, OpenMode.ForWrite ) as BlockReference, true );

                BlockTable bt = (BlockTable)trans.GetObject( db.BlockTableId, OpenMode.ForWrite );
                if ( !bt.Has( blockname ) )
                {
                    Application.SetSystemVariable( "DIMBLK", blockname );
                }

                BlockTable blockTable = (BlockTable)trans.GetObject( db.BlockTableId, OpenMode.ForWrite );
                if ( !blockTable.Has( blockname ) )
                {
                    throw new System.Exception( "Not found: " + blockname );
                }
                ObjectId arId = blockTable[blockname];

                return arId;
            }
        }
      
        /// <summary>
        /// Reads the FormDDS settings and applies them to dimension style sname, creating the style
        /// if it is absent. The rest of the class relies on the values set here for scale, Dimclrt,
        /// Dimtxt, Dimdli, dds_dec, dds_textstyle and blockname.
        /// </summary>
        public void CreateDimStyle( string sname )
        {
            Util.CreateLayer( "dim" );
            Database db = Application.DocumentManager.MdiActiveDocument.Database;

            set_paper();
            Dimclrt = Convert.ToInt16( Util.read_ini("FormDDS", "dds_textcolor", "3", 132, dbconn.ExePath + "optutil.ini").ToString() );
            Dimtxt = Convert.ToDouble( Util.read_ini("FormDDS", "dds_textheight", "2.7", 132, dbconn.ExePath + "optutil.ini").ToString() );
            Dimdli = Util.ConvDou( Util.read_ini("FormDDS", "dds_gap1", "9", 132, dbconn.ExePath + "optutil.ini").ToString() );

            dds_block = Util.read_ini("FormDDS", "dds_block", "sadot", 132, dbconn.ExePath + "optutil.ini").ToString();
            dds_dec = Util.read_ini("FormDDS", "dds_dec", "0", 132, dbconn.ExePath + "optutil.ini").ToString();

            dds_textstyle = Util.read_ini("FormDDS", "dds_textstyle", "standard", 132, dbconn.ExePath + "optutil.ini").ToString();

            // If SetTextStyle throws, "standard" is used instead for the style's text style below.
            try
            {
                Util.SetTextStyle( dds_textstyle );
            }
            catch ( Exception )
            {
                dds_textstyle = "standard";
            }

            using ( Transaction tr = db.TransactionManager.StartTransaction() )
            {
                // LTSCALE is set to the same scale used for the dimensions.
                Application.SetSystemVariable( "LTSCALE", scale );
                Application.SetSystemVariable( "dimtxsty", dds_textstyle );
                DimStyleTable ds = (DimStyleTable)tr.GetObject( db.DimStyleTableId, OpenMode.ForRead );

                ObjectId jdim = ObjectId.Null; // 선언 

                if ( !ds.Has( sname ) )
                {
                    ds.UpgradeOpen();
                    DimStyleTableRecord ndim = new DimStyleTableRecord();

                    ndim.Name = sname;
                    jdim = ds.Add( ndim );
                    tr.AddNewlyCreatedDBObject( ndim, true );
                }
                else
                {
                    jdim = ds[sname];
                }

                // Every value below is rewritten on each call, whether the record is new or
                // existing, so ini changes reach the style.
                DimStyleTableRecord curr_style = (DimStyleTableRecord)tr.GetObject( jdim, OpenMode.ForWrite );
                if ( curr_style == null )
                {
                    throw new System.Exception( "Wrong Object, Dimension expected" );
                }

                // db.Dimstyle is the style id that draw_dimension's helpers pass to each new
                // RotatedDimension.
                db.Dimstyle = curr_style.ObjectId;

                curr_style.Dimtxsty = Util.GetTextStyle( dds_textstyle );
                curr_style.Dimscale = scale;
                curr_style.Dimtih = false;
                curr_style.Dimtoh = false;
                curr_style.Dimtad = 3;
                curr_style.Dimtix = true;
                curr_style.Dimtxt = Dimtxt;

                curr_style.Dimdsep = '.';
                curr_style.Dimexo = 2;
                curr_style.Dimexe = 2;
                curr_style.Dimgap = 0.5;


                curr_style.Dimdle = 2;
                curr_style.Dimclrt = Color.FromColorIndex( ColorMethod.ByAci, Dimclrt );
                curr_style.Dimdli = Dimdli;
                curr_style.Dimasz = 1.2;
                // dds_dec must be a whole-number string, or Convert.ToInt32 throws here.
                curr_style.Dimdec = Convert.ToInt32( dds_dec );
                curr_style.Dimtmove = 2;
                curr_style.Dimtofl = true; // 보조선사이에 text 뜨는고 여부
                curr_style.Dimupt = true; // 구성요소 특성에 약간 변화 생겨도 자동 위치 설정

                string dim_db = dbconn.DWGPath + "dim\\" + dds_block + ".dwg";
                blockname = Path.GetFileNameWithoutExtension( dim_db );
                Point3d insPt = new Point3d( 0, 0, 0 );
                BlockTable bt = tr.GetObject( db.BlockTableId, OpenMode.ForWrite ) as BlockTable;
                // The arrow block is loaded only when the drawing lacks it. The insert brings in
                // the definition, and the reference is then deleted so only the definition
                // remains.
                if ( !bt.Has( blockname ) )
                {
                    ObjectId blockid = Util.InsertBlock( insPt, dim_db, blockname, 0, 0, 0, "", "", "", true );
                    Application.SetSystemVariable( "DIMBLK", blockname );
                    Util.deleteEntityID( blockid );
                }
                ObjectId arId = bt[blockname];
                curr_style.Dimblk = arId;
                // SetDimstyleData copies the style into the database's current dimension values,
                // where the helpers read db_.Dimdli.
                db.SetDimstyleData( curr_style );
                tr.Commit();
            }
        }

        public void set_paper()
        {
            // The stored scale, 100 by default, is halved for A3, so 100 becomes 50. Any other
            // paper value keeps the scale as read, and every size later multiplied by scale
            // depends on it.
            scale = Util.ConvDou( Util.read_ini("FormDDS", "dds_sacle", "100", 132, dbconn.ExePath + "optutil.ini").ToString() );
            dds_paper = Util.read_ini("FormDDS", "dds_paper", "A1", 132, dbconn.ExePath + "optutil.ini").ToString();
            if ( dds_paper.Equals( "A3" ) )
            {
                scale /= 2;
            }
        }
       
    }
}
