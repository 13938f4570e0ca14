using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.UI;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// This Module contains the custom API utilities extensions, you can Right-Click on the 'LZLogLib', 'Find all refenences'.
    /// </summary>
    /// 
    public static class Utility
    {
        #region Revit Common Utilities

        /// <summary> Get element information based on ElementInfo enumeration</summary>
        public static string GetStringInfo(this Element ele, ElementInfo infoEnum)
        {
            // Every branch assumes the parameter, category or symbol it reads exists on the
            // element; none of them checks first.
            switch (infoEnum)
            {
                case ElementInfo.Mark:
                    return ele.get_Parameter(BuiltInParameter.ALL_MODEL_MARK).AsString();

                case ElementInfo.Remark:
                    return ele.get_Parameter(BuiltInParameter.ALL_MODEL_INSTANCE_COMMENTS).AsString();

                case ElementInfo.Discipline: // ouput lz discipline: first view element AND then valid model element
                    if (ele is View) return ele.get_Parameter(BuiltInParameter.VIEW_DISCIPLINE).AsValueString(); // lz discipline
                    else
                    {
                        var paraAssem = ele.get_Parameter(BuiltInParameter.ELEM_CATEGORY_PARAM);
                        // Without a category parameter, this falls back to the id of the
                        // OST_IOSModelGroups subcategory of the element's own category.
                        var typeId = (paraAssem == null) ?
                            ele.Category.GetSubCategory(BuiltInCategory.OST_IOSModelGroups).Id
                            : LZElementIO.ValidCategoryId(paraAssem.AsElementId(), ele.Document);
                        return ele.Document.GetElement(typeId).Name;
                    }

                case ElementInfo.Family: // revit type name
                    var sym = ele as ElementType;
                    // Element types use their own FamilyName. Anything else is cast to
                    // FamilyInstance, so an element that is neither throws NullReferenceException.
                    return (sym != null) ? sym.FamilyName : (ele as FamilyInstance).Symbol.FamilyName;

                case ElementInfo.Subtype: // ouput lz discipline: first view element AND then valid model element
                    if (ele is View)
                    {
                        var pV = ele.get_Parameter(BuiltInParameter.VIEWER_SUBDISCIPLINE);
                        // A view with an empty subdiscipline gives the fixed text "Empty"; the
                        // overload below returns failedStr instead.
                        return (pV.IsNullOrEmpty())
                            ? "Empty"
                            : pV.AsString();
                    }
                    else
                    {
                        var pE = ele.Parameter(ElementIDIO.LZSubtypeSchema);
                        // A non-view element without the subtype parameter gives a fixed
                        // placeholder string rather than null.
                        if (pE.IsNullOrEmpty()) return "(无)";

                        var paraAssem = ele.Parameter(BuiltInParameter.ELEM_CATEGORY_PARAM);
                        var typeId = (paraAssem == null) ?
                            ele.Category.GetSubCategory(BuiltInCategory.OST_IOSModelGroups).Id
                            : LZElementIO.ValidCategoryId(paraAssem.AsElementId(), ele.Document);
                        return ele.Document.GetElement(typeId).Parameter(pE.AsElementId()).AsValueString();
                    }

                case ElementInfo.Category: // revit category name
                    return ele.Category.Name;

                case ElementInfo.CategoryType: // revit output category type according to the design of RevitCommonLib library
                    return ele.CategoryType().GetDescription(); // output view model

                case ElementInfo.Assembly: // assembly name for both view element and valid model element
                // Assembly and any enum value not listed above both read the assembly name.
                default: return ele.get_Parameter(BuiltInParameter.ELEM_ASSEMBLY_NAME).AsString();
            }
        }

        /// <summary> Get element information based on ElementInfo enumeration</summary>
        public static string GetStringInfo(this Element ele, ElementInfo infoEnum, string failedStr)
        {
            // Same as the overload above, except that the Subtype branch returns failedStr when
            // empty. The other branches never use failedStr.
            switch (infoEnum)
            {
                case ElementInfo.Mark:
                    return ele.get_Parameter(BuiltInParameter.ALL_MODEL_MARK).AsString();

                case ElementInfo.Remark:
                    return ele.get_Parameter(BuiltInParameter.ALL_MODEL_INSTANCE_COMMENTS).AsString();

                case ElementInfo.Discipline: // ouput lz discipline: first view element AND then valid model element
                    if (ele is View) return ele.get_Parameter(BuiltInParameter.VIEW_DISCIPLINE).AsValueString(); // lz discipline
                    else
                    {
                        var paraAssem = ele.get_Parameter(BuiltInParameter.ELEM_CATEGORY_PARAM);
                        var typeId = (paraAssem == null) ?
                            ele.Category.GetSubCategory(BuiltInCategory.OST_IOSModelGroups).Id
                            : LZElementIO.ValidCategoryId(paraAssem.AsElementId(), ele.Document);
                        return ele.Document.GetElement(typeId).Name;
                    }

                case ElementInfo.Family: // revit type name
                    var sym = ele as ElementType;
                    return (sym != null) ? sym.FamilyName : (ele as FamilyInstance).Symbol.FamilyName;

                case ElementInfo.Subtype: // ouput lz discipline: first view element AND then valid model element, if failed or empty output failedStr
                    if (ele is View)
                    {
                        var pV = ele.get_Parameter(BuiltInParameter.VIEWER_SUBDISCIPLINE);
                        return (pV.IsNullOrEmpty())
                            ? failedStr
                            : pV.AsString();
                    }
                    else
                    {
                        var pE = ele.Parameter(ElementIDIO.LZSubtypeSchema);
                        if (pE.IsNullOrEmpty()) return failedStr;

                        var paraAssem = ele.Parameter(BuiltInParameter.ELEM_CATEGORY_PARAM);
                        var typeId = (paraAssem == null) ?
                            ele.Category.GetSubCategory(BuiltInCategory.OST_IOSModelGroups).Id
                            : LZElementIO.ValidCategoryId(paraAssem.AsElementId(), ele.Document);
                        return ele.Document.GetElement(typeId).Parameter(pE.AsElementId()).AsValueString();
                    }

                case ElementInfo.Category: // revit category name
                    return ele.Category.Name;

                case ElementInfo.CategoryType: // revit output category type according to the design of RevitCommonLib library
                    return ele.CategoryType().GetDescription(); // output view model

                case ElementInfo.Assembly: // assembly name for both view element and valid model element
                default: return ele.get_Parameter(BuiltInParameter.ELEM_ASSEMBLY_NAME).AsString();
            }
        }

        /// <summary> Get element outline domain </summary>
        public static Outline GetOutline(this Grid grid, Outline outline)
        {
            // A null view gives the model-space bounding box of the grid.
            var gBox = grid.get_BoundingBox(null);
            // The layout follows the XYZ built below: [minX, maxX, minY, maxY, minZ, maxZ].
            var total = outline.MinimumPoint.DistributeTo(outline.MaximumPoint, 3);
            // A bound moves only when the grid edge lies strictly inside the outline, so the
            // outline can shrink but never grow. Example: outline X 0..100 and grid X 20..80 give
            // X 20..80; a grid from -10 to 80 gives X 0..80.
            if (gBox.Min.X > total[0] && gBox.Min.X < total[1]) total[0] = gBox.Min.X;
            if (gBox.Min.Y > total[2] && gBox.Min.Y < total[3]) total[2] = gBox.Min.Y;
            if (gBox.Max.X > total[0] && gBox.Max.X < total[1]) total[1] = gBox.Max.X;
            if (gBox.Max.Y > total[2] && gBox.Max.Y < total[3]) total[3] = gBox.Max.Y;
            // Z is never touched, so the outline keeps its original height.
            return new Outline(new XYZ(total[0], total[2], total[4]), new XYZ(total[1], total[3], total[5]));
        }

        /// <summary> Get the center point under the room's east view </summary>
        public static XYZ GetCenter(this Room room, double refRadian = 0)
        {
            // Calculate center for rectangle hole
            var segs = room.GetBoundarySegments(new SpatialElementBoundaryOptions()).First();
            // Only the first boundary loop is used, and First throws when the room yields none.
            // Start points alone cover every vertex of a closed loop, but arc bulges are ignored.
            var pts = segs.Select(s => s.GetCurve().GetEndPoint(0).GetTransPoint(refRadian));
            // Get all points after rotation with refRadian, calculate the MinX, MinY, MaxX, MaxY
            double MinX, MinY, MaxX, MaxY;
            // The seeds let the first point set all four values. An empty loop leaves them in
            // place, and because MinValue is -MaxValue the centre then comes out at the origin.
            MinX = MinY = double.MaxValue;
            MaxX = MaxY = double.MinValue;
            foreach (var pt in pts)
            {
                if (MinX > pt.X) MinX = pt.X;
                if (MinY > pt.Y) MinY = pt.Y;
                if (MaxX < pt.X) MaxX = pt.X;
                if (MaxY < pt.Y) MaxY = pt.Y;
            }
            // The box is taken in the rotated frame and its centre is rotated back. Example:
            // refRadian 0 and corners (0,0), (4,0), (4,2), (0,2) give (2,1,0). Z is always 0.
            return new XYZ((MinX + MaxX) / 2, (MinY + MaxY) / 2, 0).GetTransPoint(-refRadian);
        }

        private static XYZ GetTransPoint(this XYZ point, double radian)
        {
            // Rotation is about the Z axis through the origin, not about the room, and is
            // counter-clockwise when seen from above.
            var trans = Transform.CreateRotation(XYZ.BasisZ, radian);
            return trans.OfPoint(point);
        }

        /// <summary>
        /// This external command determines the elements currently visible and override the graphics settings.
        /// </summary>
        public static void LightElement(this UIDocument uidoc, Element ele)
        {
            // Orange lines and fill at weight 7, applied to the active view only. Changing
            // overrides modifies the document, so the caller needs an open transaction.
            OverrideGraphicSettings ogs = new OverrideGraphicSettings();
            ogs.SetCutForegroundPatternColor(new Color(255, 117, 0));
            ogs.SetProjectionLineColor(new Color(255, 117, 0));
            ogs.SetSurfaceForegroundPatternColor(new Color(255, 117, 0));
            ogs.SetProjectionLineWeight(7);
            FillPatternElement solidFill = LZElementIO.GetFillPatternElementByName(uidoc.Document, LzSurfacePatternName.Solid);
            // Without a solid fill pattern the colours are still set, but no fill pattern is
            // applied.
            if (null != solidFill)
            {
                ogs.SetCutForegroundPatternId(solidFill.Id);
                ogs.SetSurfaceForegroundPatternId(solidFill.Id);
            }
            // This replaces any earlier override of the element in this view.
            uidoc.ActiveView.SetElementOverrides(ele.Id, ogs);
        }

        /// <summary>
        /// This external command determines the elements currently visible and override the graphics settings.
        /// </summary>
        public static void LightElements(this UIDocument uidoc, params Element[] eles)
        {
            OverrideGraphicSettings ogs = new OverrideGraphicSettings();
            ogs.SetCutForegroundPatternColor(new Color(255, 117, 0));
            ogs.SetProjectionLineColor(new Color(255, 117, 0));
            ogs.SetSurfaceForegroundPatternColor(new Color(255, 117, 0));
            ogs.SetProjectionLineWeight(7);
            FillPatternElement solidFill = LZElementIO.GetFillPatternElementByName(uidoc.Document, LzSurfacePatternName.Solid);
            if (null != solidFill)
            {
                ogs.SetCutForegroundPatternId(solidFill.Id);
                ogs.SetSurfaceForegroundPatternId(solidFill.Id);
            }
            // One settings object is shared by all elements; an empty array changes nothing.
            foreach (var ele in eles)
            {
                uidoc.ActiveView.SetElementOverrides(ele.Id, ogs);
            }
        }

        /// <summary> This external command determines the elements currently visible and override the graphics settings. </summary>
        public static void LightElements(this UIDocument uidoc, params ElementId[] ids)
        {
            OverrideGraphicSettings ogs = new OverrideGraphicSettings();
            ogs.SetCutForegroundPatternColor(new Color(255, 117, 0));
            ogs.SetProjectionLineColor(new Color(255, 117, 0));
            ogs.SetSurfaceForegroundPatternColor(new Color(255, 117, 0));
            ogs.SetProjectionLineWeight(7);
            FillPatternElement solidFill = LZElementIO.GetFillPatternElementByName(uidoc.Document, LzSurfacePatternName.Solid);
            if (null != solidFill)
            {
                ogs.SetCutForegroundPatternId(solidFill.Id);
                ogs.SetSurfaceForegroundPatternId(solidFill.Id);
            }
            foreach (var id in ids)
            {
                uidoc.ActiveView.SetElementOverrides(id, ogs);
            }
        }

        /// <summary>
        /// From extensibility Help Topics.revitapidocs, Filtering for existing elements rather than element types.
        /// http://thebuildingcoder.typepad.com/blog/2012/05/filtered-element-collection-target-elements.html#7
        /// </summary>
        public static HashSet<ElementId> GetDrawableEleIdsOnView1(Document doc, ElementId viewid)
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
            // WherePasses narrows the collector in place, so the returned value need not be kept.
            collector.WherePasses(filter);

            // Only elements visible in the given view and of classes outside exceptType are
            // returned.
            return new HashSet<ElementId>(collector.ToElementIds());
        }

        /// <summary>
        /// From extensibility Help Topics.revitapidocs, Filtering for existing elements rather than element types.
        /// http://thebuildingcoder.typepad.com/blog/2012/05/filtered-element-collection-target-elements.html#7
        /// </summary>
        public static HashSet<ElementId> GetAllDrawableEleIds1(Document doc)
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
            // Same filter as above, but over the whole document, not just one view.
            collector.WherePasses(filter);

            return new HashSet<ElementId>(collector.ToElementIds());
        }

        /// <summary>
        /// Get the drawable element ids on the view, limited to the given element ids.
        /// This method is copied from object: ElementsAnalyser.GetDrawableEleIdsOnView()
        /// </summary>
        public static HashSet<ElementId> GetDrawableEleIdsOnView(Document doc, ElementId viewid, ICollection<ElementId> elementIds = null)
        {
            // Null means no restriction and uses the view-only query. An empty collection is
            // different: it means nothing is wanted.
            if (elementIds == null)
                return ElementsAnalyser.GetDrawableEleIdsOnView(doc, viewid);

            // An empty collection returns an empty set and never reaches the collectors below.
            if (elementIds.Count < 1) return new HashSet<ElementId>();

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
            ElementMulticlassFilter multiFilter = LZElementIO.MultiClassFilterOnExcludeTypes(exceptType, ViewTypeCategories.ModelCategories);

            // fix bug-00007718
            FilteredElementCollector viewelesColl = new FilteredElementCollector(doc, viewid);
            // The result must pass three tests: visible in the view, in elementIds, and drawable
            // document-wide. Intersect also drops duplicate ids.
            return new HashSet<ElementId>(viewelesColl.WherePasses(multiFilter).ToElementIds()  // select only those design element and others
                .Intersect(elementIds).Intersect(GetAllDrawableEleIds1(doc))); // select only those element on current view
        }

        /// <summary>
        /// This method is copied from object: ElementsAnalyser.GetDrawableEleIdsOnView()
        /// </summary>
        public static HashSet<ElementId> GetDrawableEleIdsOnViewOld(Document doc, ElementId viewid, ICollection<ElementId> elementIds = null)
        {
            // With ids given, only those ids are filtered and viewid is not consulted; only the
            // null branch uses the view.
            if (elementIds == null)
                return ElementsAnalyser.GetDrawableEleIdsOnView(doc, viewid);

            // This check must stay before the collector below, because FilteredElementCollector
            // rejects an empty id collection.
            if (elementIds.Count < 1) return new HashSet<ElementId>();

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
            ElementMulticlassFilter multiFilter = LZElementIO.MultiClassFilterOnExcludeTypes(exceptType, ViewTypeCategories.ModelCategories);

            FilteredElementCollector unfilteredColl = new FilteredElementCollector(doc, elementIds);
            return new HashSet<ElementId>(unfilteredColl.WherePasses(multiFilter).ToElementIds());
        }

        /// <summary>
        /// This method is copied from object: ElementsAnalyser.GetDrawableEleIds()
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
            // Internal, undefined and report views are left out, and so are templates.
            var desViewEles = ElementFilterStepBuilder.ByType2(typeof(View)).BySelFilter((e) =>
            {
                var view = e as View;
                return (view.ViewType != ViewType.Internal && view.ViewType != ViewType.Undefined && view.ViewType != ViewType.Report)
                && (view.IsTemplate == false);
            }).Excute(doc);
            List<Element> sortedViewEles = desViewEles.ToElements().ToList();
            // Names compare culture-sensitively, and List.Sort gives equal names no fixed order.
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
            // Categories are de-duplicated by name. The first of each name is kept, in the
            // collector's order, so the result is unsorted.
            return collector.ToElements().Select(ele => { return doc.GetCategory(ele.CategoryType()); })
                .GroupBy(q => q.Name).Select(q => q.FirstOrDefault()).ToList();
        }

        /// <summary>
        /// Just as "ElementCategoryFilter(Category)"
        /// </summary>
        public static List<ElementType> GetFamilySymbols(Document doc, Category category)
        {
            ICollection<ElementId> ids = LZElementIO.GetTypeOnCategory(doc, category); // necessary
            var sorted = ids.Select(id => doc.GetElement(id) as ElementType).ToList();
            // among them, type of "ElementType" seems not a actual family symbol/type selectable from UI, filter it out
            sorted = sorted.WhereNot(s => s is ElementType && !(s is FamilySymbol)).ToList(); // old bug occurs for Duct category 1313 line
            // The sort is by family name only, so types of one family end up in no defined order
            // among themselves.
            sorted.Sort((ft1, ft2) => ft1.FamilyName.CompareTo(ft2.FamilyName));
            return sorted;
        }

        /// <summary>
        /// Just as "ElementCategoryFilter(Category)"
        /// </summary>
        public static List<ElementType> GetFamilySymbols(Document doc, ElementId categoryid)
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
            // Names compare culture-sensitively here.
            mats.Sort((m1, m2) => m1.Name.CompareTo(m2.Name));
            return mats;
        }

        // http://thebuildingcoder.typepad.com/blog/2014/09/planar-faces-points-on-them-and-a-rebar-cover-question.html#10
        // Get a parameter by its built-in parameter definition
        public static Parameter GetParameter(this Element element, Definition difinition)
        {
            // Null input returns null instead of throwing.
            if(null == element || null == difinition)
            {
                return null;
            }

            // Only the first parameter with this definition is returned, or null when none
            // matches.
            return element.Parameters.Cast<Parameter>().FirstOrDefault(p => p.Definition == difinition);
        }

        /// <summary> Filter the Elements by Level Matrix </summary>
        public static List<Element> FilterByLevel(List<Element> eles, List<Level> levels)
        {
            return eles.Where((ele) =>
            {
                var level = ele.GetBaseLevel();
                // An empty levels list therefore keeps only the elements with no resolvable level.
                if (level == null) return true; // for those element that level not found, just treat it as on target levels(e.g. floor, room, etc.)
                return levels.Any(l => l.Id == level.Id);
            }).ToList();
        }

        /// <summary> Get the element's base level,regardless of the "level.IsBuildingStory" </summary> 
        public static Level GetBaseLevel(this Element ele)
        {
            var levelId = ele.LevelId;

            // An element without a level id yields no Level here and falls through to the curve
            // approach.
            Level level = ele.Document.GetElement(levelId) as Level;

            if (level != null) // mostly, such as floor, door, column
            {
                return level;
            }
            // element from MEPModel, such as pipe & Duct, goes the last approach
            var locCurve = ele.Location as LocationCurve;
            // Elements that are not curve-based and have no level id return null.
            if (locCurve == null) return null;
            // The level is taken at the curve's start point only, so a curve spanning levels
            // resolves by its first end.
            return ele.Document.GetElement(locCurve.Curve.GetEndPoint(0).GetBaseLevel()) as Level;
        }

        /// <summary> Compare the level and Negation the differences by boolean, same is false </summary>
        public static bool LowerThan(this Level level1, Level level2)
        {
            // Both levels are required. At equal elevations LowerThan and HeighterThan both return
            // false.
            if (level1 == null)
                throw new ArgumentNullException("level1", "Level1 cannot be null.");
            if (level2 == null)
                throw new ArgumentNullException("level2", "Level2 cannot be null.");

            return (level1.Elevation < level2.Elevation) ? true : false;
        }

        /// <summary> Compare the level and Negation the differences by boolean, same is false </summary>
        public static bool HeighterThan(this Level level1, Level level2)
        {
            if (level1 == null)
                throw new ArgumentNullException("level1","Level1 cannot be null.");
            if (level2 == null)
                throw new ArgumentNullException("level2", "Level2 cannot be null.");

            return (level1.Elevation > level2.Elevation) ? true : false;
        }

        #endregion

        #region Tests and Comparison

        private static bool vedCat(Element v)
        {
            if (LZElementIO.ValidCatId(v))
                return true;
            else
                return false;
        }

        private static ElementId getCat(Element ele)
        {
            Parameter p = ele.Parameter(BuiltInParameter.ELEM_CATEGORY_PARAM);
            ElementId typeId = ele.Category.GetSubCategory(BuiltInCategory.OST_IOSModelGroups).Id;
            // Only positive ids are used. Built-in category ids are negative, and an invalid id is
            // -1, so both keep the subcategory fallback.
            if (p != null && p.AsElementId().IntegerValue > 0)
            {
                typeId = LZElementIO.ValidCategoryId(p.AsElementId(), ele.Document);
            }
            return typeId;
        }

        private static ElementId getParty(Element ele)
        {
            Parameter p = ele.Parameter(ElementIDIO.LZPartySchema);
            // Category.Parent is null for a top-level category, so this fallback needs a
            // subcategory.
            ElementId typeId = ele.Category.Parent.Id;
            if (p != null)
            {
                typeId = p.AsElementId();
            }
            return typeId;
        }

        private static bool venCat(Element v)
        {
            Parameter p = v.Parameter(ElementIDIO.LZPartySchema);
            // True when the parameter is absent or holds an id that LZElementIO.ValidElementId
            // accepts.
            if (p == null || LZElementIO.ValidElementId(p.AsElementId(),v.Document))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        private static int SortByName(View v1, View v2) { return v1.Name.CompareTo(v2.Name); }

        private static int SortByName(Category fs1, Category fs2) { return fs1.Name.CompareTo(fs2.Name); }

        private static int SortByName(ElementType ft1, ElementType ft2) { return ft1.FamilyName.CompareTo(ft2.FamilyName); }

        private static int SortByName(Material m1, Material m2) { return m1.Name.CompareTo(m2.Name); }

        /// <summary>
        /// Levels sort by elevation, not by name.
        /// </summary>
        private static int SortByName(Level lv1, Level lv2) { return lv1.Elevation.CompareTo(lv2.Elevation); }

        private static ElementId divCategory(Element ele)
        {
            Parameter p = ele.Parameter(BuiltInParameter.ELEM_CATEGORY_PARAM);
            ElementId typeId = ele.Category.GetSubCategory(BuiltInCategory.OST_IOSModelGroups).Id;
            if (p != null && p.AsElementId().IntegerValue > 0)
            {
                // The conduit default type id is returned unchanged before ValidCategoryId can map
                // it.
                if (p.AsElementId() == ele.Document.GetDefaultElementTypeId(ElementTypeGroup.ConduitType))
                    return p.AsElementId(); //fix special type for conduit

                typeId = LZElementIO.ValidCategoryId(p.AsElementId(), ele.Document);
            }
            return typeId;
        }
        #endregion
    }
    
}
