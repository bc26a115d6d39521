/*
 * Provides a Document extension that sets the locked state of the layers in the drawing's layer
 * table inside one transaction, then pushes the change to the editor and regenerates so the
 * display reflects it. The current layer is always skipped, and layer 0 is skipped unless lockZero
 * is true.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;

namespace ixderia
{
    public static class LayerExt
    {
        public static void LockOrUnlockAllLayers(this Document doc, bool dolock,bool lockZero=false)
        {

            var curDataBase = doc.Database;
            var curEditor = doc.Editor;

            using (var tr = curDataBase.TransactionManager.StartTransaction())
            {
                var lyTable = (LayerTable)tr.GetObject(curDataBase.LayerTableId, OpenMode.ForRead);
                foreach (var lytblid in lyTable)
                {
                    if (lytblid == curDataBase.Clayer)
                    {
                        continue;
                    }
                    //do not lock layer 0
                    if (!lockZero)
                    {
                        if (lytblid== curDataBase.LayerZero)
                        {
                            continue;
                        }
                    }
                    {

                        var lytbl = tr.GetObject(lytblid, OpenMode.ForWrite) as LayerTableRecord;
                        lytbl.IsLocked = dolock;
                        var lock_skipFlag = lytbl.IsOff;
                        lytbl.IsOff = lock_skipFlag;
                        continue;

                    }
                }

                // Commit must come before the editor calls below; without it the lock changes are
                // rolled back when the transaction is disposed.
                tr.Commit();
            }


            curEditor.ApplyCurDwgLayerTableChanges();
            curEditor.Regen();
        }
    }
}
