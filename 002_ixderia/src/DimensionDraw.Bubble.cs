/*
 * Places numbered bubble marks. ap_bbd refreshes the "sasacdim" dimension style and the bubble
 * text height, then runs draw_bubble when the FormBBD dialog closes with OK. Each bubble is a
 * BBD.dwg block inserted beside a point and exploded into plain entities, with a label text set
 * further out on the same side. The label comes from the shared fields bbd_dec1, fdds_part and
 * fdds_no, which draw_bubble or draw_dimension set up beforehand. Those callers advance fdds_no
 * after each bubble.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;

using System;

using System.Windows.Forms;
using Application = Autodesk.AutoCAD.ApplicationServices.Application;

namespace ixderia
{
    public partial class DimensionDraw
    {
       
        /// <summary>
        /// Entry point for bubbles. CreateDimStyle runs first so that scale, blockname and the
        /// current style are fresh. The text height read here is read again by draw_bubble from the
        /// same key, so both agree.
        /// </summary>
        public void ap_bbd()
        {
            CreateDimStyle( "sasacdim" );

            dds_textheight = Util.ConvDou(Util.read_ini("FormBBD", "dds_textheight", "4", 132, dbconn.ExePath + "optutil.ini").ToString());

            Document doc = Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;

            using ( FormBBD frm = new FormBBD() )
            {
                frm.StartPosition = FormStartPosition.CenterParent;
                // ShowDialog blocks until the form closes, and any result other than OK, such as
                // Cancel, leaves the drawing unchanged.
                var result = frm.ShowDialog();
                if ( result == DialogResult.OK )
                {
                    draw_bubble();
                }
            }
        }

        /// <summary>
        /// Puts a bubble block past the point on the side dirs gives and writes the number in its
        /// centre. An error is caught and shown.
        /// </summary>
        private void draw_bubble_Insert_Point( Document doc_, Database db_, Editor ed_ 
           , Transaction tr_, Point3d point, string dirs, double ang)
        {
            // The bubble block always comes from BBD.dwg in the program folder, and the shared
            // blockname becomes "BBD", the name the block is inserted under.
            string path2 =dbconn.ExePath+ "BBD.dwg";

            Point3d insV = new Autodesk.AutoCAD.Geometry.Point3d(0, 0, 0);
            Point3d insV2 = new Autodesk.AutoCAD.Geometry.Point3d(0, 0, 0);

            try
            {
                blockname = System.IO.Path.GetFileNameWithoutExtension(path2);
                // insV, the block insertion point, lies bbd_gap1 × scale past point, and insV2,
                // the label centre, lies 8 units further out. With bbd_gap1 = 2, scale = 100 and
                // "Y+", a point at (0,0) gives the block at (0,200) and the text at (0,1000). Any
                // dirs value outside the four cases leaves both points at the origin.
                if ( dirs.Equals( "Y+" ) )
                {
                    insV = new Point3d( point.X, point.Y + ( bbd_gap1 ) * scale, 0 );
                    insV2 = new Point3d( point.X, point.Y + ( 8 + bbd_gap1 ) * scale, 0 );

                }

                if ( dirs.Equals( "Y-" ) )
                {
                    insV = new Point3d( point.X, point.Y - ( bbd_gap1 ) * scale, 0 );
                    insV2 = new Point3d( point.X, point.Y - ( 8 + bbd_gap1 ) * scale, 0 );
                }

                if ( dirs.Equals( "X+" ) )
                {
                    insV = new Point3d( point.X + ( bbd_gap1 ) * scale, point.Y, 0 );
                    insV2 = new Point3d( point.X + ( 8 + bbd_gap1 ) * scale, point.Y, 0 );
                }

                if ( dirs.Equals( "X-" ) )
                {
                    insV = new Point3d( point.X - ( bbd_gap1 ) * scale, point.Y, 0 );
                    insV2 = new Point3d( point.X - ( 8 + bbd_gap1 ) * scale, point.Y, 0 );
                }

                ObjectId objectId = Util.InsertBlock_doc(doc_, db_, tr_,
                      insV, path2, blockname, ang, 0, 0, "0", scale.ToString(), "DIM");


                DBObjectCollection dbobjs = new Autodesk.AutoCAD.DatabaseServices.DBObjectCollection();
                using ( Transaction acTrans = db_.TransactionManager.StartTransaction() )
                {
                    Autodesk.AutoCAD.DatabaseServices.BlockTable bt = (BlockTable)acTrans.GetObject( db_.BlockTableId, OpenMode.ForWrite );
                    Autodesk.AutoCAD.DatabaseServices.BlockTableRecord btr = (BlockTableRecord)acTrans.GetObject( bt[BlockTableRecord.ModelSpace], OpenMode.ForWrite );

                    // The reference is opened for read here, and UpgradeOpen below switches it to
                    // write just for the erase.
                    Autodesk.AutoCAD.DatabaseServices.BlockReference acBlk = acTrans.GetObject( objectId, OpenMode.ForRead ) as BlockReference;

                    // The block is broken into its parts, which are added to model space, and the
                    // reference is erased so the drawing holds plain entities. InsertBlock_doc has
                    // committed tr_, so the parts go into this transaction.
                    acBlk.Explode( dbobjs );
                    // 각각 돌면서 엔티티를 생성해야함
                    foreach ( var dbo in dbobjs )
                    {
                        Entity ent = dbo as Entity;
                        btr.AppendEntity( ent );
                        acTrans.AddNewlyCreatedDBObject( ent, true );
                    }

                    // The reference is erased only after its parts are in model space, so the
                    // geometry stays in the drawing.
                    acBlk.UpgradeOpen();
                    acBlk.Erase();
                    acTrans.Commit();
                    // Label rule: a two-character bbd_dec1 gives the prefix plus the number, e.g.
                    // "A1" then "A2". A single digit gives the bare number. A single non-digit
                    // gives the character whose code is fdds_no, so a start at 'A' (65) runs A, B,
                    // C. Any other length leaves the label empty.
                    var dim_bbd = "";
                    if ( bbd_dec1.Length == 2 )
                    {
                        dim_bbd = fdds_part + fdds_no.ToString();
                    }
                    else if ( bbd_dec1.Length == 1 )
                    {
                        if ( int.TryParse( bbd_dec1.Substring( 0, 1 ), out int result ) )
                        {
                            dim_bbd = fdds_no.ToString();
                        }
                        else
                        {
                            dim_bbd = ((char)fdds_no).ToString();
                        }
                    }

                   


                    // The text height is dds_textheight times scale, e.g. 4 × 100 = 400, centred
                    // on insV2. The last argument here is 0, where the aligned version passes ang
                    // - 90.
                    _ = Util.CreateDBText( insV2
                          , dds_textheight * scale
                          , dim_bbd
                          , "TEX"
                          , dds_textstyle
                          , 0
                          , true
                          , "MiddleMid"
                          , 0 );
                }
            }
            catch ( System.Exception ex)
            {
                Util.InfoMsg( "error", ex.Message.ToString() );
            }
        }
        /// <summary>
        /// Aligned form. Both points lie along ang, in degrees, from point, rather than on a fixed
        /// axis side. The distance starts at bbd_sdslen, which DimAlign sets to its dimension-line
        /// offset. For example, bbd_sdslen 900, bbd_gap1 2 and scale 100 put the block 1100 out and
        /// the text 1900 out.
        /// </summary>
        private void draw_bubble_Insert_Point_ALIGN( Document doc_, Database db_, Editor ed_
          , Transaction tr_, Point3d point, string dirs, double ang)
        {
            string path2 =dbconn.ExePath+ "BBD.dwg";

            var insV = new Point3d( 0, 0, 0 );
            Point3d insV2 = new Autodesk.AutoCAD.Geometry.Point3d(0, 0, 0);

            try
            {
                insV = Util.PolarPoints( new Point3d( point.X, point.Y, 0 ), Util.ConDegToRad( ang ), bbd_sdslen + ( bbd_gap1 ) * scale );
                insV2 = Util.PolarPoints( new Point3d( point.X, point.Y, 0 ), Util.ConDegToRad( ang ), bbd_sdslen + ( 8 + bbd_gap1 ) * scale );


                blockname = System.IO.Path.GetFileNameWithoutExtension(path2);
                var objectId = Util.InsertBlock_doc( doc_, db_, tr_, insV, path2, blockname, ang, 0, 0, "0", scale.ToString(), "DIM" );

                Autodesk.AutoCAD.DatabaseServices.DBObjectCollection dbobjs = new Autodesk.AutoCAD.DatabaseServices.DBObjectCollection();
                using ( Transaction acTrans = db_.TransactionManager.StartTransaction() )
                {
                    Autodesk.AutoCAD.DatabaseServices.BlockTable bt = (Autodesk.AutoCAD.DatabaseServices.BlockTable)acTrans.GetObject( db_.BlockTableId, OpenMode.ForWrite );
                    Autodesk.AutoCAD.DatabaseServices.BlockTableRecord btr = (Autodesk.AutoCAD.DatabaseServices.BlockTableRecord)acTrans.GetObject( bt[Autodesk.AutoCAD.DatabaseServices.BlockTableRecord.ModelSpace], OpenMode.ForWrite );

                    Autodesk.AutoCAD.DatabaseServices.BlockReference acBlk = acTrans.GetObject( objectId, OpenMode.ForRead ) as Autodesk.AutoCAD.DatabaseServices.BlockReference;

                    acBlk.Explode( dbobjs );
                    // 각각 돌면서 엔티티를 생성해야함
                    foreach ( var dbo in dbobjs )
                    {
                        Entity ent = dbo as Entity;
                        btr.AppendEntity( ent );
                        acTrans.AddNewlyCreatedDBObject( ent, true );
                    }

                    acBlk.UpgradeOpen();
                    acBlk.Erase();
                    acTrans.Commit();
                    var dim_bbd = "";

                    // The same start code rules as draw_bubble_Insert_Point.
                    if ( bbd_dec1.Length == 2 ) dim_bbd = fdds_part + fdds_no.ToString();
                    else if ( bbd_dec1.Length == 1 ) dim_bbd = int.TryParse( bbd_dec1, out int result ) ? fdds_no.ToString() : ((char)fdds_no).ToString();

                    // The text gets ang - 90 where the axis form passes 0, so its angle follows
                    // the bubble direction.
                    _ = Util.CreateDBText( insV2
                          , dds_textheight * scale
                          , dim_bbd
                          , "TEX"
                          , dds_textstyle
                          , 0
                          , true
                          , "MiddleMid"
                          , ang-90 );
                }
            }
            catch ( System.Exception ex )
            {
                Util.InfoMsg( "error", ex.Message.ToString() );
            }
        }
    }
}
