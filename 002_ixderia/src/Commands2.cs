/*
 * Registers two AutoCAD commands, LL and UL, which lock or unlock the layers of the active drawing
 * through the LockOrUnlockAllLayers extension in LayerExt.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Runtime;

namespace ixderia
{
    public class Commands2
    {
        [CommandMethod("LL")]
        public void LockLayers()
        {
            Document doc = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
            // With no active drawing, for example when every document is closed, the command does
            // nothing.
            if (doc == null)
            {
                return;
            }
            doc.LockOrUnlockAllLayers(true);
        }

        [CommandMethod("UL")]
        public void UnlockLayers()
        {
            Document doc = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
            if (doc == null)
            {
                return;
            }
            doc.LockOrUnlockAllLayers(false);
        }
    }
}
