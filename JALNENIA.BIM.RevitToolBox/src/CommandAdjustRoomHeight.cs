/*
 * Lets the user pick elements one at a time, keeps each one that passes the room selection filter,
 * and passes the collected list to a room option form. The form gets the document and the UI
 * document along with the list. After Show returns, the command regenerates the document in its
 * own transaction and reports success.
 */
namespace JALNENIA.BIM.RevitToolBox
{
    using System;
    using System.Collections.Generic;
    using Autodesk.Revit.Attributes;
    using Autodesk.Revit.DB;
    using Autodesk.Revit.UI;
    using Autodesk.Revit.UI.Selection;
    using JALNENIA.BIM.RevitCommonLib;

    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class CommandAdjustRoomHeight : RevitCommandBase
    {
        private Autodesk.Revit.DB.Document m_doc = null;
        private Autodesk.Revit.UI.UIDocument m_uiDoc = null;

        public override Autodesk.Revit.UI.Result Execute(Autodesk.Revit.UI.ExternalCommandData commandData, ref string message, Autodesk.Revit.DB.ElementSet elements)
        {
            UIDocument uidoc = commandData.Application.ActiveUIDocument;
            Document doc = uidoc.Document;
            // pv reads m_doc, so these fields must be set before the picking loop.
            m_uiDoc = uidoc;
            m_doc = doc;

            //continuous click
            List<Element> roomList = new List<Element>();
            // Keeps picking until Esc and collects every accepted element. A room picked twice
            // appears twice in the list.
            while (true)
            {
                Reference references;
                try
                {
                    references = uidoc.Selection.PickObject(ObjectType.Element);
                }
                catch (Autodesk.Revit.Exceptions.OperationCanceledException)
                {
                    // Pressing Esc ends the loop normally rather than cancelling the command. The
                    // rooms picked so far still go on to the form.
                    break;
                }
                if (references == null)
                { break; }
                RoomElementSelectionFilter rFilter = new RoomElementSelectionFilter();
                if (rFilter.AllowElement(pv(references)))
                {
                    roomList.Add(pv(references));
                }
                else
                {
                    // A single rejected pick aborts the whole command and drops every room
                    // collected so far.
                    TaskDialog.Show("提示", "请选择房间图元进行操作");
                    return Result.Cancelled;
                }
            }
            // If Esc is the first key pressed, the form receives an empty list.
            CommandTypeFormRoomOption roomOption = new CommandTypeFormRoomOption(EventHandleType.RoomOption, roomList, m_doc, uidoc);
            roomOption.Show();
            // This transaction holds only the regeneration and is committed straight away.
            using (Transaction trans = new Transaction(m_doc, "Regenerate"))
            {
                trans.Start();
                m_doc.Regenerate();
                trans.Commit();
            }
            return Result.Succeeded;
        }
        
        /// <summary>
        /// Resolves a picked reference to its element in m_doc. A null reference gives null.
        /// </summary>
        private Element pv(Reference r)
        {
            if (r != null)
                return m_doc.GetElement(r.ElementId);
            else
                return null;
        }
    }
}
