using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using JALNENIA.BIM.RevitCommonLib.Getter;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 过滤、搜索和构件管理器窗体用到的扩展方法。
    /// </summary>
    public static class ExplorerExtension
    {
        /// <summary>
        /// 打开或关闭控件的双缓冲，减少重绘闪烁。
        /// </summary>
        public static void DoubleBuffered(this Control control, bool enable)
        {
            typeof(Control).GetProperty("DoubleBuffered", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(control, enable, null);
        }

        /// <summary>
        /// 文档中与给定图元同一类的所有图元（不含类型）。
        /// </summary>
        public static IEnumerable<Element> AllClassElements(this Document doc, Element ele)
        {
            return new FilteredElementCollector(doc).OfClass(ele.GetType()).WhereElementIsNotElementType();
        }

        /// <summary>
        /// 参数集转为列表。
        /// </summary>
        public static IList<T> AsIList<T>(this ParameterSet set)
        {
            return set.Cast<T>().ToList();
        }
    }
}
