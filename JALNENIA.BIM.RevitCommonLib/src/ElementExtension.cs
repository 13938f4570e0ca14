/*
 * Thin wrappers over Revit element, parameter and category lookups, plus an emptiness test for
 * parameters and a rule that names a subcategory by its parent.
 */
using System;
using System.Linq;
using Autodesk.Revit.DB;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 图元、参数与类别的扩展方法。
    /// </summary>
    public static class ElementExtension
    {
        /// <summary>图元的类别（内置类别）</summary>
        public static BuiltInCategory CategoryType(this Element ele)
        {
            // Casts the category's integer Id to the enum; an element with no category throws here
            // because Category is dereferenced.
            return (BuiltInCategory)ele.Category.Id.IntegerValue;
        }

        /// <summary>按内置参数取参数</summary>
        public static Parameter Parameter(this Element ele, BuiltInParameter parameterId)
        {
            return ele.get_Parameter(parameterId);
        }

        /// <summary>按共享参数的GUID取参数</summary>
        public static Parameter Parameter(this Element ele, Guid schema)
        {
            return ele.get_Parameter(schema);
        }

        /// <summary>按参数Id取参数，没有时为null</summary>
        public static Parameter Parameter(this Element ele, ElementId parameterId)
        {
            // Linear search over every parameter of the element comparing Ids; the first match
            // wins.
            return ele.Parameters.Cast<Parameter>().FirstOrDefault(p => p.Id == parameterId);
        }

        /// <summary>参数不存在、无值、空字符串或无效Id时为真</summary>
        public static bool IsNullOrEmpty(this Parameter p)
        {
            // Checks run in order: missing or valueless first, then by storage type; any numeric
            // value, even 0, counts as present.
            if (p == null || !p.HasValue) return true;
            if (p.StorageType == StorageType.String) return string.IsNullOrEmpty(p.AsString());
            if (p.StorageType == StorageType.ElementId) return p.AsElementId() == ElementId.InvalidElementId;
            return false;
        }

        /// <summary>Id对应的类别，不是类别时为null</summary>
        public static Category GetCategory(this ElementId id, Document doc)
        {
            return Category.GetCategory(doc, id);
        }

        /// <summary>文档中的内置类别</summary>
        public static Category GetCategory(this Document doc, BuiltInCategory categoryId)
        {
            return Category.GetCategory(doc, categoryId);
        }

        /// <summary>类别下为该内置类别的子类别，没有时为null</summary>
        public static Category GetSubCategory(this Category category, BuiltInCategory subCategoryId)
        {
            // Matches by integer Id value among the direct subcategories only.
            return category.SubCategories.Cast<Category>().FirstOrDefault(c => c.Id.IntegerValue == (int)subCategoryId);
        }

        /// <summary>有效类别名：子类别取其父类别的名称</summary>
        public static string GetValidCategoryName(this Category category)
        {
            // Goes up one level only: a subcategory of Doors returns "Doors", and a top-level
            // category returns its own name.
            return (category.Parent ?? category).Name;
        }
    }
}
