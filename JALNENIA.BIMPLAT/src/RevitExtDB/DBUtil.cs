using System;
using Autodesk.Revit.DB;

namespace JALNENIA.BIMPLAT.RevitExtDB
{
    /// <summary>
    /// 数据库(Revit文档)查询工具
    /// </summary>
    public static class DBUtil
    {
        /// <summary>
        /// 获取文档中某类的全部元素
        /// </summary>
        public static FilteredElementCollector GetElementsOfClass(Document doc, Type type)
        {
            // The collector is returned without being run, so callers can add further filters
            // before iterating it.
            return new FilteredElementCollector(doc).OfClass(type);
        }
    }
}
