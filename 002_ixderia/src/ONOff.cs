/*
 * Provides AutoCAD commands that switch layers off and on, move picked entities to another layer
 * or color, and hide or show entities by color. The two layer-off commands prompt for a selection,
 * build a list of layer names in the shared pubvar.listleo, and pass it to TurnLayerOff_slf, which
 * switches those layers off. layer_except_on then lets the user pick names from that list, and
 * layer_except_on_do switches them back on. The color commands change entity visibility rather
 * than layers: they fill the layname/laycolor cache through SetColorIndexByLayerName so ByLayer
 * entities resolve to their layer's color index, gather indexes into pubvar.listlco, and hide
 * every entity whose resolved color is listed. color_except_off and color_except_on_do undo this
 * by color, so the restore side depends on what earlier calls left in pubvar and in the cache.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Runtime;

using Autodesk.AutoCAD.Colors;

namespace ixderia
{
    /// <summary>
    /// Its only own state is the layname/laycolor cache; anything else shared between commands goes
    /// through pubvar and the Util/WUtil helpers.
    /// </summary>
    class ONOff
    {

        /// <summary>
        /// Switches off the layers of the picked entities and keeps layers that are already off
        /// switched off. pubvar.listleo is left holding the sorted, distinct names of every layer
        /// that is off afterwards, which layer_except_on later offers for restoring. Example: with
        /// layers 0, A, B and C, where B is already off, picking an entity on A gives listleo [A,
        /// B]; A is switched off and B stays off. The isdo flag is handed on to TurnLayerOff_slf.
        /// </summary>
        public void layer_except_slf(bool isdo)
        {
            // 1. 사용자가 선택한 객체로 그룹을 생성


            Document acDoc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Database acCurDb = acDoc.Database;
            Editor ed = acDoc.Editor;

            // 사용자가 선택한 객체를 저장할 리스트
            List<Entity> userSelectedObjects = new List<Entity>();

            // Any exception from the prompts or the database calls lands in the catch below, which
            // only shows a message; nothing is rethrown.
            try
            {
                PromptSelectionOptions pso = new PromptSelectionOptions();
                pso.MessageForAdding = "\nSelect Entity SLF: ";
                pso.PrepareOptionalDetails = true;
                pso.MessageForRemoval = "\nRemove Objects: ";


                //사용자가 선택한 객체
                PromptSelectionResult prSelectShow = ed.GetSelection(pso);
                // Any status other than OK, such as a cancel, ends the command before
                // pubvar.listleo is touched, so the list from an earlier run is kept.
                if (prSelectShow.Status != PromptStatus.OK)
                    return;

                // 객체 수를 가져옴
                var soShow = prSelectShow.Value;
                if (prSelectShow.Status == PromptStatus.OK)
                {

                    // 선택하기 시작전에 list을 지워주자 

                    pubvar.listleo.Clear();
                    int SelectedCount = prSelectShow.Value.GetObjectIds().Count();


                    // This transaction is disposed without Commit, so it changes nothing in the
                    // drawing; it only collects names while the objects are open.
                    using (Transaction acTrans = acCurDb.TransactionManager.StartTransaction())
                    {
                        pubvar.listleo.Clear();
                        // Seeds the list with every layer that is already off, so those layers
                        // stay off after TurnLayerOff_slf and remain listed for restoring.
                        foreach (ObjectId acObjId in acTrans.GetObject(acCurDb.LayerTableId, OpenMode.ForWrite) as LayerTable)
                        {
                            LayerTableRecord acLyrTblRec;
                            acLyrTblRec = acTrans.GetObject(acObjId, OpenMode.ForRead) as LayerTableRecord;
                            if (acLyrTblRec.IsOff == true)
                            {
                                pubvar.listleo.Add(acLyrTblRec.Name);
                            }
                        }

                        // 선택한 객체를 리스트에 추가
                        foreach (ObjectId objId in prSelectShow.Value.GetObjectIds())
                        {

                            Entity entity = acTrans.GetObject(objId, OpenMode.ForWrite) as Entity;
                            userSelectedObjects.Add(entity);
                        }
                        List<string> lstobj = new List<string>();

                        // The layers are read while the transaction keeps the entities open.
                        for (int i = 0; i < userSelectedObjects.Count; i++)
                        {
                            Entity t = userSelectedObjects[i];
                            string layerName = t.Layer;

                            if (t != null)
                            {
                                // Each picked entity adds its layer name, so a layer reached
                                // through several picked entities appears several times until the
                                // Distinct below.
                                pubvar.listleo.Add(t.Layer);
                            }
                        }
                    }
                    // Distinct merges duplicates from the off-layer scan and the picks; Sort
                    // orders the names for the list shown later by layer_except_on.
                    pubvar.listleo = pubvar.listleo.Distinct().ToList<string>();
                    pubvar.listleo.Sort();
                    // A fresh transaction is needed because TurnLayerOff_slf commits and disposes
                    // the one it receives through its own using block.
                    using (Transaction acTrans = acCurDb.TransactionManager.StartTransaction())
                    {
                        TurnLayerOff_slf(acDoc, acCurDb, ed, acTrans, pubvar.listleo, isdo);

                    }
                }
                else
                {
                    ed.WriteMessage("\nDid not find entities");
                    Util.InfoMsg("error", "자료 없음!");
                }
            }
            catch (System.Exception p_err)
            {
                ed.WriteMessage("\nDid not find entities");
                Util.InfoMsg("error", "자료 없음!");
            }
            return;
        }
        /// <summary>
        /// Switches off every layer except those holding at least one picked entity. pubvar.listleo
        /// starts as all layer names, the distinct layers of the picks are taken out, and the rest
        /// are sorted and switched off; the list then holds those names for layer_except_on.
        /// Example: with layers 0, A, B and C and picks on A and C, listleo becomes [0, B], so 0
        /// and B go off while A and C keep their current state, including staying off if they
        /// already were.
        /// </summary>
        public void layer_except_sle(bool isdo)
        {
            // 1. 사용자가 선택한 객체로 그룹을 생성
            // 2. 그룹에서 객체를 제외한 나머지는 동결한다.:복원하기 위해서 별도의 리스트

            Document acDoc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Database acCurDb = acDoc.Database;
            Editor ed = acDoc.Editor;

            // 사용자가 선택한 객체를 저장할 리스트
            List<Entity> userSelectedObjects = new List<Entity>();
            // Collects the layer of each picked entity, one entry per entity until the Distinct
            // below.
            List<string> listtemp = new List<string>();

            try
            {
                PromptSelectionOptions pso = new PromptSelectionOptions();
                pso.MessageForAdding = "\nSelect Entity SLE: ";
                pso.PrepareOptionalDetails = true;
                pso.MessageForRemoval = "\nRemove Objects: ";


                //사용자가 선택한 객체
                PromptSelectionResult prSelectShow = ed.GetSelection(pso);
                if (prSelectShow.Status != PromptStatus.OK)
                    return;

                // 객체 수를 가져옴
                var soShow = prSelectShow.Value;
                if (prSelectShow.Status == PromptStatus.OK)
                {
                    // Cleared here because the loop below rebuilds it from the whole layer table.
                    pubvar.listleo.Clear();
                    int blockContentsCount = prSelectShow.Value.GetObjectIds().Count();


                    // Only reads and is disposed without Commit; it gathers names and changes
                    // nothing.
                    using (Transaction acTrans = acCurDb.TransactionManager.StartTransaction())
                    {

                        foreach (ObjectId acObjId in acTrans.GetObject(acCurDb.LayerTableId, OpenMode.ForWrite) as LayerTable)
                        {
                            LayerTableRecord acLyrTblRec;
                            acLyrTblRec = acTrans.GetObject(acObjId, OpenMode.ForRead) as LayerTableRecord;

                            pubvar.listleo.Add(acLyrTblRec.Name);
                        }
                        // 선택한 객체를 리스트에 추가
                        foreach (ObjectId objId in prSelectShow.Value.GetObjectIds())
                        {

                            Entity entity = acTrans.GetObject(objId, OpenMode.ForWrite) as Entity;

                            // Objects that are not entities are skipped, so they add no layer and
                            // do not stop the loop.
                            if (entity != null)
                            {
                                userSelectedObjects.Add(entity);
                                listtemp.Add(entity.Layer);
                            }
                        }
                    }
                    listtemp = listtemp.Distinct().ToList<string>();
                    List<string> lstobj = new List<string>();

                    for (int i = 0; i < listtemp.Count; i++)
                    {

                        // List.Remove drops only the first match, and layer table names are
                        // unique, so one call per picked layer removes it completely.
                        pubvar.listleo.Remove(listtemp[i]);
                    }
                    pubvar.listleo = pubvar.listleo.Distinct().ToList<string>();
                    pubvar.listleo.Sort();

                    // TurnLayerOff_slf commits and disposes this transaction itself.
                    using (Transaction acTrans = acCurDb.TransactionManager.StartTransaction())
                    {
                        TurnLayerOff_slf(acDoc, acCurDb, ed, acTrans, pubvar.listleo, isdo);

                    }
                }
                else
                {
                    ed.WriteMessage("\nDid not find entities");
                    Util.InfoMsg("error", "자료 없음!");
                }
            }
            catch (System.Exception p_err)
            {
                ed.WriteMessage("\nDid not find entities");
                Util.InfoMsg("error", "자료 없음!");
            }
            return;
        }

        /// <summary>
        /// Offers the layers recorded in pubvar.listleo for switching back on. The chosen names
        /// come back from WUtil.Call_FormOption as one string of the form LEN=name;name;. It is
        /// split on = and then on ; before layer_except_on_do applies the names. Example: LEN=A;B;
        /// gives the array [A, B, ""], and the empty last entry is ignored later.
        /// </summary>
        public void layer_except_on()
        {
            // 1. 사용자가 선택한 객체로 그룹을 생성
            // 2. 그룹에서 객체를 제외한 나머지는 비동결 시킨다.
            // 3. off된 리스트을 보여준다.
            // 4. 업데이트 버튼을 나타낸다 (layer_except_on.click, layer_except_on_do)

            string retVal = "";
           
            // Util.Setlayer_List receives the shared list before the count test below decides
            // whether the dialog opens.
            Util.Setlayer_List(pubvar.listleo);

            // An empty list skips the dialog and only shows an information message.
            if (pubvar.listleo.Count > 0)
            {
                // The option form is opened with the key LEN, and its reply is expected in
                // key=value form.
                if (WUtil.Call_FormOption("Entity New LO ", "LEN", ref retVal) == System.Windows.Forms.DialogResult.OK)
                {
                    string[] array1 = retVal.Split(new string[] { "=" }, System.StringSplitOptions.None);
                    // Only a reply whose key is LEN is acted on; any other key leaves the layers
                    // as they are.
                    if (array1[0].Equals("LEN"))
                    {
                        // Trim only removes spaces around the whole value, not around each name,
                        // and the names must match layer names exactly later.
                        string[] layers = array1[1].Trim().Split(new string[] { ";" }, System.StringSplitOptions.None);
                        layer_except_on_do(layers);
                    }
                }
            }
            else
            {
                Util.InfoMsg("", "OFF 된 레이어가 없습니다.");
            }
        }

        /// <summary>
        /// Switches on every layer whose name is in StrVal1 and removes that name from
        /// pubvar.listleo, so the list keeps only layers still recorded as off. Names are compared
        /// with case-sensitive string equality, empty entries are skipped, and names that match no
        /// layer are ignored. Every layer record is opened for write, whether or not it matches.
        /// </summary>
        public void layer_except_on_do(string[] StrVal1)
        {
            // 1. 사용자가 선택한 객체로 그룹을 생성
            // 2. 그룹에서 객체를 제외한 나머지는 비동결 시킨다.
            // 3. off된 리스트을 보여준다.
            // 4. 업데이트 버튼을 나타낸다 (layer_except_on.click, layer_except_on_do)

            Document acDoc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Database acCurDb = acDoc.Database;
            Editor ed = acDoc.Editor;
            // All changes go through one transaction committed at the end; an exception before
            // Commit leaves every layer as it was.
            using (Transaction acTrans = acCurDb.TransactionManager.StartTransaction())
            {

                foreach (ObjectId acObjId in acTrans.GetObject(acCurDb.LayerTableId, OpenMode.ForWrite) as LayerTable)
                {
                    LayerTableRecord acLyrTblRec;
                    acLyrTblRec = acTrans.GetObject(acObjId, OpenMode.ForWrite) as LayerTableRecord;
                    for (int i = 0; i < StrVal1.Length; i++)
                    {
                        if (StrVal1[i].Length > 0)
                        {
                            if (acLyrTblRec.Name.Equals(StrVal1[i]))
                            {
                                acLyrTblRec.IsOff = false;
                                // Removing the name at the moment of the match keeps
                                // pubvar.listleo in step with the layers that are still off.
                                pubvar.listleo.Remove(StrVal1[i]);
                            }
                        }
                    }
                }
                acTrans.Commit();
            }

        }

        /// <summary>
        /// Sets every layer's off state from whether its name is in sLayerName. With IsDo true,
        /// listed layers are switched on and all others off; with IsDo false, listed layers are
        /// switched off and all others on. Example: layers 0, A and B with list [A] give 0 off, A
        /// on and B off for true, and the reverse for false. It takes ownership of acTrans: the
        /// using block commits and disposes it, so the caller must not use it afterwards.
        /// </summary>
        public void TurnLayerOff_sef(Document acDoc, Database acCurDb, Editor ed, Transaction acTrans,
                                                     List<string> sLayerName, bool IsDo)
        {

            using (acTrans)
            {
                foreach (ObjectId acObjId in acTrans.GetObject(acCurDb.LayerTableId, OpenMode.ForWrite) as LayerTable)
                {
                    LayerTableRecord acLyrTblRec;
                    acLyrTblRec = acTrans.GetObject(acObjId, OpenMode.ForWrite) as LayerTableRecord;
                    acLyrTblRec.IsOff = acLyrTblRec.IsOff;


                    bool bfoundLayer = false;
                    // The scan continues after a match; bfoundLayer only records whether any entry
                    // equals the layer name exactly.
                    for (int j = 0; j < sLayerName.Count; j++)
                    {
                        string txt = sLayerName[j];
                        if (acLyrTblRec.Name.Equals(txt))
                        {
                            bfoundLayer = true;
                        }
                    }
                    if (IsDo == true)
                    {
                        if (bfoundLayer == true)
                        {
                            acLyrTblRec.IsOff = false;
                        }
                        else
                        {
                            acLyrTblRec.IsOff = true;
                        }
                    }
                    else
                    {
                        if (bfoundLayer == true)
                        {
                            acLyrTblRec.IsOff = true;
                        }
                        else
                        {
                            acLyrTblRec.IsOff = false;
                        }
                    }
                }

                acTrans.Commit();
            }
        }

        /// <summary>
        /// Switches off each layer whose name appears in sLayerName and leaves every other layer's
        /// on/off state unchanged, so it never switches a layer on. Like TurnLayerOff_sef, it
        /// commits and disposes the transaction it is handed. Example: layers 0, A and B, with A
        /// already off and the list [B], end with A and B off and 0 unchanged.
        /// </summary>
        public void TurnLayerOff_slf(Document acDoc, Database acCurDb, Editor ed, Transaction acTrans,
                                                     List<string> sLayerName, bool IsDo)
        {

            using (acTrans)
            {
                foreach (ObjectId acObjId in acTrans.GetObject(acCurDb.LayerTableId, OpenMode.ForWrite) as LayerTable)
                {
                    LayerTableRecord acLyrTblRec;
                    acLyrTblRec = acTrans.GetObject(acObjId, OpenMode.ForWrite) as LayerTableRecord;
                    acLyrTblRec.IsOff = acLyrTblRec.IsOff;


                    bool bfoundLayer = false;
                    for (int j = 0; j < sLayerName.Count; j++)
                    {
                        string txt = sLayerName[j];
                        if (acLyrTblRec.Name.Equals(txt))
                        {
                            bfoundLayer = true;
                        }
                    }
                    // Only a match changes the record; this is what leaves unlisted layers
                    // untouched.
                    if (bfoundLayer == true)
                    {
                        acLyrTblRec.IsOff = true;
                    }
                }

                acTrans.Commit();
            }
        }

        /// <summary>
        /// Moves the picked entities onto another layer. After the selection, the user may pick a
        /// reference entity whose layer is copied. If that pick does not return OK, for example on
        /// Escape, a FormSLC dialog supplies the layer name through ReturnValue1 instead. All
        /// entities are changed in one transaction, so a failure on any of them, caught below,
        /// leaves the whole set on its old layers.
        /// </summary>
        public void layer_except_slc()
        {
            // 1. 사용자가 선택한 객체로 그룹을 생성
            // 2. 그룹에서 객체를 다른 레이어로 변경.(사용자가 원하는 레이어 또는 특정 객체의 레이어)

            Document acDoc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Database acCurDb = acDoc.Database;
            Editor ed = acDoc.Editor;

            try
            {
                PromptSelectionOptions pso = new PromptSelectionOptions();
                pso.MessageForAdding = "\nSelect Entity LC: ";
                pso.PrepareOptionalDetails = true;
                pso.MessageForRemoval = "\nRemove Objects: ";


                //사용자가 선택한 객체
                PromptSelectionResult prSelectShow = ed.GetSelection(pso);
                if (prSelectShow.Status != PromptStatus.OK)
                    return;

                // 객체 수를 가져옴
                var soShow = prSelectShow.Value;


                // No class filter is added, so any entity is accepted as the reference.
                PromptEntityOptions op = new PromptEntityOptions("\n 바꾸고 싶은 layer선택");

                op.SetRejectMessage("Objet non valide.");

                PromptEntityResult prSelectCon = ed.GetEntity(op);

                string strSelectctColor = "";
                

                // Any non-OK status, including a cancel, falls through to the dialog instead of
                // ending the command.
                if (prSelectCon.Status == PromptStatus.OK)
                {
                    if (prSelectCon.Status == PromptStatus.OK)
                    {
                        using (Transaction tr = acCurDb.TransactionManager.StartTransaction())
                        {
                            Entity con = tr.GetObject(prSelectCon.ObjectId, OpenMode.ForRead) as Entity;
                            // A null reference leaves the transaction uncommitted, so nothing is
                            // changed.
                            if (con != null)
                            {
                                string layerName = con.Layer;
                                foreach (ObjectId objId in prSelectShow.Value.GetObjectIds())
                                {
                                    Entity entity = tr.GetObject(objId, OpenMode.ForWrite) as Entity;
                                    entity.Layer = layerName;
                                }
                                tr.Commit();
                            }
                        }
                    }
                }
                else
                {
                    // The using block disposes the form after the dialog closes, once ReturnValue1
                    // has been read.
                    using (FormSLC form = new FormSLC())
                    {
                        form.StartPosition = FormStartPosition.CenterParent;
                        // ShowDialog blocks until the form closes; only OK leads to a layer
                        // change.
                        DialogResult dr = form.ShowDialog();

                        if (dr == System.Windows.Forms.DialogResult.OK)
                        {
                            
                            // ReturnValue1 is written as the layer name of every picked entity.
                            strSelectctColor = form.ReturnValue1;
                            using (Transaction tr = acCurDb.TransactionManager.StartTransaction())
                            {
                                foreach (ObjectId objId in prSelectShow.Value.GetObjectIds())
                                {
                                    Entity entity = tr.GetObject(objId, OpenMode.ForWrite) as Entity;
                                    entity.Layer = strSelectctColor;
                                }
                                tr.Commit();
                            }
                        }
                    }
                }
            }
            catch (System.Exception p_err)
            {
                ed.WriteMessage("\nDid not find entities");
                Util.InfoMsg("error", "자료 없음!");
            }
            return;
        }

        /// <summary>
        /// Recolors the picked entities. The user may pick a reference entity. If its color is
        /// ByLayer, each target gets its layer's color index from Util.GetLayer_Attr_color;
        /// otherwise the reference's own ColorIndex is copied. If the reference pick is not OK,
        /// PromptForColor asks for a color, and only a positive index is applied, so a cancelled
        /// dialog (-1) changes nothing.
        /// </summary>
        public void layer_except_scc()
        {
            // 1. 사용자가 선택한 객체로 그룹을 생성

            Document acDoc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Database acCurDb = acDoc.Database;
            Editor ed = acDoc.Editor;

            // 사용자가 선택한 객체를 저장할 리스트
            List<Entity> userSelectedObjects = new List<Entity>();

            try
            {
                PromptSelectionOptions pso = new PromptSelectionOptions();
                pso.MessageForAdding = "\nSelect Entity SCC: ";
                pso.PrepareOptionalDetails = true;
                pso.MessageForRemoval = "\nRemove Objects: ";


                //사용자가 선택한 객체
                PromptSelectionResult prSelectShow = ed.GetSelection(pso);
                if (prSelectShow.Status != PromptStatus.OK)
                    return;

                // 객체 수를 가져옴
                var soShow = prSelectShow.Value;


                PromptEntityOptions op = new PromptEntityOptions("\n 바꾸고 싶은 Color선택");

                op.SetRejectMessage("Objet non valide.");

                PromptEntityResult prSelectCon = ed.GetEntity(op);

                if (prSelectShow.Status == PromptStatus.OK)
                {
                    if (prSelectCon.Status == PromptStatus.OK)
                    {
                        using (Transaction tr = acCurDb.TransactionManager.StartTransaction())
                        {
                            Entity con = tr.GetObject(prSelectCon.ObjectId, OpenMode.ForRead) as Entity;
                            if (con != null)
                            {
                                foreach (ObjectId objId in prSelectShow.Value.GetObjectIds())
                                {

                                    Entity entity = tr.GetObject(objId, OpenMode.ForWrite) as Entity;
                                    // The choice follows the reference entity's color, not the
                                    // target's, and each target gets a fixed index whatever color
                                    // it had before.
                                    if (con.Color.IsByLayer)
                                    {
                                        short strlayercolor = Util.GetLayer_Attr_color(con.Layer);
                                        entity.ColorIndex = strlayercolor;
                                    }
                                    else
                                    {
                                        int getcolor = con.ColorIndex;
                                        entity.ColorIndex = getcolor;
                                    }
                                }

                            }
                            // Commit also runs when the reference is null; in that case no entity
                            // was opened for write.
                            tr.Commit();

                        }
                    }
                    else
                    {
                        // PromptForColor returns -1 on cancel; only values above zero are applied
                        // below.
                        short colindex = PromptForColor();
                        if (colindex > 0)
                        {
                            using (Transaction tr = acCurDb.TransactionManager.StartTransaction())
                            {
                                foreach (ObjectId objId in prSelectShow.Value.GetObjectIds())
                                {
                                    Entity entity = tr.GetObject(objId, OpenMode.ForWrite) as Entity;

                                    if (entity.Color.IsByLayer)
                                    {
                                        entity.ColorIndex = colindex;
                                    }
                                    else
                                    {
                                        entity.ColorIndex = colindex;
                                    }
                                }

                                tr.Commit();

                            }
                        }
                    }
                }
            }
            catch (System.Exception p_err)
            {
                ed.WriteMessage("\nDid not find entities");
                Util.InfoMsg("error", "자료 없음!");
            }
            return;
        }

        /// <summary>
        /// Shows the AutoCAD color dialog and returns a color index. It returns -1 when the dialog
        /// is cancelled and the chosen color's ColorIndex for an ACI or true color. Any other
        /// choice, such as ByLayer or ByBlock, gives 255. The editor message only echoes which kind
        /// was picked. Being static, it works on whichever document is active at the time and
        /// touches no instance state.
        /// </summary>
        public static short PromptForColor()
        {
            Autodesk.AutoCAD.ApplicationServices.Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;

            Autodesk.AutoCAD.DatabaseServices.Database db = doc.Database;
            Autodesk.AutoCAD.EditorInput.Editor ed = doc.Editor;

            Autodesk.AutoCAD.Windows.ColorDialog ColorDiag;
            ColorDiag = new Autodesk.AutoCAD.Windows.ColorDialog();

            if (ColorDiag.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                if (ColorDiag.Color.IsByAci == true || ColorDiag.Color.IsByColor == true)
                {
                    // RGB components are printed for both ACI and true colors.
                    ed.WriteMessage(string.Format("\n--- By Color/Aci RGB: ({0},{1},{2})\n", ColorDiag.Color.Red, ColorDiag.Color.Green, ColorDiag.Color.Blue));
                }
                else if (ColorDiag.Color.IsByLayer)
                {
                    ed.WriteMessage("\n---- By Layer ---\n");
                }
                else if (ColorDiag.Color.IsByBlock)
                {
                    ed.WriteMessage("\n--- By block ---\n");
                }
            }
            else
            {
                // Returning before the color is read keeps -1 as the cancel marker that callers
                // test with a positive check.
                return -1;
            }

            Autodesk.AutoCAD.Colors.Color mycolor;

            if (ColorDiag.Color.IsByColor == true || ColorDiag.Color.IsByAci == true)
            {
                mycolor = ColorDiag.Color;
            }
            else
            {
                // Choices that are neither ACI nor RGB map to index 255, so a caller's
                // positive-value check still applies them.
                mycolor = Autodesk.AutoCAD.Colors.Color.FromColorIndex(ColorMethod.ByAci, 255);
            }

            return mycolor.ColorIndex;
        }

        /// <summary>
        /// Hides every entity in the editor's select-all set whose resolved color matches a visible
        /// picked entity or an already hidden entity. A resolved color is the layer color for
        /// ByLayer, otherwise the entity's own index. The picked colors disappear and earlier
        /// hidden colors stay hidden; pubvar.listlco keeps these colors, duplicates included, for
        /// color_except_off. Example: picking a color-1 entity while a color-5 entity is hidden
        /// gives listlco [5, 1], and every entity resolving to 1 or 5 is hidden, the picked one
        /// included.
        /// </summary>
        public void color_except_scf(bool isdo)
        {

            // Linear membership test against pubvar.listlco as it stands at call time; short
            // equality means -1 from an unknown layer matches only a -1 entry.
            bool getColindex(short ins)
            {
                bool bfound = false;
                for (int i = 0; i < pubvar.listlco.Count; i++)
                {
                    if (pubvar.listlco[i].Equals(ins))
                    {
                        bfound = true;
                        break;
                    }
                }
                return bfound;
            }

            // 1. 사용자가 선택한 객체로 그룹을 생성

            Document acDoc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Database acCurDb = acDoc.Database;
            Editor ed = acDoc.Editor;

            try
            {
                PromptSelectionOptions pso = new PromptSelectionOptions();
                pso.MessageForAdding = "\nSelect Entity SCF: ";
                pso.PrepareOptionalDetails = true;
                pso.MessageForRemoval = "\nRemove Objects: ";


                PromptSelectionResult prSelectShow = ed.GetSelection(pso);
                if (prSelectShow.Status != PromptStatus.OK)
                    return;

                // SelectAll provides the candidates that the final loop may hide.
                PromptSelectionResult prSelectAll = ed.SelectAll();
                if (prSelectShow.Status == PromptStatus.OK)
                {
                    int blockContentsCount = prSelectShow.Value.GetObjectIds().Count();
                    int blockContentsCount1 = prSelectAll.Value.GetObjectIds().Count();
                    // Cleared here and again inside SetColor_List, which refills it with the
                    // colors of entities already hidden.
                    pubvar.listlco.Clear();

                    using (Transaction acTrans = acCurDb.TransactionManager.StartTransaction())
                    {
                        // SetColor_List opens its own transactions and also refreshes the layer
                        // color cache used by GetColorIndexByLayer below.
                        SetColor_List(acDoc, acCurDb, ed, prSelectAll, pubvar.listlco);      
                    }

                    using (Transaction acTrans = acCurDb.TransactionManager.StartTransaction())
                    {
                        // 선택한 객체를 리스트에 추가
                        foreach (ObjectId entityId in prSelectShow.Value.GetObjectIds())
                        {
                            Entity entity = acTrans.GetObject(entityId, OpenMode.ForRead) as Entity;

                            // Picked entities that are already hidden add nothing here, though
                            // SetColor_List may already have listed their color.
                            if(entity.Visible)
                            {
                                if (entity.Color.IsByLayer)
                                {
                                    // Resolves through the cache that SetColor_List just filled; a
                                    // layer missing from it gives -1.
                                    short strlayercolor = GetColorIndexByLayer(entity.Layer);
                                    pubvar.listlco.Add(strlayercolor);
                                }
                                else
                                {
                                    short bycolor = entity.Color.ColorIndex;
                                    pubvar.listlco.Add(bycolor);
                                }
                            }
                        }

                        // Entities are opened for read and upgraded only on a match, so
                        // non-matching entities are never opened for write.
                        foreach (ObjectId entityId in prSelectAll.Value.GetObjectIds())
                        {
                            Entity entity = acTrans.GetObject(entityId, OpenMode.ForRead) as Entity;
                            if (entity != null)  
                            { 
                                if(entity.Color.IsByLayer)
                                {
                                    // A ByLayer entity is judged by its layer's cached color, not
                                    // by its own color property.
                                    if(getColindex(GetColorIndexByLayer(entity.Layer)))
                                    {
                                        // UpgradeOpen switches the read-opened entity to write
                                        // mode within the same transaction so Visible can be
                                        // changed.
                                        entity.UpgradeOpen();
                                        entity.Visible = false;
                                    }
                                }
                                else
                                {
                                    if (getColindex(entity.Color.ColorIndex))
                                    {
                                        entity.UpgradeOpen();
                                        entity.Visible = false;
                                    }
                                }
                            }
                        }
                        // One commit applies all visibility changes; an exception before it leaves
                        // every entity as it was.
                        acTrans.Commit();
                    }
                }
                else
                {
                    ed.WriteMessage("\nDid not find entities");
                    Util.InfoMsg("error", "자료 없음!");
                }
            }
            catch (System.Exception p_err)
            {
                ed.WriteMessage("\nDid not find entities");
                Util.InfoMsg("error", "자료 없음!");
            }
            return;
        }

        /// <summary>
        /// Walks every handle value from 0 up to the database's handle seed and records each value
        /// that maps to an object id, with the object's runtime class name as the value. Handle
        /// values with no object are skipped by TryGetObjectId. No object is opened, and the result
        /// covers non-graphical objects as well as entities.
        /// </summary>
        private Dictionary<ObjectId, string> GetAllObjects(Database db)
        {

            Dictionary<ObjectId, string> KeyValues = new Dictionary<ObjectId, string>();
            // get the objects directly from the database.
            // note: This is fastest way to get objects and will not
            // get spacial indicies - which is not needed for this
            // process.
            for (long i = 0; i < db.Handseed.Value; i++)
            {
                ObjectId tmp;
                if (db.TryGetObjectId(new Handle(i), out tmp))
                    KeyValues.Add(tmp, tmp.ObjectClass.Name);
            }
            return KeyValues;
        }

        /// <summary>
        /// Collects the ids of every object owned by a layout block record, meaning model space and
        /// each paper space layout, keyed by id with the class name as the value. Block definitions
        /// that are not layouts are skipped, so entities nested inside block references are not
        /// included. An OpenCloseTransaction is used only to read the tables.
        /// </summary>
        private Dictionary<ObjectId, string> GetAllEntities(Database db)
        {

            Dictionary<ObjectId, string> KeyValues = new Dictionary<ObjectId, string>();

            using (OpenCloseTransaction acTrans = db.TransactionManager.StartOpenCloseTransaction())
            {
                BlockTable bt = (BlockTable)acTrans.GetObject(db.BlockTableId, OpenMode.ForRead);
                foreach (ObjectId id in bt)
                {
                    BlockTableRecord btr = (BlockTableRecord)acTrans.GetObject(id, OpenMode.ForRead);
                    // IsLayout is true for model space and for each paper space layout record.
                    if (btr.IsLayout)
                    {
                        foreach (ObjectId id2 in btr)
                        {
                            KeyValues.Add(id2, id2.ObjectClass.Name);
                        }
                    }

                }
                acTrans.Commit();
            }
            return KeyValues;
        }

        /// <summary>
        /// Refills list with the resolved color index of every hidden entity in all layouts. It
        /// first rebuilds the layname/laycolor cache, then walks GetAllEntities and, for each
        /// entity whose Visible is false, adds its layer's color if ByLayer or its own index
        /// otherwise. A color is added once per hidden entity, so duplicates are expected;
        /// delColindex in color_except_on_do removes them one at a time.
        /// </summary>
        public void SetColor_List(Document doc, Database db, Editor ed, PromptSelectionResult pmtSelResAll, List<Int16> list)
        {
            
            list.Clear();
            // Start a transaction
            using (Transaction acTrans = db.TransactionManager.StartTransaction())
            {
                // SetColorIndexByLayerName commits and disposes this transaction itself.
                SetColorIndexByLayerName(doc, db, ed, acTrans);      
            }

            // Only reads and is disposed without Commit.
            using (Transaction acTrans = db.TransactionManager.StartTransaction())
            {
                foreach (var item in GetAllEntities(db))
                {
                    ObjectId objId = item.Key;
                    Entity entity = acTrans.GetObject(item.Key, OpenMode.ForRead) as Entity;

                    // Only hidden entities contribute, which makes the list a record of colors
                    // that are currently hidden.
                    if (entity.Visible == false)
                    {
                        if (entity.Color.IsByLayer)
                        {
                            short strlayercolor = GetColorIndexByLayer(entity.Layer);
                            list.Add(strlayercolor);
                        }
                        else
                        {
                            short bycolor = entity.Color.ColorIndex;
                            list.Add(bycolor);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Looks up one layer by exact name in the layer table and returns its color index, or -1
        /// when no layer matches. It disposes the transaction it is given without committing, so
        /// the caller must not reuse that transaction.
        /// </summary>
        public short GetColorIndexByLayerName(Document acDoc, Database acCurDb, Editor ed, Transaction acTrans, string lay)
        {
            short strlayercolor = -1;

            using (acTrans)
            {
                foreach (ObjectId acObjId in acTrans.GetObject(acCurDb.LayerTableId, OpenMode.ForRead) as LayerTable)
                {
                    LayerTableRecord acLyrTblRec;
                    acLyrTblRec = acTrans.GetObject(acObjId, OpenMode.ForRead) as LayerTableRecord;
                    // The match is exact and case-sensitive; the first match ends the scan.
                    if( acLyrTblRec.Name.Equals(lay))
                    {
                        strlayercolor = acLyrTblRec.Color.ColorIndex;
                        break;
                    }

                }
            }
            return strlayercolor;
        }

        /// <summary>
        /// Rebuilds the layname/laycolor cache from the layer table, one entry per layer in table
        /// order, with matching indexes in the two lists. When tag is 1, it also replaces
        /// pubvar.listlco with every layer's color index, duplicates included. It commits and
        /// disposes the transaction it is handed.
        /// </summary>
        public void SetColorIndexByLayerName(Document acDoc, Database acCurDb, Editor ed, Transaction acTrans, int tag=0 )
        {
            layname.Clear();
            laycolor.Clear();
            // Only tag 1 touches pubvar.listlco; the default 0 leaves it alone.
            if(tag == 1)
            {
                pubvar.listlco.Clear();
            }
            using (acTrans)
            {
                foreach (ObjectId acObjId in acTrans.GetObject(acCurDb.LayerTableId, OpenMode.ForRead) as LayerTable)
                {
                    LayerTableRecord acLyrTblRec;
                    acLyrTblRec = acTrans.GetObject(acObjId, OpenMode.ForRead) as LayerTableRecord;

                    layname.Add(acLyrTblRec.Name);
                    laycolor.Add(acLyrTblRec.Color.ColorIndex);

                    if (tag == 1)
                    {
                        pubvar.listlco.Add(acLyrTblRec.Color.ColorIndex);
                    }
                }
                acTrans.Commit();
            }
        }
        /// <summary>
        /// A parallel cache in which layname[i] is a layer name and laycolor[i] its color index.
        /// Only SetColorIndexByLayerName fills it, and GetColorIndexByLayer reads it. The cache
        /// belongs to this ONOff instance, so another instance sees its own, possibly empty, cache.
        /// </summary>
        private List<string> layname = new List<string>();
        private List<Int16> laycolor = new List<Int16>();

        /// <summary>
        /// Resolves a layer name to its cached color index by a linear, case-sensitive search. The
        /// result is -1 when the name is not cached, which is also the case before the cache has
        /// been filled. Example: with layname [0, Wall] and laycolor [7, 1], Wall gives 1 and Door
        /// gives -1.
        /// </summary>
        public short GetColorIndexByLayer(string lay)
        {
            short strlayercolor = -1;
            for (int i = 0; i < layname.Count; i++)
            {
                if (layname[i].Equals(lay))
                {
                    strlayercolor = laycolor[i];
                    break;
                }
            }

            return strlayercolor;
        }

        /// <summary>
        /// Offers hidden colors for showing again. SetColor_List fills pubvar.listlco with the
        /// resolved colors of all hidden entities and refreshes the layer color cache that
        /// color_except_on_do relies on. If any color was found, the dialog returns a string such
        /// as COLOR=1;5;, and the part after = goes to color_except_on_do. With no hidden entity
        /// the list stays empty and only a message appears.
        /// </summary>
        public void color_except_off()
        {
            // 1. 사용자가 선택한 객체로 그룹을 생성
            // 2. 그룹에서 객체를 비동결 시킨다.
            // 3. off 된 리스트을 보여준다.
            // 4. 업데이트 버튼을 나타낸다. (color_except_on.click, color_except_on_do)
            string retVal = "";

            Document acDoc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Database acCurDb = acDoc.Database;
            Editor ed = acDoc.Editor;

            PromptSelectionResult prSelectAll = ed.SelectAll();

            SetColor_List(acDoc, acCurDb, ed, prSelectAll, pubvar.listlco);

            if (pubvar.listlco.Count > 0)
            {
                if (WUtil.Call_FormOption("Entity New SCO  ", "COLOR", ref retVal) == System.Windows.Forms.DialogResult.OK)
                {
                    string[] array1 = retVal.Split(new string[] { "=" }, System.StringSplitOptions.None);
                    // Only a reply with the COLOR key is applied.
                    if (array1[0].Equals("COLOR"))
                    {
                        color_except_on_do(array1[1]);
                    }
                }
            }
            else
            {
                Util.InfoMsg("", "OFF 된 색상이 없습니다.");
            }
        }

        /// <summary>
        /// Makes visible every hidden entity in the current space whose resolved color is in
        /// listlco_, a ;-separated list of color indexes such as 1;5;. Each entity shown removes
        /// one occurrence of its color from pubvar.listlco, so the shared list shrinks with the
        /// hidden entities that remain. A token that is not a valid short makes Convert.ToInt16
        /// throw; the catch reports the exception message, and no change is committed.
        /// </summary>
        public void color_except_on_do(string listlco_)
        {
            // Reparses listlco_ on every call; empty tokens, such as the one after a trailing ;,
            // are skipped.
            bool getColindex(short ins)
            {
                string[] colors = listlco_.Trim().Split(new string[] { ";" }, System.StringSplitOptions.None);
                bool bfound = false;
                for (int i = 0; i < colors.Length; i++)
                {
                    if (colors[i].Length > 0)
                    {
                        short getcolindex = Convert.ToInt16(colors[i]);
                        if (getcolindex.Equals(ins))
                        {
                            bfound = true;
                            break;
                        }
                    }
                }
                return bfound;
            }

            // Removes only the first matching entry and stops; a color that is not listed changes
            // nothing.
            void delColindex(short ins)
            {

                for (int i = 0; i < pubvar.listlco.Count; i++)
                {

                    if (pubvar.listlco[i].Equals(ins))
                    {
                        pubvar.listlco.RemoveAt(i);
                        return;
                    }
                }
            }




            // 1. 사용자가 선택한 객체로 그룹을 생성
            // 2. 그룹에서 객체를 비동결 시킨다.

            Document acDoc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Database acCurDb = acDoc.Database;
            Editor ed = acDoc.Editor;
            try
            {
                // Hidden entities cannot be selected, so restoring walks the current space. The
                // comparison against layer colors uses the cache from the last
                // SetColorIndexByLayerName call.
                using (Transaction acTrans = acCurDb.TransactionManager.StartTransaction())
                {
                    foreach (ObjectId entityId in (BlockTableRecord)acTrans.GetObject(acCurDb.CurrentSpaceId, OpenMode.ForRead))
                    {
                        Entity entity = acTrans.GetObject(entityId, OpenMode.ForRead) as Entity;

                        if (entity != null)
                        {
                            // Visible entities are left alone even when their color is listed.
                            if (entity.Visible == false)
                            {
                                if (entity.Color.IsByLayer)
                                {
                                    short strlayercolor = GetColorIndexByLayer(entity.Layer);
                                    if (getColindex(strlayercolor))
                                    {
                                        entity.UpgradeOpen();
                                        entity.Visible = true;
                                        delColindex(strlayercolor);
                                    }
                                }
                                else
                                {
                                    short bycolor = entity.Color.ColorIndex;
                                    if (getColindex(bycolor))
                                    {
                                        entity.UpgradeOpen();
                                        entity.Visible = true;
                                        delColindex(bycolor);
                                    }
                                }
                            }

                        }
                    }
                    // A single commit applies all the visibility changes.
                    acTrans.Commit();
                }
            }


            catch (System.Exception p_err)
            {
                ed.WriteMessage("\nDid not find entities");
                Util.InfoMsg("error", p_err.Message.ToString());
            }
        }

        /// <summary>
        /// Hides every entity in the select-all set whose resolved color differs from the colors of
        /// all picked entities, so only the picked colors stay on screen. pubvar.listlco is rebuilt
        /// as the distinct colors of those entities minus the picked colors; that remainder is both
        /// what gets hidden and what color_except_off can later offer. Example: entities in colors
        /// 1, 3 and 5 with a color-3 entity picked leave listlco [1, 5] in order of first
        /// appearance, and every entity resolving to 1 or 5 is hidden.
        /// </summary>
        public void color_except_sce(bool isdo)// Rev.00
        {
            bool getColindex(short ins)
            {
                bool bfound = false;
                for (int i = 0; i < pubvar.listlco.Count; i++)
                {
                    if (pubvar.listlco[i].Equals(ins))
                    {
                        bfound = true;
                        break;
                    }
                }
                return bfound;
            }
            // 1. 사용자가 선택한 객체로 그룹을 생성
            // 2. 그룹에서 객체를 제외한 나머지는 동결한다.:복원하기 위해서 별도의 리스트

            Document acDoc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Database acCurDb = acDoc.Database;
            Editor ed = acDoc.Editor;

            // Distinct and Sort act on whatever an earlier command left; the list is cleared and
            // rebuilt further down.
            pubvar.listlco = pubvar.listlco.Distinct().ToList<short>();
            pubvar.listlco.Sort();


            try
            {
                PromptSelectionOptions pso = new PromptSelectionOptions();
                pso.MessageForAdding = "\nSelect Entity SCE: ";
                pso.PrepareOptionalDetails = true;
                pso.MessageForRemoval = "\nRemove Objects: ";


                PromptSelectionResult prSelectShow = ed.GetSelection(pso);
                if (prSelectShow.Status != PromptStatus.OK)
                    return;

                PromptSelectionResult prSelectAll = ed.SelectAll();
                if (prSelectShow.Status == PromptStatus.OK)
                {
                    int blockContentsCount = prSelectShow.Value.GetObjectIds().Count();
                    int blockContentsCount1 = prSelectAll.Value.GetObjectIds().Count();
                    using (Transaction acTrans = acCurDb.TransactionManager.StartTransaction())
                    {
                        // Rebuilds the layer color cache; tag stays 0, so pubvar.listlco is not
                        // replaced with layer colors.
                        SetColorIndexByLayerName(acDoc, acCurDb, ed, acTrans);      
                    }
                    
                    pubvar.listlco.Clear();
                    // Collects every entity's resolved color, the picked ones included, before the
                    // picked colors are taken out.
                    using (Transaction acTrans = acCurDb.TransactionManager.StartTransaction())
                    {

                        foreach (ObjectId entityId in prSelectAll.Value.GetObjectIds())
                        {
                            Entity entity = acTrans.GetObject(entityId, OpenMode.ForRead) as Entity;

                            if (entity != null)
                            {
                                if (entity.Color.IsByLayer)
                                {
                                    short strlayercolor = GetColorIndexByLayer(entity.Layer);
                                    pubvar.listlco.Add(strlayercolor);
                                }
                                else
                                {
                                    short bycolor = entity.Color.ColorIndex;
                                    pubvar.listlco.Add(bycolor);
                                }
                            }
                        }
                    }

                    // Distinct leaves each color once, so a single Remove per pick below removes
                    // it completely.
                    pubvar.listlco = pubvar.listlco.Distinct().ToList<short>();
                    using (Transaction acTrans = acCurDb.TransactionManager.StartTransaction())
                    {
                        foreach (ObjectId entityId in prSelectShow.Value.GetObjectIds())
                        {
                            // Picked entities are only read here; this loop just subtracts their
                            // colors.
                            Entity entity = acTrans.GetObject(entityId, OpenMode.ForRead) as Entity;
                            if (entity.Color.IsByLayer)
                            {
                                short strlayercolor = GetColorIndexByLayer(entity.Layer);
                                // Removing a color that is absent, or removing it again for
                                // another pick of the same color, does nothing.
                                pubvar.listlco.Remove(strlayercolor);
                            }
                            else
                            {
                                short bycolor = entity.Color.ColorIndex;
                                pubvar.listlco.Remove(bycolor);
                            }
                        }
                        pubvar.listlco = pubvar.listlco.Distinct().ToList<short>();

                        // The same hide pass as in color_except_scf, but against the remaining,
                        // non-picked colors.
                        foreach (ObjectId entityId in prSelectAll.Value.GetObjectIds())
                        {
                            Entity entity = acTrans.GetObject(entityId, OpenMode.ForRead) as Entity;

                            if (entity != null)
                            {
                                if (entity.Color.IsByLayer)
                                {
                                    if (getColindex(GetColorIndexByLayer(entity.Layer)))
                                    {
                                        entity.UpgradeOpen();
                                        entity.Visible = false;
                                    }
                                }
                                else
                                {
                                    if (getColindex(entity.Color.ColorIndex))
                                    {
                                        entity.UpgradeOpen();
                                        entity.Visible = false;
                                    }
                                }
                            }
                        }
                        // One commit applies all hiding; an exception before it, reported by the
                        // catch, leaves visibility unchanged.
                        acTrans.Commit();
                    }
                }
                else
                {
                    ed.WriteMessage("\nDid not find entities");
                    Util.InfoMsg("error", "자료 없음!");
                }
            }
            catch (System.Exception p_err)
            {
                ed.WriteMessage("\nDid not find entities");
                Util.InfoMsg("error", "자료 없음!");
            }
            return;
        }

    }
}
