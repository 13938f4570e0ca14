/*
 * A Revit external command that has the user pick elements, sorts the picks into floors and
 * railings, and measures the first picked floor from its solid geometry. That measurement gives
 * left and right widths, bottom and top edge midpoints, a slope value and a direction angle. The
 * command cancels when there is no active view, no floor or no positive width; otherwise it passes
 * the view, the floor and the document to a Command object and runs it. ContainsAndNotVirtical
 * supports the measurement. DrawDimension draws and dimensions lines in two transactions of its
 * own, because the transaction mode is manual.
 */
namespace JALNENIA.BIM.RevitToolBox
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Autodesk.Revit.DB;
    using Autodesk.Revit.DB.Architecture;
    using Autodesk.Revit.Attributes;
    using Autodesk.Revit.UI;
    using Autodesk.Revit.UI.Selection;
    using Autodesk.Revit.DB.Structure;
    using JALNENIA.BIM.RevitCommonLib;

    /// <summary>
    /// 剖面类
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class CommandSection : RevitCommandBase
    {
        /// <summary>
        /// 命令的执行方法
        /// </summary>
        /// <param name="commandData">外部命令数据对象</param>
        /// <param name="message">目前命令执行消息</param>
        /// <param name="elements">关联的结果元素集</param>
        /// <returns>命令的执行结果</returns>
        public override Autodesk.Revit.UI.Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            // 获取当前doc
            Document doc = commandData.Application.ActiveUIDocument.Document;
            #region 选择图元

            // ActiveView is already a View, so the cast changes nothing; it is null only when the
            // document has no active view, which is checked further down.
            View view = doc.ActiveView as View;
            IList<Reference> list1 = commandData.Application.ActiveUIDocument.Selection.PickObjects(
            ObjectType.Element, "选择图元");
            // A confirmed pick with nothing selected ends the command as Cancelled before any
            // geometry is read.
            if (list1.Count == 0)
            {
                return Autodesk.Revit.UI.Result.Cancelled;
            }

            #endregion

            #region 查询扶手及楼板

            // 取出楼板
            Floor[] rampFloor = new Floor[list1.Count];
            // Both arrays are sized to the number of picks, so the counters can never run past
            // their end; unused slots stay null.
            Railing[] railings = new Railing[list1.Count]; // 扶手要追加
            int count1 = 0;
            int count2 = 0;
            for (int i = 0; i < list1.Count; i++)
            {
                // The match is on the exact runtime type name, so only elements whose class is
                // named Floor are kept as floors, and picks of any other type not tested below are
                // skipped.
                if (doc.GetElement(list1[i]).GetType().Name == "Floor")
                {
                    // Each picked floor is kept; only the first one is used below.
                    rampFloor[count1] = (Floor)doc.GetElement(list1[i]);
                    count1++;
                }
                else if (doc.GetElement(list1[i]).GetType().Name == "Railing" ||
                        doc.GetElement(list1[i]).GetType().Name == "MassBase")
                {
                    // Railings are gathered here but not read later in this method.
                    railings[count2] = (Railing)doc.GetElement(list1[i]);
                    count2++;
                }
            }

            #endregion

            #region 判断是否选择了 2 个楼板 / 若没选择 4 个扶手 

            // This test comes after the pick, so a missing active view is reported only once
            // elements have been picked.
            if (view == null)
            {
                TaskDialog.Show("Distance", "不能转为平面平的类型.");
                return Autodesk.Revit.UI.Result.Cancelled;
            }

            // Slot 0 is filled first, so it is null only when no Floor was among the picks.
            if (rampFloor[0] == null)
            {
                // 判断选择构件是否为 2 楼板 4 扶手
                TaskDialog.Show("Distance", "沿路径统配阳台没有选择一个楼板图元，操作已取消。");
                return Autodesk.Revit.UI.Result.Cancelled;
            }

            #endregion

            #region 数据重构获取下部楼板宽度距墙的约束值距离
           
            // 从原来的楼板实体中寻找是否含有面积相同不垂直的面
            double left; // 左宽
            double right; // 右宽
            XYZ bottom; // 底边中点
            XYZ top; // 顶边中点
            double crossDegree;  // 坡度
            string crossDegreeDirection; // 坡向
            List<Autodesk.Revit.DB.XYZ> points;

            // 数据重构
            this.ReEstoreAloneFloor(rampFloor[0], out left, out right, out bottom, out top, out crossDegree, out crossDegreeDirection, out points);
            
            // Widths are in feet and are rounded to whole feet before the test, so a width below
            // half a foot also counts as zero. For example, left = 0.4 rounds to 0 and the floor
            // is refused.
            if (Convert.ToInt16(Math.Round(left, 0)) <= 0 || Convert.ToInt16(Math.Round(right, 0)) <= 0)
            {
                TaskDialog.Show("Distance", "沿路径统配阳台楼板/扶手类型不符，需要楼板和扶手类型。");

                return Autodesk.Revit.UI.Result.Cancelled;
            }

            #endregion

            #region 绘制坡道草图平面
            // Only the view, the first floor and the document are passed on; the measured values
            // stay in this method.
            Command apb_c = new Command(view, rampFloor[0], doc);
            apb_c.Execute();
            #endregion

            return Autodesk.Revit.UI.Result.Succeeded;
        }

        /// <summary>
        /// DrawDimension
        /// </summary>
        /// <param name="lines">lines</param>
        /// <param name="doc">doc</param>
        /// <param name="isHorizonal">isHorizonal</param>
        private void DrawDimension(List<Line> lines, Document doc, bool isHorizonal)
        {
            // An empty list ends the method before any transaction is opened.
            if (lines.Count == 0)
            {
                TaskDialog.Show("Revit", "线段为空，请检查重试");
                return;
            }

            ReferenceArray array = new ReferenceArray();
            using (Transaction ts = new Transaction(doc, "绘制尺寸"))
            {
                ts.Start();
                // Origin starts at zero, so for the first line the subtraction below simply copies
                // its start point.
                Autodesk.Revit.DB.XYZ origin = XYZ.Zero;
                for (int i = 0; i < lines.Count; i++)
                {
                    XYZ xyz1 = lines[i].Evaluate(0, true);
                    XYZ xyz2 = lines[i].Evaluate(1, true);
                    // Each line after the first is shifted by the first line's start point. For
                    // example, if the first line starts at (1,2,0), a later line from (0,0,0) to
                    // (3,0,0) is drawn from (1,2,0) to (4,2,0).
                    if (i != 0)
                    {
                        xyz1 = xyz1.Add(origin);
                        xyz2 = xyz2.Add(origin);
                    }
                    else
                    {
                        origin = lines[i].GetEndPoint(0).Subtract(origin);
                    }

                    Line temp = Line.CreateBound(xyz1, xyz2);
                    ModelLine temp2 = temp.SetLineOnViewPlane(doc, doc.ActiveView);
                    // The model line's curve reference is preferred; the bare line's reference is
                    // used only when no model line came back.
                    array.Append(temp2 != null ? temp2.GeometryCurve.Reference : temp.Reference);
                }

                if (ts.Commit() != TransactionStatus.Committed)
                {
                    ts.RollBack();
                }
                else
                {
                    ts.Dispose();
                }
            }

            // The lines are cast to Curve so the helper that yields the curve used to place the
            // dimension line can take them.
            var list = lines.Select(line => line as Curve).ToList();
            Curve l = CurveCollect.GetRecanglatePoint3(list).Curve;
            // The square root is taken of the endpoint distance, so curve ends 4 ft apart give 2.
            double distance = Math.Sqrt(l.Evaluate(0, true).DistanceTo(l.Evaluate(1, true)));
            // The dimension line starts 30 mm (30/304.8 ft) before the curve's start point and
            // runs along X or Y, by isHorizonal, for that distance plus 30 mm.
            Line dimensionLine = isHorizonal ? Line.CreateBound(l.GetEndPoint(0) + (new XYZ(-30 / 304.8, 0, 0)), l.GetEndPoint(0) + (new XYZ(distance + (30 / 304.8), 0, 0))) : Line.CreateBound(l.GetEndPoint(0) + (new XYZ(0, -30 / 304.8, 0)), l.GetEndPoint(0) + (new XYZ(0, distance + (30 / 304.8), 0)));
            // Revit requires NewDimension to run inside an open transaction, so a second one is
            // started after the lines are committed.
            using (Transaction ts = new Transaction(doc, "绘制尺寸"))
            {
                ts.Start();
                doc.Create.NewDimension(doc.ActiveView, dimensionLine, array);

                if (ts.Commit() != TransactionStatus.Committed)
                {
                    ts.RollBack();
                }
                else
                {
                    ts.Dispose();
                }
            }
        }
        
        /// <summary>
        /// ContainsAndNotVirtical
        /// </summary>
        /// <param name="edges">边</param>
        /// <param name="curve">曲线</param>
        /// <returns>返回是否存在并且不是垂直的</returns>
        private bool ContainsAndNotVirtical(EdgeArray edges, Curve curve)
        {
            XYZ upface = null;
            // Every edge is tested, and the direction of the last edge that meets the curve within
            // 5 mm (in feet) is the one kept.
            foreach (Edge e in edges)
            {
                Curve c = e.AsCurve();

                // 比较点与点，线与线的关系,参数1点,2和versionup为浮点参数的误差范围
                // 相交以curve为参照
                // 精确比较是否相交
                if (ArcCollect.TangentF(curve, c, 5 / 304.8))
                {
                    upface = (c.GetEndPoint(1) - c.GetEndPoint(0)).Normalize();
                }
            }

            // When no edge meets the curve, the loop is reported as not matching.
            if (upface == null)
            {
                return false;
            }

            var normal = (curve.GetEndPoint(1) - curve.GetEndPoint(0)).Normalize();
            var dot = upface.DotProduct(normal);
            // Only directions within 1e-5 of parallel count as vertical here, so an edge running
            // opposite to the curve (dot −1) still returns true.
            return !(dot > 0.99999 && dot < 1.00001);
        }

        /// <summary>
        /// 数据重构获取下部楼板宽度距墙的约束值距离
        /// </summary>
        /// <param name="rampFloor">坡道楼板数组元素</param>
        /// <param name="left">左宽</param>
        /// <param name="right">右宽</param>
        /// <param name="bottom">下端点</param>
        /// <param name="top">上端点</param>
        /// <param name="crossDegree">坡度</param>
        /// <param name="crossDegreeDirection">坡向</param>
        /// <param name="points">点集</param>
        private void ReEstoreAloneFloor(Autodesk.Revit.DB.Floor rampFloor, out double left, out double right, out XYZ bottom, out XYZ top, out double crossDegree, out string crossDegreeDirection, out List<XYZ> points)
        {
            Solid rampsolid;
            rampsolid = Sectional.ComputeSolidsFromModelElements(rampFloor);
            double upface = 0;
            // Elevation of the floor's top face: level elevation plus the floor's height offset,
            // both in feet.
            double elevation = ((Level)rampFloor.Document.GetElement(rampFloor.LevelId)).Elevation + rampFloor.get_Parameter(BuiltInParameter.FLOOR_HEIGHTABOVELEVEL_PARAM).AsDouble(); // 楼板顶面标高
            points = new List<XYZ>();
            // Any stops at the first loop because its lambda always returns true, so only the
            // largest loop (by edge count) whose tessellated points' summed Z offsets from that
            // elevation are non-zero is tested.
            rampsolid.Faces.Cast<Face>().SelectMany(
               f => f.EdgeLoops.Cast<EdgeArray>()).
               Where(ea => ea.Cast<Edge>().SelectMany(
                   ed => (ed as Edge).Tessellate() as IList<Autodesk.Revit.DB.XYZ>)
                   .Distinct().Sum(z => z.Z - elevation) != 0).OrderByDescending(k => k.Size)
                   .Any(eg =>
                   {
                       // The loop's total edge length is stored only when the floor has a location
                       // curve and the loop matches it; otherwise the previous value of zero is
                       // kept.
                       upface =
                           rampFloor.Location is LocationCurve && ContainsAndNotVirtical(eg, (rampFloor.Location as LocationCurve).Curve) ? eg.Cast<Edge>().Sum(e => e.ApproximateLength) : upface;
                       return true;
                   });

            // Loops whose summed Z offsets equal zero, such as loops lying at the top elevation,
            // are ranked by edge count. The midpoint of the first edge of the largest loop is the
            // bottom point. ElementAt throws when no loop qualifies.
            bottom = rampsolid.Faces.Cast<Face>().SelectMany(f => f.EdgeLoops.Cast<EdgeArray>()).
               Where(ea => ea.Cast<Edge>().SelectMany(
                   ed => (ed as Edge).Tessellate() as IList<Autodesk.Revit.DB.XYZ>)
                   .Distinct().Sum(z => z.Z - elevation) == 0).OrderByDescending(k => k.Size).ElementAt(0).get_Item(0).AsCurve().Evaluate(0.5, true);
            // Left width is the distance from the bottom point to the midpoint of the third edge
            // of the same loop, less 11 mm. That loop must therefore have at least three edges.
            left = rampsolid.Faces.Cast<Face>().SelectMany(f => f.EdgeLoops.Cast<EdgeArray>()).
                Where(ea => ea.Cast<Edge>().SelectMany(
                   ed => (ed as Edge).Tessellate() as IList<Autodesk.Revit.DB.XYZ>)
                   .Distinct().Sum(z => z.Z - elevation) == 0).OrderByDescending(k => k.Size).ElementAt(0).get_Item(2).AsCurve().Evaluate(0.5, true).DistanceTo(bottom) - 11 /304.8;
            // A top with one loop only (no opening) gives no right width, so the floor is refused;
            // its top point is then the bottom one.
            right = rampsolid.Faces.Cast<Face>().SelectMany(f => f.EdgeLoops.Cast<EdgeArray>()).
                Where(ea => ea.Cast<Edge>().SelectMany(
                   ed => (ed as Edge).Tessellate() as IList<Autodesk.Revit.DB.XYZ>)
                   .Distinct().Sum(z => z.Z - elevation) == 0).OrderByDescending(k => k.Size).ElementAtOrDefault(1)?.get_Item(0).AsCurve().Evaluate(0.5, true).DistanceTo(bottom) - 11 / 304.8 ?? 0;
            // Top is the first edge midpoint of the second largest qualifying loop.
            top = rampsolid.Faces.Cast<Face>().SelectMany(f => f.EdgeLoops.Cast<EdgeArray>()).
                Where(ea => ea.Cast<Edge>().SelectMany(
                   ed => (ed as Edge).Tessellate() as IList<Autodesk.Revit.DB.XYZ>)
                   .Distinct().Sum(z => z.Z - elevation) == 0).OrderByDescending(k => k.Size).ElementAtOrDefault(1)?.get_Item(0).AsCurve().Evaluate(0.5, true) ?? bottom;

            // Edge-to-edge rise less a 10 mm allowance; it is not used further in this method.
            var height = top.Z - bottom.Z - 10 / 304.8; // 平板高度相关跟edgearry的面积有关
            // Rise from the bottom point to the location curve's start, less 10 mm, kept positive
            // with Abs.
            double heights = Math.Abs(((rampFloor.Location as LocationCurve)?.Curve.GetEndPoint(0).Z ?? double.NaN) - bottom.Z - 10 / 304.8); // 对称高度
            double slength = Math.Abs(rampFloor.get_Parameter(BuiltInParameter.FLOOR_HEIGHTABOVELEVEL_PARAM).AsDouble());
            // Horizontal run from the Pythagorean relation, with the floor's height offset as the
            // hypotenuse. For example, an offset of 5 and a rise of 3 give a run of 4.
            double length = Math.Sqrt(Math.Pow(slength, 2) - Math.Pow(((rampFloor.Location as LocationCurve)?.Curve.GetEndPoint(0).Z ?? double.NaN) - bottom.Z - 3.5 / 304.8, 2)); // 对称长度
            // The angle is negated and turned to degrees before the conversion call; heights
            // greater than length make Asin return NaN, and so does a floor, which has no
            // location curve.
            crossDegree = StringConvertMethod.GetInstance().ConvertAngleToSin(-Math.Asin(heights / length) * 180 / Math.PI);// 获取夹角弧度
            // Angle in degrees between the Y axis and the bottom-to-top direction, stored as text.
            // A top lying straight along +X from the bottom gives "90".
            crossDegreeDirection = (Autodesk.Revit.DB.XYZ.BasisY.AngleTo((top - bottom).Normalize()) * 180 / Math.PI).ToString(); // 获取角度
        }
    }
}
