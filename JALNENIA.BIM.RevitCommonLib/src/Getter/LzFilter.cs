using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Autodesk.Revit.DB;

namespace JALNENIA.BIM.RevitCommonLib.Getter
{
    public static class LzFilter
    {
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static IEnumerable<ViewPlan> FilterViewPlan(Document doc)
        {
            // Deferred query: the class filter runs in Revit, and the name, type and template
            // tests run in memory on each enumeration.
            return new FilteredElementCollector(doc).OfClass(typeof(ViewPlan)).Cast<ViewPlan>().Where(IsNamedSplitFramePlan).Where(IsFloorPlan).Where(IsNotTemplatePlan);
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static IEnumerable<ViewSection> FilterViewElevation(Document doc)
        {
            return new FilteredElementCollector(doc).OfClass(typeof(ViewSection)).Cast<ViewSection>().Where(IsNamedSplitFrameSection).Where(IsElevation).Where(IsNotTemplateSection);
        }

        /// <summary>
        /// 过滤剖视图
        /// </summary>
        /// <returns></returns>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static IEnumerable<ViewSection> FilterViewSection(Document doc)
        {
            // Non-template section views, with no name rule.
            return new FilteredElementCollector(doc).OfClass(typeof(ViewSection)).Cast<ViewSection>().Where(IsSectionView);
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static IEnumerable<Grid> FilterGridExceptInMultiSegmentGrid(Document doc)
        {
            // Ids are gathered when the method is called, while the grid query itself stays
            // deferred.
            var idsInMSG = new List<ElementId>();
            foreach (MultiSegmentGrid msg in new FilteredElementCollector(doc).OfClass(typeof(MultiSegmentGrid)))
            {
                idsInMSG.AddRange(msg.GetGridIds());//除去多段轴网中的轴线id
            }

            // Grids that belong to any multi-segment grid, and curved grids, are left out.
            return new FilteredElementCollector(doc).OfClass(typeof(Grid)).Cast<Grid>()
                .Where(g => !idsInMSG.Contains(g.Id) && !g.IsCurved);
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private static bool IsNamedSplitFramePlan(ViewPlan vp)
        {
            // Names must contain the ResourcesUtil.Language.切分线图框 text and must not contain "tem"
            // in any case; a name with "System" or "Item" is dropped too.
            return !vp.ViewName.ToLower().Contains("tem")
                && vp.ViewName.Contains(ResourcesUtil.Language.切分线图框);
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private static bool IsFloorPlan(ViewPlan vp)
        {
            return vp.ViewType == Autodesk.Revit.DB.ViewType.FloorPlan;
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private static bool IsNotTemplatePlan(ViewPlan vp)
        {
            return !vp.IsTemplate;
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private static bool IsNamedSplitFrameSection(ViewSection vs)
        {
            return !vs.ViewName.ToLower().Contains("tem")
                && vs.ViewName.Contains(ResourcesUtil.Language.切分线图框);
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private static bool IsElevation(ViewSection vs)
        {
            return vs.ViewType == Autodesk.Revit.DB.ViewType.Elevation;
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private static bool IsNotTemplateSection(ViewSection vs)
        {
            return !vs.IsTemplate;
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private static bool IsSectionView(ViewSection vs)
        {
            return vs.ViewType==Autodesk.Revit.DB.ViewType.Section && !vs.IsTemplate;
        }
    }
}
