/*
 * Cuts square openings in floors where vertical MEP curves pass through, and lists category names
 * for display. CreateElementCollection calls NewOpening, so it must run inside an open
 * transaction. UpdateOpenings then regenerates the document and checks that every returned opening
 * still exists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace JALNENIA.BIM.Revit.Operations
{
    /// <summary>
    /// 楼板预留洞：在竖直风管、管道穿过的楼板上开洞。
    /// </summary>
    public static class FloorOpeningManager
    {
        /// <summary>
        /// 各类别的名称。
        /// </summary>
        public static KeywordCollection GetElementAvaKeywords(List<BuiltInCategory> categories)
        {
            KeywordCollection keywords = new KeywordCollection();
            // When no category is found, the enum name such as OST_Floors is used, so the result
            // keeps one entry per input category, in input order.
            keywords.AddRange(categories.Select(c => Category.GetCategory(null, c)?.Name ?? c.ToString()));
            return keywords;
        }

        /// <summary>
        /// 为每根竖直的风管、管道，在其标高范围内的每块楼板上开一个方洞（边长取管的宽、高、直径中最大者），需在事务中调用。
        /// 只处理楼板洞类别（OST_FloorOpening）。
        /// </summary>
        public static OpeningCollection CreateElementCollection(BuiltInCategory category, IEnumerable<MEPCurve> curves)
        {
            OpeningCollection openings = new OpeningCollection();
            // Any category other than floor openings gives an empty collection and no openings are
            // made.
            if (category != BuiltInCategory.OST_FloorOpening)
                return openings;
            foreach (MEPCurve curve in curves)
            {
                Line line = (curve.Location as LocationCurve)?.Curve as Line;
                // Skips curves with no straight location line, and lines that are not vertical:
                // the cross product with Z has a length equal to the sine of the angle to Z, so
                // any tilt above about 1e-6 rad is dropped.
                if (line == null || line.Direction.CrossProduct(XYZ.BasisZ).GetLength() > 1e-6)
                    continue;
                Document doc = curve.Document;
                // bottom and top span the curve's elevation range whichever end the line starts
                // from.
                double bottom = Math.Min(line.GetEndPoint(0).Z, line.GetEndPoint(1).Z), top = Math.Max(line.GetEndPoint(0).Z, line.GetEndPoint(1).Z);
                // Half of the largest of width, height and diameter; e.g. a 2 by 1 ft duct gives
                // half = 1 and a 2 ft square hole, in Revit's internal feet.
                double half = Math.Max(Math.Max(curve.Width, curve.Height), curve.Diameter) / 2;
                foreach (Element floor in new FilteredElementCollector(doc).OfCategory(BuiltInCategory.OST_Floors).WhereElementIsNotElementType())
                {
                    Level level = doc.GetElement(floor.LevelId) as Level;
                    // Only floors whose level elevation lies inside [bottom, top], ends included,
                    // get a hole; the test uses the level elevation, not the floor's geometry.
                    if (level == null || level.Elevation < bottom || level.Elevation > top)
                        continue;
                    XYZ c = new XYZ(line.Origin.X, line.Origin.Y, level.Elevation);
                    // The corners go around the curve axis at the level elevation; the (i + 1) % 4
                    // index joins the last corner back to the first, so the profile is a closed
                    // loop.
                    XYZ[] corners = { c + new XYZ(-half, -half, 0), c + new XYZ(half, -half, 0), c + new XYZ(half, half, 0), c + new XYZ(-half, half, 0) };
                    CurveArray profile = new CurveArray();
                    for (int i = 0; i < 4; i++)
                        profile.Append(Line.CreateBound(corners[i], corners[(i + 1) % 4]));
                    openings.Add(doc.Create.NewOpening(floor, profile, true));
                }
            }
            return openings;
        }

        /// <summary>
        /// 重新生成文档，返回所有洞是否仍然有效。
        /// </summary>
        public static bool UpdateOpenings(Document doc, OpeningCollection openings)
        {
            // Regeneration comes first so that openings removed by it report IsValidObject as
            // false; an empty collection returns true.
            doc.Regenerate();
            return openings.All(o => o.IsValidObject);
        }
    }
}
