/*
 * Gathers ramp helpers: offsetting a curve into flat side lines at a height, testing whether two
 * curves cross in plan, measuring slope between points, storing a text value on an element in
 * extensible storage, and drawing a line as a model line on a view's sketch plane. The plan test
 * and the slope drop Z through Flat.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 坡道用到的曲线、点和构件扩展方法
    /// </summary>
    public static class RampExtension
    {
        /// <summary>
        /// 曲线左右两侧（左宽、右宽）平移到标高 height 的两条边线
        /// </summary>
        public static IEnumerable<Line> GetLeftRightLine(this Curve curve, double leftWidth, double rightWidth, double height)
        {
            // The left width is passed negated and the right width as given to
            // GeometryHelper.GetCurveWithWidth; results are yielded lazily, left first, then
            // right.
            foreach (Curve side in new[] { GeometryHelper.GetCurveWithWidth(curve, -leftWidth), GeometryHelper.GetCurveWithWidth(curve, rightWidth) })
            {
                XYZ a = side.GetEndPoint(0), b = side.GetEndPoint(1);
                // Each side becomes a straight line between its end points with both Z values
                // replaced by height, so arcs come out as chords.
                yield return Line.CreateBound(new XYZ(a.X, a.Y, height), new XYZ(b.X, b.Y, height));
            }
        }

        /// <summary>
        /// 两条曲线在水平面内的投影是否相交
        /// </summary>
        public static bool DoInthorizon(this Curve curve, Curve other)
        {
            // Only end points are used, so both curves are treated as straight segments in plan.
            XYZ p = Flat(curve.GetEndPoint(0)), r = Flat(curve.GetEndPoint(1)) - p;
            XYZ q = Flat(other.GetEndPoint(0)), s = Flat(other.GetEndPoint(1)) - q;
            double denominator = r.X * s.Y - r.Y * s.X;
            // Parallel or collinear segments give a near-zero cross product and count as not
            // crossing, even when they overlap.
            if (Math.Abs(denominator) < 1e-9)
            {
                return false;
            }
            // t and u locate the crossing along each segment: for (0,0)-(2,0) against
            // (1,-1)-(1,1), r=(2,0), s=(0,2), the denominator is 4 and t=u=0.5, so they cross;
            // touching end points (0 or 1) also count.
            double t = ((q.X - p.X) * s.Y - (q.Y - p.Y) * s.X) / denominator;
            double u = ((q.X - p.X) * r.Y - (q.Y - p.Y) * r.X) / denominator;
            return t >= 0 && t <= 1 && u >= 0 && u <= 1;
        }

        private static XYZ Flat(XYZ point)
        {
            return new XYZ(point.X, point.Y, 0);
        }

        /// <summary>
        /// 两点之间的坡度（高差与水平距离之比）；水平距离为零时为 0
        /// </summary>
        public static double GetNewSlope0(this XYZ point, XYZ other)
        {
            double run = Flat(point).DistanceTo(Flat(other));
            // Example: from (0,0,0) to (3,4,1) the run is 5 and the slope 0.2; the slope is
            // negative when other is lower.
            return run == 0 ? 0 : (other.Z - point.Z) / run;
        }

        /// <summary>
        /// 把坡道标识文字存入构件的扩展存储（字段 guid 为架构标识）
        /// </summary>
        public static void GetID(this Element element, Guid guid, string value, int index)
        {
            // The schema is built on first use of a guid and reused after that; its single string
            // field Data holds value.
            Schema schema = Schema.Lookup(guid);
            if (schema == null)
            {
                SchemaBuilder builder = new SchemaBuilder(guid);
                builder.SetSchemaName("LzRamp" + guid.ToString("N"));
                builder.AddSimpleField("Data", typeof(string));
                schema = builder.Finish();
            }
            Entity entity = new Entity(schema);
            entity.Set(schema.GetField("Data"), value);
            // SetEntity overwrites any entity of this schema already stored on the element.
            element.SetEntity(entity);
        }

        /// <summary>
        /// 在视图的工作平面上创建模型线；视图没有工作平面时为 null
        /// </summary>
        public static ModelLine SetLineOnViewPlane(this Line line, Document doc, View view)
        {
            // Returns null without touching the document when the view has no sketch plane;
            // creating the model curve needs an open transaction.
            SketchPlane plane = view.SketchPlane;
            if (plane == null)
            {
                return null;
            }
            return doc.Create.NewModelCurve(line, plane) as ModelLine;
        }
    }
}
