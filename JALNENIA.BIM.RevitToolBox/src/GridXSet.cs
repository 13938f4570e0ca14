using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using JALNENIA.BIM.RevitCommonLib;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// Manual transaction mode: any model change added to Execute must open its own Transaction.
    /// </summary>
    [Autodesk.Revit.Attributes.Transaction(Autodesk.Revit.Attributes.TransactionMode.Manual)]
    [Autodesk.Revit.Attributes.Regeneration(Autodesk.Revit.Attributes.RegenerationOption.Manual)]
    public class GridXSet : RevitCommandBase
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
            return Autodesk.Revit.UI.Result.Succeeded;
        }

        /// <summary>
        /// Availability is left to the base class rule.
        /// </summary>
        public override bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
        {
            return base.IsCommandAvailable(applicationData, selectedCategories);
        }
    }
}
