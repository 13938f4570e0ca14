using JALNENIA.BIM.RevitCommonLib;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System.Windows.Forms;

using Autodesk.Revit.UI.Events;
using System.Windows;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// Manual transaction mode: Revit opens no transaction for this command.
    /// </summary>
    [Autodesk.Revit.Attributes.Transaction(Autodesk.Revit.Attributes.TransactionMode.Manual)]
    [Autodesk.Revit.Attributes.Regeneration(Autodesk.Revit.Attributes.RegenerationOption.Manual)]
    public class FilePathSet : RevitCommandBase
    {
        private string _familyPath;

        /// <summary>
        /// 族文件路径
        /// </summary>
        public string FamilyPath
        {
            get
            {
                return _familyPath;
            }
        }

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
        /// Always returns false, so Revit keeps this command disabled whatever the document or
        /// selection.
        /// </summary>
        public override bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
        {
            return false;
        }
    }
}
