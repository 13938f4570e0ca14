/*
 * Extension helpers over Revit's API and the platform log. The lookups run
 * FilteredElementCollector queries on the given document. GetUiApp prefers the session stored in
 * SingletonToolForAddIn over creating a new wrapper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using JALNENIA.BIM.RevitCommonLib;

namespace JALNENIA.BIM.Util.Utility
{
    /// <summary>
    /// 异常记录、会话及族类型查找的扩展方法。
    /// </summary>
    public static class RevitExtensions
    {
        /// <summary>
        /// 把异常写入日志。
        /// </summary>
        public static void Record(this System.Exception ex)
        {
            JALNENIA.BIMPLAT.Log.AppLogger.ErrorLog(ex.Message, ex);
        }

        /// <summary>
        /// 应用程序对应的UIApplication。
        /// </summary>
        public static UIApplication GetUiApp(this Application app)
        {
            var uiapp = RevitCommonLib.Tool.SingletonToolForAddIn.ModExFunc.SgtUiapp;
            // The stored session is reused only when it wraps this same Application; otherwise a
            // new UIApplication is built around app.
            return uiapp != null && uiapp.Application == app ? uiapp : new UIApplication(app);
        }

        /// <summary>
        /// 项目中已有的该类别的族类型，按族名分组。File模式：族名含searchKey（为空时全部）；
        /// Name模式：类型的型号含searchKey；Folder/All模式：全部。
        /// </summary>
        public static Dictionary<string, List<ElementType>> GetElementExists(this Document doc, int categoryValue, string familyPath, string searchKey, SearchMode searchMode)
        {
            // categoryValue is taken as a category id number, so a BuiltInCategory value cast to
            // int selects that category.
            IEnumerable<ElementType> types = new FilteredElementCollector(doc)
                .OfCategoryId(new ElementId(categoryValue))
                .WhereElementIsElementType()
                .Cast<ElementType>();
            if (!string.IsNullOrEmpty(searchKey))
            {
                // File mode tests the family name case-sensitively. Name mode lowercases the model
                // text first and compares it with searchKey as given. Any other mode keeps all
                // types.
                if (searchMode == SearchMode.File)
                    types = types.Where(t => t.FamilyName.Contains(searchKey));
                else if (searchMode == SearchMode.Name)
                    types = types.Where(t => (t.get_Parameter(BuiltInParameter.ALL_MODEL_MODEL)?.AsString() ?? "").ToLower().Contains(searchKey));
            }
            // Types are grouped by family name, so two types of family 门 give one key 门 with a
            // list of two.
            return types.GroupBy(t => t.FamilyName).ToDictionary(g => g.Key, g => g.ToList());
        }

        /// <summary>
        /// 文档中满足条件的 T 类元素。
        /// </summary>
        public static IEnumerable<T> Filter<T>(this Document doc, Func<T, bool> predicate) where T : Element
        {
            // The query runs lazily, each time the result is enumerated.
            return new FilteredElementCollector(doc).OfClass(typeof(T)).Cast<T>().Where(predicate);
        }

        /// <summary>
        /// 族类型的自定义类型代码（类型注释），如窗为 "CH"；没有时为空串。
        /// </summary>
        public static string GetCustomType(this FamilySymbol symbol)
        {
            return symbol.get_Parameter(BuiltInParameter.ALL_MODEL_TYPE_COMMENTS)?.AsString() ?? "";
        }
    }
}
