/*
 * Commands that edit rotated dimensions already in the drawing. Each prompts for a selection and
 * opens every picked object for write in one transaction. It then changes only the objects that
 * are RotatedDimension, skips the rest, and commits. dim_u reapplies the style settings and scale,
 * dim_dh returns the text to its default position, and dim_ddc replaces the text with a typed
 * string. Exceptions are caught and shown in a message box.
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
    public partial class DimensionDraw
    {
        /// <summary>
        /// CreateDimStyle runs first because it reloads Dimtxt, Dimclrt, Dimdli and dds_dec from
        /// the ini file. It also sets blockname to the arrow block that SetDim looks up, and SetDim
        /// throws "Not found" when blockname names no block in the drawing.
        /// </summary>
        public void dim_u()
        {
            CreateDimStyle( "sasacdim" );
            Autodesk.AutoCAD.ApplicationServices.Document doc = Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;
            List<string> forsel_chk = new List<string>();
            List<Entity> selectedEntities = new List<Entity>();
            try
            {
                // 엔티티 갯수만큼 찾기
                PromptSelectionOptions pO = new PromptSelectionOptions();
                pO.MessageForAdding = "\nSelect Entity DU: ";
                pO.PrepareOptionalDetails = true;

                pO.MessageForRemoval = "\nRemove Objects: ";

                PromptSelectionResult pR = ed.GetSelection(pO);
                // Any status other than OK, such as a cancel, ends the command before a
                // transaction starts.
                if ( pR.Status != PromptStatus.OK )
                {
                    return;
                }

                SelectionSet selectionSet = pR.Value;
                forsel_chk.Clear();
                if ( pR.Status == PromptStatus.OK )
                {
                    using ( Transaction tr = db.TransactionManager.StartTransaction() )
                    {
                        foreach ( ObjectId objectId in pR.Value.GetObjectIds() )
                        {
                            Entity ent = tr.GetObject( objectId, OpenMode.ForWrite ) as Entity;



                            selectedEntities.Add( ent );
                        }

                        // set_paper rereads scale, halving it for A3, and that value is written
                        // onto each dimension below.
                        set_paper();
                        List<string> dimb = new List<string>();
                        for ( int i = 0; i < selectedEntities.Count; i++ )
                        {
                            RotatedDimension entity = selectedEntities[i] as RotatedDimension;
                            if ( entity != null )
                            {
                                entity.Dimscale = scale;
                                // Tag 0 makes SetDim store Dimdli × 0 = 0 on the dimension. Its
                                // other overrides, such as text height, colour, decimals and arrow
                                // block, come from the fields CreateDimStyle just loaded.
                                SetDim(db, tr, entity, 0);
                            }
                        }

                        // Changes are saved only by this commit, so an exception before it
                        // discards every edit.
                        tr.Commit();

                    }
                }
                else
                {
                    ed.WriteMessage("\nDid not find entities");
                    Util.InfoMsg("error", "자료 없음!");
                    return;
                }


            }
            catch ( System.Exception ex )
            {
                ed.WriteMessage("\nDid not find entities");
                Util.InfoMsg("error", ex.Message.ToString());
            }
            return;
        }

        /// <summary>
        /// No style refresh is done here because only the text-position flag changes.
        /// </summary>
        public void dim_dh()
        {

            Document doc = Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;

            List<Entity> selectedEntities = new List<Entity>();
            try
            {
                // 엔티티 갯수만큼 찾기
                PromptSelectionOptions pO = new PromptSelectionOptions();
                pO.MessageForAdding = "\nSelect Entity DH: ";
                pO.PrepareOptionalDetails = true;

                pO.MessageForRemoval = "\nRemove Objects: ";

                PromptSelectionResult pR = ed.GetSelection(pO);
                if ( pR.Status != PromptStatus.OK )
                {
                    return;
                }





                if ( pR.Status == PromptStatus.OK )
                {
                    using ( Transaction tr = db.TransactionManager.StartTransaction() )
                    {
                        foreach ( ObjectId objectId in pR.Value.GetObjectIds() )
                        {
                            Entity ent = tr.GetObject( objectId, OpenMode.ForWrite ) as Entity;



                            selectedEntities.Add( ent );
                        }
                        for ( int i = 0; i < selectedEntities.Count; i++ )
                        {
                            RotatedDimension entity = selectedEntities[i] as RotatedDimension;
                            if ( entity != null )
                            {
                                // True puts the text back at the dimension's default position,
                                // undoing a manual move.
                                entity.UsingDefaultTextPosition = true;
                            }
                        }

                        tr.Commit();

                    }
                }
                else
                {
                    ed.WriteMessage("\nDid not find entities");
                    Util.InfoMsg("error", "자료 없음!");
                    return;
                }


            }
            catch ( System.Exception ex )
            {
                ed.WriteMessage("\nDid not find entities");
                Util.InfoMsg("error", "자료 없음!");
            }
            return;
        }

        public void dim_ddc()
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;
            List<Entity> selectedEntities = new List<Entity>();
            try
            {
                PromptSelectionOptions pO = new PromptSelectionOptions();
                pO.MessageForAdding = "\nSelect Entity DDC: ";
                pO.PrepareOptionalDetails = true;

                pO.MessageForRemoval = "\nRemove Objects: ";

                PromptSelectionResult pR = ed.GetSelection(pO);
                if ( pR.Status != PromptStatus.OK )
                {
                    return;
                }

                // The text is asked for after the selection, so a cancel here leaves every
                // dimension unchanged. Spaces are allowed so that text of several words can be
                // entered.
                var pso = new PromptStringOptions("\n New Text: ");
                pso.AllowSpaces = true;
                PromptResult pr = doc.Editor.GetString(pso);

                if ( pr.Status != PromptStatus.OK )
                {
                    return;
                }

                var newText = pr.StringResult;



                if ( pR.Status == PromptStatus.OK )
                {
                    using ( Transaction tr = db.TransactionManager.StartTransaction() )
                    {
                        foreach ( ObjectId objectId in pR.Value.GetObjectIds() )
                        {
                            Entity ent = tr.GetObject( objectId, OpenMode.ForWrite ) as Entity;
                            selectedEntities.Add( ent );
                        }
                        for ( int i = 0; i < selectedEntities.Count; i++ )
                        {
                            RotatedDimension entity = selectedEntities[i] as RotatedDimension;
                            if ( entity != null )
                            {
                                // Every selected rotated dimension gets the same text, shown in
                                // place of the measured value. An empty string shows the
                                // measurement again.
                                entity.DimensionText = newText;
                            }
                        }

                        tr.Commit();
                    }
                }
                else
                {
                    ed.WriteMessage("\nDid not find entities");
                    Util.InfoMsg("error", "자료 없음!");
                    return;
                }
            }
            catch ( System.Exception ex )
            {
                ed.WriteMessage("\nDid not find entities");
                Util.InfoMsg("error", "자료 없음!");
            }
            return;
        }
    }
}
