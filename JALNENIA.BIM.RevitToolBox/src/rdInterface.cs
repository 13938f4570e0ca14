using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 非模式窗口对Revit的操作：执行后窗口保持打开，并报告异常
    /// </summary>
    public static class rdInterface
    {
        /// <summary>
        /// 显示异常信息
        /// </summary>
        public static void ExceptionBox(Exception ex)
        {
            MessageBox.Show(ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// 执行操作，窗口保持打开；之后选中仍在模型中的相关构件
        /// </summary>
        public static T ExecuteAndKeepWindow<T>(UIDocument uiDoc, Func<T> operation, IEnumerable<Element> elements)
        {
            T result = operation();
            if (elements != null)
            {
                uiDoc.Selection.SetElementIds(elements.Where(e => uiDoc.Document.GetElement(e.Id) != null).Select(e => e.Id).ToList());
            }

            return result;
        }
    }
}
