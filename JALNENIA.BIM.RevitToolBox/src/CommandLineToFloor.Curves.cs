using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using JALNENIA.BIM.RevitCommonLib;
using JALNENIA.BIMPLAT.GeometryMath2D;

namespace JALNENIA.BIM.RevitToolBox
{
    public partial class CommandLineToFloor
    {
        /// <summary>
        /// 选中的详图线（未选中时由用户拾取）中的直线和圆弧，重合的只留一条
        /// </summary>
        /// <param name="doc"></param>
        /// <returns></returns>
        private List<Curve> CreateNewCurves(Document doc)
        {
            UIDocument uiDoc = IxreZoApp.UIDoc;
            List<Element> picked;
            ICollection<ElementId> ids = uiDoc.Selection.GetElementIds();
            try
            {
                // Uses the current selection when there is one; otherwise the user picks. Esc
                // gives an empty list and so no curves.
                picked = ids.Count > 0 ? ids.Select(doc.GetElement).ToList()
                    : uiDoc.Selection.PickObjects(ObjectType.Element, "选择详图线").Select(doc.GetElement).ToList();
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
                picked = new List<Element>();
            }
            // Only detail curves that are lines or arcs are kept. This list keeps every such
            // element, including overlapping ones.
            m_curveEleList = picked.OfType<DetailCurve>().Where(c => c.GeometryCurve is Line || c.GeometryCurve is Arc).Cast<Element>().ToList();
            List<Curve> curves = new List<Curve>();
            foreach (DetailCurve element in m_curveEleList)
            {
                Curve curve = element.GeometryCurve;
                // Each curve is compared with those already kept, so the first of several
                // overlapping curves wins.
                if (!curves.Any(c => IsSame(c, curve)))
                {
                    curves.Add(curve);
                }
            }
            return curves;
        }

        /// <summary>
        /// 两条曲线端点（不论方向）和中点都重合
        /// </summary>
        private static bool IsSame(Curve a, Curve b)
        {
            // The midpoint test separates arcs that share both end points but bulge differently.
            return a.Evaluate(0.5, true).IsAlmostEqualTo(b.Evaluate(0.5, true))
                && (a.GetEndPoint(0).IsAlmostEqualTo(b.GetEndPoint(0)) && a.GetEndPoint(1).IsAlmostEqualTo(b.GetEndPoint(1))
                    || a.GetEndPoint(0).IsAlmostEqualTo(b.GetEndPoint(1)) && a.GetEndPoint(1).IsAlmostEqualTo(b.GetEndPoint(0)));
        }

        /// <summary>
        /// 曲线的平面段：直线为线段，圆弧为自起点逆时针转到终点的弧段（顺时针的弧两端对调）
        /// </summary>
        private static CSegment2D GetSegment(Curve curve)
        {
            XYZ start = curve.GetEndPoint(0), end = curve.GetEndPoint(1);
            Arc arc = curve as Arc;
            if (arc == null)
            {
                return new CSegment2D(new CPoint2D(start.X, start.Y), new CPoint2D(end.X, end.Y));
            }
            // For an arc the parameters are angles, so this is the sweep in radians.
            double angle = arc.GetEndParameter(1) - arc.GetEndParameter(0);
            // A downward normal means the arc runs clockwise seen from above. Swapping its ends
            // keeps CArc2D counterclockwise with the same sweep. Z is dropped.
            return arc.Normal.Z >= 0
                ? new CArc2D(new CPoint2D(start.X, start.Y), new CPoint2D(end.X, end.Y), angle)
                : new CArc2D(new CPoint2D(end.X, end.Y), new CPoint2D(start.X, start.Y), angle);
        }
    }
}
