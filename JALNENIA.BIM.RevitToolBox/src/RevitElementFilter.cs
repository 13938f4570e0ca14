/*
 * Returns the first element of class T in the document that passes the caller's predicate, or null
 * when none does. Elements are collected by class and tested in collector order.
 */
using System;
using System.Linq;
using Autodesk.Revit.DB;

namespace RevitAddInUtility
{
    /// <summary>
    /// 按类型和条件查找文档中的图元
    /// </summary>
    public static class RevitElementFilter
    {
        /// <summary>
        /// 文档中第一个满足条件的T类型图元；没有时为null
        /// </summary>
        public static T GetElement<T>(Document doc, Func<T, bool> predicate) where T : Element
        {
            return new FilteredElementCollector(doc).OfClass(typeof(T)).Cast<T>().FirstOrDefault(predicate);
        }
    }
}
