/*
 * Moves a picked pipe between two picked points and has the openings it passes through follow,
 * handled as chosen on a modal form. Execute shows the form first, then runs the move through
 * Obtain. Any exception, including a failed opening check or failed handling, ends as Failed with
 * its message. The pipe move and the opening handling share one transaction.
 */
using System;
using System.Windows;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using JALNENIA.BIM.RevitCommonLib;
using JALNENIA.BIM.RevitCommonLib.CouplingExecution;

namespace JALNENIA.BIM.RevitToolBox
{
    [Regeneration(RegenerationOption.Manual)]
    [Transaction(TransactionMode.Manual)]
    public class CommandOpeningAssocPipe : RevitCommandBase
    {
        public override Result Execute(ExternalCommandData cmdData, ref string msg, ElementSet elems)
        {
            try
            {
                // The dialog opens before the document check, so it appears even when no document
                // is open.
                PROCESS_ShowToolForm();

                this.Obtain(RevitModelService.InitExternalCommandData(cmdData), (uiApp, doc) =>
                {
                    // Pipe-driven moves run only when a document is open.
                    if (doc.IsPresent())
                    {
                        // Exceptions thrown here reach the catch below and are returned in msg.
                        this.MoveOpeningsByPipe(uiApp);
                    }
                });

                return Result.Succeeded;
            }
            catch (Exception e)
            {
                // Only the message is kept. Revit shows it when the command returns Failed.
                msg = e.Message;
                return Result.Failed;
            }
        }

        /// <summary>
        /// Set only by PROCESS_ShowToolForm, and MoveOpeningsByPipe reads its nUserSel, so the form
        /// must be shown first.
        /// </summary>
        private FormOpeningAssocPipe m_form;

        /// <summary>
        /// 洞口关联管道窗体：用户选定处理方式后关闭
        /// </summary>
        protected override void PROCESS_ShowToolForm()
        {
            m_form = new FormOpeningAssocPipe();
            m_form.ShowDialog();
        }

        /// <summary>
        /// 移动洞口通过管道：选择管道及其移动的起点、终点，管道移过去，它穿过的洞口按窗体的选择随之处理
        /// </summary>
        /// <param name="uiapp"></param>
        private void MoveOpeningsByPipe(UIApplication uiapp)
        {
            var uiDoc = uiapp.ActiveUIDocument;
            // Any element that is not an MEPCurve gives null. Cancelling a pick throws, and
            // Execute turns that into Failed.
            var pipe = uiDoc.Document.GetElement(uiDoc.Selection.PickObject(ObjectType.Element, "请选择管道")) as MEPCurve;
            if (pipe == null)
            {
                throw new InvalidOperationException("请选择管道");
            }
            XYZ from = uiDoc.Selection.PickPoint("请选择移动的起点");
            XYZ to = uiDoc.Selection.PickPoint("请选择移动的终点");
            var assoc = new OpeingAssocPipe(uiapp, pipe, m_form.nUserSel);
            string error;
            // The check runs before the move, so openings are found around the pipe's original
            // position.
            if (!assoc.CheckOpeningThroughPipe(out error))
            {
                throw new InvalidOperationException(error);
            }
            // 洞口的移动量为 MoveStartPoint - MoveEndPoint：起点取管道的新位置，终点取原位置
            assoc.MoveStartPoint = to;
            assoc.MoveEndPoint = from;
            using (Transaction trans = new Transaction(uiDoc.Document, "洞口关联管道"))
            {
                trans.Start();
                // With from (0,0,0) and to (2,0,0), the pipe shifts by (2,0,0).
                ElementTransformUtils.MoveElement(uiDoc.Document, pipe.Id, to - from);
                if (!assoc.FinishOperatorByUserSelect(out error))
                {
                    // The rollback also undoes the pipe move, so the model stays unchanged.
                    trans.RollBack();
                    throw new InvalidOperationException(error);
                }
                trans.Commit();
            }
        }
    }
}
