/*
 * Places independent tags on elements, using for each one the plan view of the nearest level at or
 * below its location point. The document is held from construction, and each AddTag call creates
 * elements, so it must run inside a transaction.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace JALNENIA.BIM.Revit.Operations
{
    /// <summary>
    /// 给构件加标记。
    /// </summary>
    public class RevitBimTag
    {
        private readonly Document _doc;

        public RevitBimTag(Document doc)
        {
            _doc = doc;
        }

        /// <summary>
        /// 在构件所在楼层（其位置以下最近的标高）的平面视图中标记每个构件，没有该平面时在当前视图中；
        /// isTree 为带引线，tagHeadType 为标记类型，null 时按类别标记。需在事务中调用，返回标记的 Id。
        /// </summary>
        public List<ElementId> AddTag(ICollection<ElementId> ids, bool isTree, FamilySymbol tagHeadType)
        {
            List<ElementId> tags = new List<ElementId>();
            // Levels are sorted by rising elevation once per call, so the last level at or below a
            // point is the closest one beneath it.
            List<Level> levels = new FilteredElementCollector(_doc).OfClass(typeof(Level)).Cast<Level>().OrderBy(l => l.Elevation).ToList();
            foreach (ElementId id in ids)
            {
                Element element = _doc.GetElement(id);
                // Point-based elements use their point and curve-based ones the curve midpoint
                // (normalized parameter 0.5); elements with neither are skipped and get no tag.
                XYZ point = (element.Location as LocationPoint)?.Point ?? (element.Location as LocationCurve)?.Curve.Evaluate(0.5, true);
                if (point == null)
                    continue;
                // The 1e-6 tolerance keeps an element lying on a level on that level; e.g. with
                // levels at 0 and 12 and a point at Z = 12, the level at 12 is chosen. A point
                // below every level gives null.
                Level level = levels.LastOrDefault(l => l.Elevation <= point.Z + 1e-6);
                // The first non-template plan of that level is used; when there is no level or no
                // such plan, the active view is used instead.
                View view = new FilteredElementCollector(_doc).OfClass(typeof(ViewPlan)).Cast<ViewPlan>()
                    .FirstOrDefault(v => !v.IsTemplate && level != null && v.LevelId == level.Id) ?? _doc.ActiveView;
                IndependentTag tag = tagHeadType != null
                    ? IndependentTag.Create(_doc, tagHeadType.Id, view.Id, new Reference(element), isTree, TagOrientation.Horizontal, point)
                    : IndependentTag.Create(_doc, view.Id, new Reference(element), isTree, TagMode.TM_ADDBY_CATEGORY, TagOrientation.Horizontal, point);
                tags.Add(tag.Id);
            }
            return tags;
        }
    }
}
