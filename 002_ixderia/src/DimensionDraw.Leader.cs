/*
 * Draws leaders. ap_led refreshes the dimension style, opens FormLED, and on OK runs draw_led.
 * draw_led reads its settings from the FormLED ini section and asks for a tip point, a bend point
 * and a direction. It inserts the end block at the tip, turned along the first segment, then takes
 * text lines until an empty reply. The leader becomes a three-vertex polyline on layer LED, and
 * the temporary guide lines drawn while picking are deleted at the end.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using System;
using System.Collections.Generic;

using System.Windows.Forms;
using Application = Autodesk.AutoCAD.ApplicationServices.Application;

namespace ixderia
{
    //LEADER
    public partial class DimensionDraw
    {
        public void ap_led()
        {
            CreateDimStyle( "sasacdim" );
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;

            using ( FormLED frm = new FormLED() )
            {
                frm.StartPosition = FormStartPosition.CenterParent;
                var result = frm.ShowDialog();
                if(result == DialogResult.OK)
                {
                    draw_led();
                }
                
            }

        }
        public void draw_led()
        {
            // Local helper that inserts the block named by dds_block from the led folder at point,
            // turned by ang. Unlike the bubble helper, it keeps the block reference whole.
            void Insert_Point( Document doc_, Database db_, Editor ed_ , Transaction tr_, Point3d point, double ang )
            {
                string path2 = dbconn.DWGPath + "led\\" + dds_block + ".dwg";

                Point3d insV = new Autodesk.AutoCAD.Geometry.Point3d(0, 0, 0);

                try
                {
                    blockname = System.IO.Path.GetFileNameWithoutExtension(path2);
                    insV = new Point3d( point.X, point.Y, 0 );

                    ObjectId objectId = Util.InsertBlock_doc(doc_, db_, tr_,
                          insV, path2, blockname, ang, 0, 0, "0", scale.ToString(), "LED");


                    DBObjectCollection dbobjs = new Autodesk.AutoCAD.DatabaseServices.DBObjectCollection();
                    using ( Transaction acTrans = db_.TransactionManager.StartTransaction() )
                    {
                        Autodesk.AutoCAD.DatabaseServices.BlockTable bt = (BlockTable)acTrans.GetObject( db_.BlockTableId, OpenMode.ForWrite );
                        Autodesk.AutoCAD.DatabaseServices.BlockTableRecord btr = (BlockTableRecord)acTrans.GetObject( bt[BlockTableRecord.ModelSpace], OpenMode.ForWrite );

                        Autodesk.AutoCAD.DatabaseServices.BlockReference acBlk = acTrans.GetObject( objectId, OpenMode.ForWrite ) as BlockReference;

                        acTrans.Commit();
                    }
                }
                catch ( System.Exception ex)
                {
                    Util.InfoMsg( "error", ex.Message.ToString() );
                }
            }

            // set_paper loads scale first, because the gap and text height below are multiplied by
            // it.
            set_paper();
            dds_dec = Util.read_ini("FormLED", "dds_dec", "X1", 132, dbconn.ExePath + "optutil.ini").ToString();
            dds_textstyle = Util.read_ini("FormLED", "dds_textstyle", "standard", 132, dbconn.ExePath + "optutil.ini").ToString();
            dds_gap1 = Util.ConvDou(Util.read_ini("FormLED", "dds_gap1", "5", 132, dbconn.ExePath + "optutil.ini").ToString());
            dds_textheight = Util.ConvDou(Util.read_ini("FormLED", "dds_textheight", "3", 132, dbconn.ExePath + "optutil.ini").ToString());
            dds_block = Util.read_ini("FormLED", "dds_block", "sadot", 132, dbconn.ExePath + "optutil.ini").ToString();

            // A two-character dds_dec such as "X1" splits into prefix "X" and number 1. The second
            // character must be a digit, or Convert.ToInt32 throws before any prompt.
            if ( dds_dec.Length == 2 )
            {
                fdds_part = dds_dec.Substring( 0, 1 );
                fdds_no = Convert.ToInt32( dds_dec.Substring( 1, 1 ) );
            }

            Document doc = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;

            List<Entity> selectedEntities = new List<Entity>();

            try
            {
                var insV = new Point3d( 0, 0, 0 );
                PromptPointOptions _opts = new PromptPointOptions( "\n 지시선 1: " );

                PromptPointResult _res = ed.GetPoint( _opts );
                if ( _res.Status != PromptStatus.OK )
                {
                    return;
                }

                var pt1 = _res.Value;
                insV = _res.Value;

                var insV2 = new Point3d( 0, 0, 0 );
                _opts = new PromptPointOptions( "\n 지시선 point2 : " );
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

                var lineAngle = Util.GetAngle2(Util.ConPointF(insV), Util.ConPointF(pt2));

                // The tip block is inserted once the first segment is known, so its rotation
                // follows the line from point 1 to point 2.
                using ( Transaction acTrans = db.TransactionManager.StartTransaction() )
                {
                    Insert_Point( doc, db, ed, acTrans, insV, lineAngle );
                }

                // A temporary line shows the first segment while the third point is picked. It is
                // deleted on cancel and again after the polyline is drawn.
                var tempLine1 = Util.Draw_LineDo(insV, pt2, "", "", -1);

                // Ortho is on for the third pick, so the landing runs along an axis.
                Util.OrthoOn();

                _opts = new PromptPointOptions( "\n 지시선 point3 : " );
                _opts.BasePoint = pt2;
                _opts.UseBasePoint = true;
                _res = ed.GetPoint( _opts );
                if ( _res.Status != PromptStatus.OK )
                {
                    Util.deleteEntityID( tempLine1.ObjectId );
                    return;
                }

                Point3d ptSave = _res.Value;
                Point3d ptSave_new = new Point3d( 0, 0, 0 );

                // Only the direction of the third pick is used. Its angle from pt2 maps to Y+, Y-,
                // X+ or X-, and the landing end is placed dds_gap1 × scale from pt2 that way, e.g.
                // 5 × 100 = 500 units. Any other value leaves ptSave_new at the origin.
                var ar_dirs = Util.GetDirection_Dir( Util.GetAngle2( Util.ConPointF( pt2 ), Util.ConPointF( ptSave ) ) );

                var textalin = "MiddleLeft";
                if ( ar_dirs.Equals( "Y+" ) )
                {
                    ptSave_new = new Point3d( pt2.X, pt2.Y + dds_gap1 * scale, 0 );
                    textalin = "MiddleLeft";
                }
                if ( ar_dirs.Equals( "Y-" ) )
                {
                    ptSave_new = new Point3d( pt2.X, pt2.Y - dds_gap1 * scale, 0 );
                    textalin = "MiddleLeft";
                }

                if ( ar_dirs.Equals( "X+" ) )
                {
                    ptSave_new = new Point3d( pt2.X + dds_gap1 * scale, pt2.Y, 0 );
                    textalin = "MiddleLeft";
                }
                // Text on a landing that points left is right-aligned so it reads away from the
                // bend. Every other side uses middle-left.
                if ( ar_dirs.Equals( "X-" ) )
                {
                    ptSave_new = new Point3d( pt2.X - dds_gap1 * scale, pt2.Y, 0 );
                    textalin = "MiddleRight";
                }
               

                    var tempLine2 = Util.Draw_LineDo(pt2, ptSave_new, "", "", -1);

                var cnt = 0;
                while ( true )
                {

                    PromptStringOptions pso = new PromptStringOptions("\n 지시선 Text: ");
                    pso.AllowSpaces = true;
                    PromptResult pr = doc.Editor.GetString( pso );
                    // An empty reply or a cancel ends text entry.
                    var boxtext = pr.StringResult;
                    if ( pr.Status != PromptStatus.OK || boxtext.Length < 1 )
                    {
                        break;
                    }
                    // Each line steps down by (height + 1) × scale. With dds_textheight 3 and
                    // scale 100, the text is 300 high and the lines sit 0, 400 and 800 below the
                    // landing end.
                    double textheight_cal = dds_textheight * scale;
                    double textheight_gap = ( dds_textheight + 1 ) * scale;
                    _ = Util.CreateDBText(new Point3d(ptSave_new.X, ptSave_new.Y - (textheight_gap * cnt), 0), textheight_cal,
                        boxtext, "TEX", dds_textstyle, 0, true, textalin, 0 );
                    cnt++;

                }

                Point2d spkt1 = new Point2d( insV.X, insV.Y );
                Point2d spkt2 = new Point2d( pt2.X, pt2.Y );
                Point2d spkt3 = new Point2d( ptSave_new.X, ptSave_new.Y );
                // The leader is drawn as a polyline with zero widths through the tip, bend and
                // landing end, in the current space.
                using ( Transaction acTrans = db.TransactionManager.StartTransaction() )
                {
                    BlockTableRecord btr = (BlockTableRecord)acTrans.GetObject(db.CurrentSpaceId, OpenMode.ForWrite);
                    Polyline pl = new Polyline(2);

                    var Origin = Autodesk.AutoCAD.Geometry.Point2d.Origin;

                    pl.AddVertexAt( 0, spkt1, 0, 0, 0 );
                    pl.AddVertexAt( 1, spkt2, 0, 0, 0 );
                    pl.AddVertexAt( 2, spkt3, 0, 0, 0 );

                    pl.Layer = "LED";
                    btr.AppendEntity( pl );
                    acTrans.AddNewlyCreatedDBObject( pl, true );
                    acTrans.Commit();
                }

                Util.deleteEntityID( tempLine1.ObjectId );
                Util.deleteEntityID( tempLine2.ObjectId );
            }
            catch ( System.Exception ex )
            {
                ed.WriteMessage("\nDid not find entities");
                Util.InfoMsg( "error", ex.Message.ToString() );
            }
            return;
        }
    }
}
