/*
 * Builds Revit element filters from fixed class lists. It also finds type Ids by category, checks
 * Ids against a document, and fetches the solid fill pattern. The filters are
 * ElementMulticlassFilter instances created with inverted set to true, so the listed classes are
 * excluded rather than kept. ValidElementId is the base test: ValidCategoryId builds on it,
 * ValidCatId(Element) builds on ValidCategoryId, and the other ValidCatId overload passes straight
 * through to it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 图元筛选器、类型查找与Id校验。
    /// </summary>
    public static class LZElementIO
    {
        /// <summary>各类别种类之外的图元类（视图、类型、族、材质、填充图案、工作平面和注释图元）</summary>
        private static readonly Dictionary<ViewTypeCategories, Type[]> outsideTypes = new Dictionary<ViewTypeCategories, Type[]>
        {
            {
                ViewTypeCategories.ModelCategories, new[]
                {
                    typeof(View), typeof(ElementType), typeof(Family), typeof(Material), typeof(FillPatternElement), typeof(SketchPlane),
                    typeof(TextNote), typeof(DetailCurve), typeof(FilledRegion), typeof(RoomTag)
                }
            }
        };

        /// <summary>界面中不显示的图元类（工作平面、打印视图集）</summary>
        private static readonly Type[] hideInUiTypes = { typeof(SketchPlane), typeof(ViewSheetSet) };

        /// <summary>排除给定类及该类别种类之外的类的多类筛选器</summary>
        public static ElementMulticlassFilter MultiClassFilterOnExcludeTypes(IList<Type> exceptTypes, ViewTypeCategories categories)
        {
            // The caller's classes are added to the category's outside classes. Any element whose
            // class is in the combined list is rejected.
            return new ElementMulticlassFilter(exceptTypes.Concat(outsideTypes[categories]).ToList(), true);
        }

        /// <summary>只留该类别种类图元的多类筛选器（排除其外的类）</summary>
        public static ElementMulticlassFilter MultiClassFilterOnOutgateTypes(ViewTypeCategories categories)
        {
            // Rejects the outside classes only, so just the elements of that category kind remain.
            return new ElementMulticlassFilter(outsideTypes[categories].ToList(), true);
        }

        /// <summary>排除界面中不显示的图元类的筛选器</summary>
        public static ElementFilter ClassFilterOutHideInUi()
        {
            // Rejects SketchPlane and ViewSheetSet elements.
            return new ElementMulticlassFilter(hideInUiTypes.ToList(), true);
        }

        /// <summary>该类别的全部图元类型的Id</summary>
        public static ICollection<ElementId> GetTypeOnCategory(Document doc, Category category)
        {
            return GetTypeOnCategoryId(doc, category.Id);
        }

        /// <summary>该类别Id的全部图元类型的Id</summary>
        public static ICollection<ElementId> GetTypeOnCategoryId(Document doc, ElementId categoryId)
        {
            // Returns only element types, not instances. The result is empty when the category has
            // no types.
            return new FilteredElementCollector(doc).WhereElementIsElementType().OfCategoryId(categoryId).ToElementIds();
        }

        /// <summary>Id指向文档中的图元时为真</summary>
        public static bool ValidElementId(ElementId id, Document doc)
        {
            // Null and the invalid Id are rejected before the document lookup.
            return id != null && id != ElementId.InvalidElementId && doc.GetElement(id) != null;
        }

        /// <summary>Id指向文档中的图元或类别时返回该Id，否则返回InvalidElementId</summary>
        public static ElementId ValidCategoryId(ElementId id, Document doc)
        {
            // An Id that is not an element but names a category, such as a built-in category,
            // still passes through the Category.GetCategory test.
            return ValidElementId(id, doc) || (id != null && Category.GetCategory(doc, id) != null) ? id : ElementId.InvalidElementId;
        }

        /// <summary>同 ValidCategoryId</summary>
        public static ElementId ValidCatId(ElementId id, Document doc)
        {
            // Alias of ValidCategoryId with the same result.
            return ValidCategoryId(id, doc);
        }

        /// <summary>图元的类别参数指向有效的图元或类别时为真</summary>
        public static bool ValidCatId(Element ele)
        {
            // Elements without a category parameter yield null here, which makes the result false.
            var p = ele.get_Parameter(BuiltInParameter.ELEM_CATEGORY_PARAM);
            return p != null && ValidCategoryId(p.AsElementId(), ele.Document) != ElementId.InvalidElementId;
        }

        /// <summary>按名称取填充图案（目前只有实体填充，中英文版名称都找），文档中没有时为null</summary>
        public static FillPatternElement GetFillPatternElementByName(Document doc, LzSurfacePatternName name)
        {
            // Looks up the drafting solid fill by its Chinese name first, then by its English
            // name, so either language edition works. The result is null if neither exists.
            return FillPatternElement.GetFillPatternElementByName(doc, FillPatternTarget.Drafting, "<实体填充>")
                   ?? FillPatternElement.GetFillPatternElementByName(doc, FillPatternTarget.Drafting, "<Solid fill>");
        }
    }
}
