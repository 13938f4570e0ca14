using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Mechanical;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// Easy filtering and fetching the element, element's type(e.g. categories, materials etc).
    /// </summary>
    public class ElementsAnalyser
    {
        private readonly ICollection<Element> elements;

        public int SelectedTotal { get { return this.elements.Count; } }
        /// <summary>
        /// Constructor of Elements: Analyser
        /// </summary>
        public ElementsAnalyser(ICollection<Element> elements)
        {
            this.elements = elements;
        }

        public ElementsAnalyser(ElementSet elementSet)
        { this.elements = elementSet.Cast<Element>().ToList(); }

        #region Analyzing

        
        /// <summary>
        /// Search the Element Categories by exist elements about the key which all ele have.
        /// </summary>
        /// <returns>e.g. "Wall", "Beam"</returns>
        public ILookup<string, Element> GetCategoryLookup()
        {
            return elements.ToLookup(ele => ele.Category != null ? ele.Category.Name : string.Empty);
        }
        #endregion
        #region Element filter extension methods
        /// <summary>
        /// From extensibility Help Topics.revitapidocs, Filtering for existing elements rather than element types.
        /// http://thebuildingcoder.typepad.com/blog/2012/05/filtered-element-collection-target-elements.html#7
        /// </summary>
        public static HashSet<ElementId> GetDrawableEleIdsOnView(Document doc, ElementId viewid)
        {
            // From filter class list: select drawable element only
            IList<Type> exceptType = new List<Type>()
            {
                typeof(ViewFamilyType)
                ,typeof(ViewSheet), typeof(Viewport), typeof(ScheduleSheetInstance), typeof(DrawingSheetView)
                ,typeof(View), typeof(ViewSheetSet), typeof(TableView), typeof(ImageView)
                ,typeof(ElementType), typeof(Family), typeof(FamilySymbol)
                ,typeof(Level), typeof(Grid)
                ,typeof(SpatialElement), typeof(Space), typeof(Zone)
                ,typeof(TopographySurface), typeof(ToposolidType)
                // fix bug-00007864, 2016-09-02，删除不能选择的类型
                ,typeof(MEPSystemType)
            };
            //build the filter
            ElementMulticlassFilter filter = LZElementIO.MultiClassFilterOnExcludeTypes(exceptType, ViewTypeCategories.ModelCategories);

            //apply the type to the element collector
            FilteredElementCollector collector = new FilteredElementCollector(doc, viewid);
            collector.WherePasses(filter);

            return new HashSet<ElementId>(collector.ToElementIds());
        }

        /// <summary>
        /// From extensibility Help Topics.revitapidocs, Filtering for existing elements rather than element types.
        /// http://thebuildingcoder.typepad.com/blog/2012/05/filtered-element-collection-target-elements.html#7
        /// </summary>
        public static HashSet<ElementId> GetAllDrawableEleIds(Document doc)
        {
            // From filter class list: select drawable element only
            IList<Type> exceptType = new List<Type>()
            {
                typeof(ViewFamilyType)
                ,typeof(ViewSheet), typeof(Viewport), typeof(ScheduleSheetInstance), typeof(DrawingSheetView)
                ,typeof(View), typeof(ViewSheetSet), typeof(TableView), typeof(ImageView)
                ,typeof(ElementType), typeof(Family), typeof(FamilySymbol)
                ,typeof(Level), typeof(Grid)
                ,typeof(SpatialElement), typeof(Space), typeof(Zone)
                ,typeof(TopographySurface), typeof(ToposolidType)
                // fix bug-00007864, 2016-09-02，删除不能选择的类型
                ,typeof(MEPSystemType)
            };
            //build the filter
            ElementMulticlassFilter filter = LZElementIO.MultiClassFilterOnExcludeTypes(exceptType, ViewTypeCategories.ModelCategories);

            //apply the type to the element collector
            FilteredElementCollector collector = new FilteredElementCollector(doc);
            collector.WherePasses(filter);

            return new HashSet<ElementId>(collector.ToElementIds());
        }

        /// <summary>
        /// Get the Printable Views at the Specific Document
        /// </summary>
        public static List<View> GetPrintableViews(Document doc)
        {
            var desViewEles = ElementFilterStepBuilder.ByType2(typeof(View)).BySelFilter((e) =>
            {
                var view = e as View;
                return (view.ViewType != ViewType.Internal && view.ViewType != ViewType.Undefined && view.ViewType != ViewType.Report)
                && (view.IsTemplate == false);
            }).Excute(doc);
            List<Element> sortedViewEles = desViewEles.ToElements().ToList();
            sortedViewEles.Sort((v1, v2) => ((View)v1).Name.CompareTo(((View)v2).Name));
            var views = sortedViewEles.ConvertAll<View>(v => (View)v);
            return views;
        }

        /// <summary>
        /// Get the Catergories that can be drawed at the Specific Document
        /// </summary>
        public static List<Category> GetCategories(Document doc)
        {
            ElementMulticlassFilter modelFilter = LZElementIO.MultiClassFilterOnOutgateTypes(
                ViewTypeCategories.ModelCategories); // get all model category elements only
            ElementFilter typeFilter = LZElementIO.ClassFilterOutHideInUi();
            FilteredElementCollector collector = new FilteredElementCollector(doc);
            collector.WherePasses(modelFilter).WherePasses(typeFilter);
            return collector.ToElements().Select(ele => { return doc.GetCategory(ele.CategoryType()); })
                .GroupBy(q => q.Name).Select(q => q.FirstOrDefault()).ToList();
        }

        /// <summary>
        /// Just as "ElementCategoryFilter(Category)"
        /// </summary>
        public static List<ElementType> GetFamilySymbols(Document doc, Category category)
        {
            ICollection<ElementId> ids = LZElementIO.GetTypeOnCategory(doc,category); // necessary
            var sorted = ids.Select(id => doc.GetElement(id) as ElementType).ToList();
            // among them, type of "ElementType" seems not a actual family symbol/type selectable from UI, filter it out
            sorted = sorted.WhereNot(s => s is ElementType && !(s is FamilySymbol)).ToList(); // old bug occurs for Duct category 1313 line
            sorted.Sort((ft1, ft2) => ft1.FamilyName.CompareTo(ft2.FamilyName));
            return sorted;
        }

        /// <summary>
        /// Just as "ElementCategoryFilter(Category)"
        /// </summary>
        public static List<ElementType> GetFamilySymbols(Document doc,ElementId categoryid)
        {
            ICollection<ElementId> ids = LZElementIO.GetTypeOnCategoryId(doc, categoryid); // necessary
            var sorted = ids.Select(id => doc.GetElement(id) as ElementType).ToList();
            // among them, type of "ElementType" seems not a actual family symbol/type selectable from UI, filter it out
            sorted = sorted.WhereNot(s => s is ElementType && !(s is FamilySymbol)).ToList(); // old bug occurs for Duct category 1313 line
            sorted.Sort((ft1, ft2) => ft1.FamilyName.CompareTo(ft2.FamilyName));
            return sorted;
        }

        /// <summary>
        /// Get the Materials at the Specific Document
        /// </summary>
        public static List<Material> GetMaterials(Document doc)
        {
            FilteredElementCollector filter = new FilteredElementCollector(doc);
            var mats = filter.OfClass(typeof(Material)).ToElements().Select(e => e as Material).ToList();
            mats.Sort((m1, m2) => m1.Name.CompareTo(m2.Name));
            return mats;
        }

        /// <summary> Filter the Elements by Level Matrix </summary>
        public static List<Element> FilterByLevel(List<Element> eles, List<Level> levels)
        {
            return eles.Where((ele) =>
            {
                var level = ele.GetBaseLevel();
                if (level == null) return true; // for those element that level not found, just treat it as on target levels(e.g. floor, room, etc.)
                return levels.Any(l => l.Id == level.Id);
            }).ToList();
        }
        #endregion
        #region Tests and Comparison
        private static string vedCategory(Element ele)
        {
            Parameter p = ele.Parameter(BuiltInParameter.ELEM_CATEGORY_PARAM);
            ElementId typeId = ele.Category.GetSubCategory(BuiltInCategory.OST_IOSModelGroups).Id;
            if (p != null && p.AsElementId().IntegerValue > 0)
            {
                typeId = LZElementIO.ValidCatId(p.AsElementId(), ele.Document);
            }
            return typeId.GetCategory(ele.Document).GetValidCategoryName();
        }

        private static Element vedType(Element ele)
        {
            Parameter p = ele.Parameter(BuiltInParameter.ELEM_CATEGORY_PARAM);
            ElementId typeId = ele.Category.GetSubCategory(BuiltInCategory.OST_IOSModelGroups).Id;
            if (p != null && p.AsElementId().IntegerValue > 0)
            {
                typeId = LZElementIO.ValidCatId(p.AsElementId(), ele.Document);
            }
            return ele.Document.GetElement(typeId);
        }

        private static bool vedCat(Element v)
        {
            Parameter p = v.Parameter(BuiltInParameter.ELEM_CATEGORY_PARAM);
#if (revit2014||revit2015||revit2016)
            if (p == null || LZElementIO.ValidElementId(p.AsElementId(),v.Document) || LZElementIO.ValidCatId(v))
#else // 2017-
            if (p == null || LZElementIO.ValidCatId(v))
#endif
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        #endregion

        #region Sorting the ID/Elements

        private static int SortByName(View v1, View v2) { return v1.Name.CompareTo(v2.Name); }

        private static int SortByName(Category fs1, Category fs2) { return fs1.Name.CompareTo(fs2.Name); }

        private static int SortByName(ElementType ft1, ElementType ft2) { return ft1.FamilyName.CompareTo(ft2.FamilyName); }

        private static int SortByName(Material m1, Material m2) { return m1.Name.CompareTo(m2.Name); }

        private static int SortByName(Level lv1, Level lv2) { return lv1.Elevation.CompareTo(lv2.Elevation); }

        private static ElementId divCategory(Element ele)
        {
            Parameter p = ele.Parameter(BuiltInParameter.ELEM_CATEGORY_PARAM);
            ElementId typeId = ele.Category.GetSubCategory(BuiltInCategory.OST_IOSModelGroups).Id;
            if (p != null && p.AsElementId().IntegerValue > 0)
            {
                if (p.AsElementId() == ele.Document.GetDefaultElementTypeId(ElementTypeGroup.ConduitType))
                    return p.AsElementId(); //fix special type for conduit
                    
                typeId = LZElementIO.ValidCatId(p.AsElementId(), ele.Document);
            }
            return typeId;
        }

        #endregion
    }
}
