/*
 * External command that reads the slope of two picked floors and writes it into family parameters.
 * Execute picks elements and keeps up to two Floor and four Railing elements, chosen by exact
 * runtime class name. It sorts the floors by the lowest Z of their bounding boxes and calls
 * ReEstoreFloor, which derives side widths, a base point, a slope angle and a heading from edge
 * loops of their solids. The results go into five instance parameters of the geometry group of
 * doc.FamilyManager, inside one transaction. Any exception within Execute ends the command as
 * Cancelled, with no message.
 */
namespace JALNENIA.BIM.RevitToolBox
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Autodesk.Revit.DB;
    using Autodesk.Revit.Attributes;
    using Autodesk.Revit.UI;
    using Autodesk.Revit.UI.Selection;
    using Autodesk.Revit.DB.Structure;
    using JALNENIA.BIM.RevitCommonLib;
    using Autodesk.Revit.DB.Architecture;

    /// <summary>
    /// 命令近路按回执平台类
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class CommandEditRamp : RevitCommandBase
    {
        /// <summary>
        /// doc
        /// </summary>
        private Document doc;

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
            this.doc = commandData.Application.ActiveUIDocument.Document;

            #region 选择图元
            // The try covers the pick, the geometry and the family edits alike. A cancelled pick,
            // a third floor or fifth railing overflowing the arrays, or too few parameters all
            // return Cancelled silently.
            try
            {
            IList<Reference> list1 = commandData.Application.ActiveUIDocument.Selection.PickObjects(
                ObjectType.Element, "请选择图元");

            if (list1.Count == 0)
            {
                TaskDialog.Show("Distance", "没有选择到图元，操作已取消。");
                return Autodesk.Revit.UI.Result.Cancelled;
            }
            #endregion

            #region 查询扶手及楼板

            // 取出楼板
            Floor[] rampFloor = new Floor[2];
            // Fixed sizes: a third Floor or a fifth Railing sends the index out of range, which
            // the outer catch turns into Cancelled. Elements of other types are ignored.
            Railing[] railings = new Railing[4];  // 扶手要追加
            int count1 = 0;
            int count2 = 0;
            for (int i = 0; i < list1.Count; i++)
            {
                // Compares the runtime class name exactly, so only elements whose class is named
                // Floor or Railing are kept.
                if (this.doc.GetElement(list1.ElementAt(i)).GetType().Name == "Floor")
                {
                    rampFloor[count1] = (Floor)this.doc.GetElement(list1.ElementAt(i));
                    count1++;
                }
                else if (this.doc.GetElement(list1.ElementAt(i)).GetType().Name == "Railing")
                {
                    railings[count2] = (Railing)this.doc.GetElement(list1.ElementAt(i));
                    count2++;
                }
            }

            #endregion

            #region 判断是否选择了 2 个楼板 / 若没选择 4 个扶手 

            if (rampFloor[0] == null || rampFloor[1] == null)
            {
                // 判断选择构件是否为 2 楼板 4 扶手

                TaskDialog.Show("Distance", "沿路径统配阳台没有选择两个楼板图元，操作已取消。");
                return Autodesk.Revit.UI.Result.Cancelled;
            }

            // get_BoundingBox(null) uses the model box. After sorting, index 0 is the floor whose
            // bottom is lowest, and ReEstoreFloor treats index 1 as the upper floor.
            rampFloor = rampFloor.OrderBy(t => t.get_BoundingBox(null).Min.Z).ToArray();

            #endregion

            #region 数据重构获取下部楼板宽度距墙的约束值距离

            //从原来的楼板实体中寻找是否含有面积相同不垂直的面
            double left;
            double right;
            XYZ bottom;
            double crossDegree; // 坡度
            string crossDegreeDirection;

            // 数据重构
            this.ReEstoreFloor(rampFloor, out left, out right, out bottom, out crossDegree, out crossDegreeDirection);

            // right is in Revit's internal feet and is rounded to a whole number first: 0.4 ft
            // rounds to 0 and cancels, and 0.6 ft rounds to 1 and passes. The null tests repeat
            // the check above.
            if (rampFloor[0] == null || rampFloor[1] == null || Convert.ToInt16(Math.Round(right, 0)) <= 0)
            {
                TaskDialog.Show("Distance", "沿路径统配阳台楼板/扶手数量不符，需要两个楼板和四个扶手");

                return Autodesk.Revit.UI.Result.Cancelled;
            }

            #endregion
            
            #region 编辑族

            // Transaction 类表示错具体文档对象模型执行操作事务
            Transaction ts4 = new Transaction(this.doc, "緩坡");

            // 开始事务
            ts4.Start();

            // The query is lazy, so each ElementAt below enumerates the family parameters again.
            // Which parameter sits at which index depends only on the order
            // FamilyManager.Parameters returns, and fewer than five matches make ElementAt throw.
            var q_ = from f in this.doc.FamilyManager.Parameters.Cast<FamilyParameter>()
                     where f.IsInstance == true
                     && f.Definition.BuiltInParameterGroup.ToString().Equals("PG_GEOMETRY")
                     select f;

            // Index mapping used below: 0 is right width, 1 is slope, 2 is height, 3 is left width
            // and 4 is slope direction.
            FamilyParameter familyPar_LL = q_.ElementAt(3); // 获取左边宽度
            FamilyParameter familyPar_Right = q_.ElementAt(0); // 获取右边宽度
            FamilyParameter familyPar_CrossDegree = q_.ElementAt(1); // 获取坡度
            FamilyParameter familyPar_CrossDegreeDirection = q_.ElementAt(4); // 获取坡向
            FamilyParameter familyPar_Height = q_.ElementAt(2); // 获取高度
            // bottom.Z comes from the centre point on the upper floor's loop and is in feet, like
            // the widths.
            this.doc.FamilyManager.Set(familyPar_Height, bottom.Z); // 设置平板高度
            this.doc.FamilyManager.Set(familyPar_LL, left); // 左边宽度
            this.doc.FamilyManager.Set(familyPar_Right, right); // 右边宽度
            this.doc.FamilyManager.Set(familyPar_CrossDegree, crossDegree); // 楼板坡度
            // ReEstoreFloor turned the heading into a string; it is parsed back here with the same
            // culture and then rounded half to even, so 37.5 gives 38 and 36.5 gives 36.
            this.doc.FamilyManager.Set(familyPar_CrossDegreeDirection, Convert.ToInt32(Convert.ToDouble(crossDegreeDirection))); // 楼板坡向
            // All five Set calls come before this Commit, so they form one undo step.
            ts4.Commit();
            ts4.Dispose();
            #endregion

            return Autodesk.Revit.UI.Result.Succeeded;
            }
            catch(Exception)
            {
                return Autodesk.Revit.UI.Result.Cancelled;
            }
        }
        
        /// <summary>
        /// ContainsAndNotVirtical
        /// </summary>
        /// <param name="edges">边</param>
        /// <param name="curve">曲线</param>
        /// <returns>返回是否包含曲线</returns>
        private bool ContainsAndNotVirtical(EdgeArray edges, Curve curve)
        {
            // Holds the unit direction of the last edge that ArcCollect.TangentF accepts against
            // curve, with a tolerance of 5 / 304.8 (5 mm in feet). Each later match overwrites an
            // earlier one.
            XYZ upface = null;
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

            // If no edge was accepted, the result is false.
            if (upface == null)
            {
                return false;
            }

            var normal = (curve.GetEndPoint(1) - curve.GetEndPoint(0)).Normalize();
            var dot = upface.DotProduct(normal);
            // True unless the edge runs the same way as curve. A dot of 1 (same direction) gives
            // false; a dot of -1 (reversed) or 0 (perpendicular) gives true.
            return !(dot > 0.99999 && dot < 1.00001);
        }

        /// <summary>
        /// 数据重构获取下部楼板宽度距墙的约束值距离
        /// </summary>
        /// <param name="rampFloor">坡道楼板数组元素</param>
        /// <param name="left">左宽</param>
        /// <param name="right">右宽</param>
        /// <param name="bottom">下端中点</param>
        /// <param name="crossDegree">坡度</param>
        /// <param name="crossDegreeDirection">坡向</param>
        private void ReEstoreFloor(Floor[] rampFloor, out double left, out double right, out XYZ bottom, out double crossDegree, out string crossDegreeDirection)
        {
            // Works on the lower floor first. Edge loops from all faces are sorted by edge count,
            // largest first, and the third is taken, so a solid with fewer than three qualifying
            // loops makes ElementAt throw.
            Solid rampsolid = Sectional.ComputeSolidsFromModelElements(rampFloor[0]); // 计算有两个平板的两个实体
            // A loop qualifies when the Z values of its distinct tessellation points add up to
            // exactly 0, for example a loop lying at Z = 0; the comparison has no tolerance.
            EdgeArray ea1 = rampsolid.Faces.Cast<Face>().SelectMany(f => f.EdgeLoops.Cast<EdgeArray>()).
                Where(ea => ea.Cast<Edge>().SelectMany(ed => (ed as Edge).Tessellate() as IList<Autodesk.Revit.DB.XYZ>).Distinct().Sum(z => z.Z) == 0).OrderByDescending(k => k.Size).ElementAt(2);
            // bottomCenter is halfway between the midpoints of edges 0 and 2 of that loop, so left
            // is half their distance: midpoints at (0,0,0) and (4,0,0) give a centre of (2,0,0)
            // and left = 2.
            Autodesk.Revit.DB.XYZ bottomCenter = (ea1.get_Item(0).AsCurve().Evaluate(0.5, true) + ea1.get_Item(2).AsCurve().Evaluate(0.5, true)) / 2;
            left = (ea1.get_Item(2).AsCurve().Evaluate(0.5, true) - bottomCenter).GetLength();

            // The same steps on the upper floor give right and its centre. From here on, ea1 holds
            // the upper floor's loop.
            rampsolid = Sectional.ComputeSolidsFromModelElements(rampFloor[1]); // 计算有两个平板的两个实体
            ea1 = rampsolid.Faces.Cast<Face>().SelectMany(f => f.EdgeLoops.Cast<EdgeArray>()).
                Where(ea => ea.Cast<Edge>().SelectMany(ed => (ed as Edge).Tessellate() as IList<Autodesk.Revit.DB.XYZ>).Distinct().Sum(z => z.Z) == 0).OrderByDescending(k => k.Size).ElementAt(2);
            Autodesk.Revit.DB.XYZ bottomCenter2 = (ea1.get_Item(0).AsCurve().Evaluate(0.5, true) + ea1.get_Item(2).AsCurve().Evaluate(0.5, true)) / 2;
            right = (bottomCenter2 - ea1.get_Item(2).AsCurve().Evaluate(0.5, true)).GetLength();
            // bottomCenter2 is a freshly computed point, so bottom takes the upper floor's centre.
            bottom = bottomCenter2 == null ? bottomCenter : bottomCenter2;

            Solid c_1 = Sectional.ComputeSolidsFromModelElements(rampFloor[0]); // 计算有两个平板的两个实体
            double upface = 0;
            c_1.Faces.Cast<Face>().SelectMany(
               f => f.EdgeLoops.Cast<EdgeArray>()).
               Where(ea => ea.Cast<Edge>().SelectMany(
                   ed => (ed as Edge).Tessellate() as IList<Autodesk.Revit.DB.XYZ>)
                   .Distinct().Sum(z => z.Z) != 0).OrderByDescending(
                       k => k.Size)
                       .Any(eg => { upface = ContainsAndNotVirtical(eg, (rampFloor[0].Location as LocationCurve).Curve) ? eg.Cast<Edge>().Sum(e => e.ApproximateLength) : upface; return true; });
            double lowface = c_1.Faces.Cast<Face>().SelectMany(f => f.EdgeLoops.Cast<EdgeArray>()).
                Where(ea => ea.Cast<Edge>().SelectMany(
                   ed => (ed as Edge).Tessellate() as IList<Autodesk.Revit.DB.XYZ>)
                   .Distinct().Sum(z => z.Z) == 0).OrderByDescending(k => k.Size).ElementAt(2).Cast<Edge>().Sum(e => e.ApproximateLength);
            // Height runs from the Z of edge 2's midpoint on the upper floor's loop up to the
            // midpoint of that floor's location curve, less 2 / 304.8 (2 mm in feet).
            double height = (rampFloor[1].Location as LocationCurve).Curve.Evaluate(0.5, true).Z - ea1.get_Item(2).AsCurve().Evaluate(0.5, true).Z - 2 / 304.8; // 获取高度
            // length is the horizontal distance between the same two points, ignoring Z. With
            // height 1 and length 1 the slope below is 90 - 45 = 45; with length 0 the ratio is
            // infinite and the slope becomes 0.
            double length = Math.Sqrt(Math.Pow((rampFloor[1].Location as LocationCurve).Curve.Evaluate(0.5, true).X - ea1.get_Item(2).AsCurve().Evaluate(0.5, true).X, 2) + Math.Pow((rampFloor[1].Location as LocationCurve).Curve.Evaluate(0.5, true).Y - ea1.get_Item(2).AsCurve().Evaluate(0.5, true).Y, 2));  // 获取长度
            // The arctangent of the height to length ratio gives the slope angle in degrees.
            crossDegree = 90 - (Math.Atan(height / length) * 180 / Math.PI); // 获取坡度
            // AngleTo is unsigned (0 to 180°), so headings mirrored about the Y axis match. A
            // vector from edge 2's midpoint to edge 0's midpoint along +X or along -X both give
            // 90.
            crossDegreeDirection = (Autodesk.Revit.DB.XYZ.BasisY.AngleTo((ea1.get_Item(0).AsCurve().Evaluate(0.5, true) - ea1.get_Item(2).AsCurve().Evaluate(0.5, true)).Normalize()) * 180 / Math.PI).ToString(); // 获取倾斜方向
        }

        /// <summary>
        /// 数据重构获取下部楼板宽度距墙的约束值距离(单个平板)
        /// </summary>
        /// <param name="rampFloor">坡道楼板数组元素</param>
        /// <param name="left">左宽</param>
        /// <param name="right">右宽</param>
        /// <param name="bottom">下端中点</param>
        /// <param name="top">上端中点</param>
        /// <param name="crossDegree">坡度</param>
        /// <param name="crossDegreeDirection">坡向</param>
        /// <param name="points">点集</param>
        private void ReEstoreAloneFloor(Floor[] rampFloor, out double left, out double right, out XYZ bottom, out XYZ top, out double crossDegree, out string crossDegreeDirection, out List<XYZ> points)
        {
            Solid rampsolid;
            // Single-floor variant that uses only rampFloor[0]. bottom and left come from the
            // third-largest zero-Z loop, right from edge 2 of the largest loop, and top from edge
            // 0 of the second-largest; points is returned empty.
            rampsolid = Sectional.ComputeSolidsFromModelElements(rampFloor[0]);
            double upface = 0;
            points = new List<XYZ>();
            // Any stops after the first loop because the lambda returns true, so only the largest
            // loop with a nonzero Z sum is tested.
            rampsolid.Faces.Cast<Face>().SelectMany(
               f => f.EdgeLoops.Cast<EdgeArray>()).
               Where(ea => ea.Cast<Edge>().SelectMany(
                   ed => (ed as Edge).Tessellate() as IList<Autodesk.Revit.DB.XYZ>)
                   .Distinct().Sum(z => z.Z) != 0).OrderByDescending(k => k.Size)
                   .Any(eg =>
                   {
                       upface = ContainsAndNotVirtical(eg, (rampFloor[0].Location as LocationCurve).Curve) ? eg.Cast<Edge>().Sum(e => e.ApproximateLength) : upface; return true;
                   });
            bottom = rampsolid.Faces.Cast<Face>().SelectMany(f => f.EdgeLoops.Cast<EdgeArray>()).
               Where(ea => ea.Cast<Edge>().SelectMany(
                   ed => (ed as Edge).Tessellate() as IList<Autodesk.Revit.DB.XYZ>)
                   .Distinct().Sum(z => z.Z) == 0).OrderByDescending(k => k.Size).ElementAt(2).get_Item(0).AsCurve().Evaluate(0.5, true);
            left = rampsolid.Faces.Cast<Face>().SelectMany(f => f.EdgeLoops.Cast<EdgeArray>()).
                Where(ea => ea.Cast<Edge>().SelectMany(
                   ed => (ed as Edge).Tessellate() as IList<Autodesk.Revit.DB.XYZ>)
                   .Distinct().Sum(z => z.Z) == 0).OrderByDescending(k => k.Size).ElementAt(2).get_Item(2).AsCurve().Evaluate(0.5, true).DistanceTo(bottom);
            right = rampsolid.Faces.Cast<Face>().SelectMany(f => f.EdgeLoops.Cast<EdgeArray>()).
                Where(ea => ea.Cast<Edge>().SelectMany(
                   ed => (ed as Edge).Tessellate() as IList<Autodesk.Revit.DB.XYZ>)
                   .Distinct().Sum(z => z.Z) == 0).OrderByDescending(k => k.Size).ElementAt(0).get_Item(2).AsCurve().Evaluate(0.5, true).DistanceTo(bottom);
            top = rampsolid.Faces.Cast<Face>().SelectMany(f => f.EdgeLoops.Cast<EdgeArray>()).
                Where(ea => ea.Cast<Edge>().SelectMany(
                   ed => (ed as Edge).Tessellate() as IList<Autodesk.Revit.DB.XYZ>)
                   .Distinct().Sum(z => z.Z) == 0).OrderByDescending(k => k.Size).ElementAt(1).get_Item(0).AsCurve().Evaluate(0.5, true);

            var height = top.Z - bottom.Z - 2 / 304.8; // 平板高度相关跟edgearry的面积有关
            // heights and length are measured from bottom to the start of the location curve: the
            // vertical rise less 2 mm, and the horizontal distance.
            double heights = (rampFloor[0].Location as LocationCurve).Curve.GetEndPoint(0).Z - bottom.Z - 2 / 304.8; // 对称高度
            double length = Math.Sqrt(Math.Pow((rampFloor[0].Location as LocationCurve).Curve.GetEndPoint(0).X - bottom.X, 2) + Math.Pow((rampFloor[0].Location as LocationCurve).Curve.GetEndPoint(0).Y - bottom.Y, 2)); // 对称长度
            crossDegree = 90 - (Math.Atan(heights / length) * 180 / Math.PI);
            // Heading from bottom toward top, measured from +Y in degrees, between 0 and 180.
            crossDegreeDirection = (Autodesk.Revit.DB.XYZ.BasisY.AngleTo((top - bottom).Normalize()) * 180 / Math.PI).ToString();
        }
    }
}
