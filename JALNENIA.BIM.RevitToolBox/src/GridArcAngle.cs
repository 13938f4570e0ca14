using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using JALNENIA.BIM.RevitCommonLib;
using System.Collections.Generic;

namespace JALNENIA.BIM.RevitToolBox
{
    [Autodesk.Revit.Attributes.Transaction(Autodesk.Revit.Attributes.TransactionMode.Manual)]
    [Autodesk.Revit.Attributes.Regeneration(Autodesk.Revit.Attributes.RegenerationOption.Manual)]
    public class GridArcAngle : RevitCommandBase
    {
        public override Result Execute(ExternalCommandData cmdData, ref string msg, Autodesk.Revit.DB.ElementSet elems)
        {
            Autodesk.Revit.ApplicationServices.Application app = cmdData.Application.Application;
            UIApplication uiApp = new UIApplication(app);

            //选择物体集
            Selection sel = cmdData.Application.ActiveUIDocument.Selection;
            Document doc = cmdData.Application.ActiveUIDocument.Document;

            //获取所有选择的元素的ID集合
            ICollection<ElementId> selectedIds = sel.GetElementIds();
            // With nothing selected, the command returns Cancelled with the prompt in msg and
            // opens no dialog.
            if (selectedIds.Count <= 0)
            {
                msg = "请选择一条轴网曲线！";
                return Autodesk.Revit.UI.Result.Cancelled;
            }

            //遍历所有的选择的集合
            foreach (ElementId id in selectedIds)
            {
                // Ids that are not positive, such as the invalid element id, are skipped.
                if (id.IntegerValue > 0)
                {
                    // One modal dialog opens per selected element, in turn. An exception in one is
                    // shown, and the loop goes on to the next element.
                    try
                    {
                        using (JALNENIA.BIM.RevitToolBox.UnitConvert.GridArcAngleForm x = new JALNENIA.BIM.RevitToolBox.UnitConvert.GridArcAngleForm(cmdData.Application, id))
                        {
                            x.ShowDialog();
                        }
                    }
                    catch (System.Exception e1)
                    {
                        Autodesk.Revit.UI.TaskDialog.Show("开间设置错误", e1.Message);
                    }
                }
            }

            // Returns Succeeded even when every dialog failed.
            return Autodesk.Revit.UI.Result.Succeeded;
        }

        public override bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
        {
            return base.IsCommandAvailable(applicationData, selectedCategories);
        }
    }
}
