using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using JALNENIA.BIM.RevitCommonLib;

namespace JALNENIA.BIM.RevitToolBox
{
    [Autodesk.Revit.Attributes.Transaction(Autodesk.Revit.Attributes.TransactionMode.Manual)]
    [Autodesk.Revit.Attributes.Regeneration(Autodesk.Revit.Attributes.RegenerationOption.Manual)]
    public class ProjectNew : RevitCommandBase
    {
        /// <summary>
        /// 插件方法
        /// </summary>
        /// <param name="cmdData">输入的数据，包括UIApplication 等参数</param>
        /// <param name="msg"> 输出的结果，包括成功或失败</param>
        /// <param name="elems">命名集</param>
        /// <returns></returns>
        public override Result Execute(ExternalCommandData cmdData, ref string msg, ElementSet elems)
        {
            Autodesk.Revit.ApplicationServices.Application app = cmdData.Application.Application;
            UIApplication uiApp = new UIApplication(app);
            try
            {
                //选择物体集
                Selection sel = uiApp.ActiveUIDocument.Selection;
                // ActiveUIDocument is null when no document is open. The resulting exception is
                // caught below and returned as Failed.
                Document doc = uiApp.ActiveUIDocument.Document;
                // The dialog receives the application and the active document, and runs modally
                // before the command returns.
                JALNENIA.BIM.RevitToolBox.HelpForm.NewProject newProject = new JALNENIA.BIM.RevitToolBox.HelpForm.NewProject(uiApp.Application, doc);
                newProject.ShowDialog();
            }
            catch (System.Exception ex)
            {
                msg = ex.Message;
                return Autodesk.Revit.UI.Result.Failed;
            }

            return Autodesk.Revit.UI.Result.Succeeded;
        }

        public override bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
        {
            return base.IsCommandAvailable(applicationData, selectedCategories);
        }
    }
}
