/*
 * Flips the facing and/or hand of doors and windows. Execute first shows DoorWinModifyForm as a
 * dialog. When a document is present, it takes the doors and windows from the current selection,
 * or asks the user to pick some if none are selected. It then applies the flips chosen on the form
 * inside one transaction.
 */
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using JALNENIA.BIM.RevitCommonLib;
using JALNENIA.BIM.RevitCommonLib.CouplingExecution;

// 翻转操作
namespace JALNENIA.BIM.RevitToolBox
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class CommandModifyDoorOrWinFlip : RevitCommandBase
    {
        private DoorWinModifyForm m_form;

        /// <summary>
        /// The result is Succeeded on every path that does not throw, including when no document is
        /// present.
        /// </summary>
        public override Result Execute(ExternalCommandData cmdData, ref string msg, ElementSet elems)
        {
            // The tool form is shown before the document is checked. The callback runs only when a
            // document is present.
            PROCESS_ShowToolForm();

            this.Obtain(RevitModelService.InitExternalCommandData(cmdData), (uiApp, doc) =>
            {
                if (doc.IsPresent())
                {
                    // 选中的门窗，没有选中时请用户点选
                    var uiDoc = uiApp.ActiveUIDocument;
                    // The current selection is used first; anything that is not a door or window
                    // is dropped.
                    var doorWins = uiDoc.Selection.GetElementIds().Select(doc.GetElement).Where(IsDoorOrWindow).ToList();
                    // If nothing usable is selected, the user picks elements, which are filtered
                    // the same way.
                    if (doorWins.Count == 0)
                        doorWins = uiDoc.Selection.PickObjects(ObjectType.Element, "请选择要翻转的门窗").Select(doc.GetElement).Where(IsDoorOrWindow).ToList();
                    using (Transaction trans = new Transaction(doc, "门窗翻转"))
                    {
                        trans.Start();
                        // IsDoorOrWindow only passes FamilyInstance objects, so every item fits
                        // the loop's cast.
                        foreach (FamilyInstance doorWin in doorWins)
                        {
                            // Both flips can apply to the same element; the flags are read from
                            // the form after its dialog has closed.
                            if (m_form.FaceFlipChecked) doorWin.flipFacing();
                            if (m_form.HandFlipChecked) doorWin.flipHand();
                        }
                        trans.Commit();
                    }
                }
            });

            return Result.Succeeded;
        }

        /// <summary>
        /// 门窗调整窗体：用户关闭后读取其翻转选项
        /// </summary>
        protected override void PROCESS_ShowToolForm()
        {
            // A new form is built on each run, and ShowDialog keeps Execute waiting until it
            // closes.
            m_form = new DoorWinModifyForm();
            m_form.ShowDialog();
        }

        private static bool IsDoorOrWindow(Element e)
        {
            // Doors and windows are recognized by category id.
            return e is FamilyInstance && (e.Category.Id.IntegerValue == (int)BuiltInCategory.OST_Doors || e.Category.Id.IntegerValue == (int)BuiltInCategory.OST_Windows);
        }
    }
}
