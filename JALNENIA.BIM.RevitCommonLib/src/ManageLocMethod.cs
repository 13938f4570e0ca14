using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 坐标点获取类
    /// </summary>
    class ManageLocMethod
    {
        /// <summary>
        /// Holds the last strategy GetListPoint tried; GetMarkStruct reads its tag data from it.
        /// </summary>
        GetLocationMethod getLocPoints;
        Element ele;
        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="ele">Revit元素</param>
        public ManageLocMethod(Element ele)
        {
            this.ele = ele;
        }
        /// <summary>
        /// 获取Revit元素的坐标点列表
        /// </summary>
        /// <returns>坐标点列表</returns>
        public List<XYZ> GetListPoint()
        {
            // Strategies run in this order: boundary, geometry curves, location point, two points
            // around the location point, location curve end points. The first one that returns any
            // point wins. If all of them return nothing, the list is empty.
            List<XYZ> ptList;
            getLocPoints = new GetPointsByBoundary(this.ele);
            ptList = this.getLocPoints.GetXYZ();
            if (ptList.Count == 0)
            {
                getLocPoints = new GetPointByLine(this.ele);
                ptList = this.getLocPoints.GetXYZ();
            }
            if (ptList.Count == 0)
            {
                getLocPoints = new GetOnePointByLocPoint(this.ele);
                ptList = this.getLocPoints.GetXYZ();
            }
            if (ptList.Count == 0)
            {
                getLocPoints = new GetTwoPointByLocPoint(this.ele);
                ptList = this.getLocPoints.GetXYZ();
            }
            if (ptList.Count == 0)
            {
                getLocPoints = new GetTwoPointByLocCruve(this.ele);
                ptList = this.getLocPoints.GetXYZ();
            }
            return ptList;
        }
        /// <summary>
        /// 获取上一步点位标记转换的结构体信息
        /// </summary>
        /// <returns></returns>
        public List<MarkRequireStruct> GetMarkStruct()
        {
            // GetListPoint must have run first, otherwise getLocPoints is still null.
            List<MarkRequireStruct> resStruc = new List<MarkRequireStruct>();
            resStruc.AddRange(this.getLocPoints.GetMarkStr());
            return resStruc;
        }
    }
    /// <summary>
    /// 抽象类
    /// </summary>
    abstract class GetLocationMethod
    {
        public GetLocationMethod(Element ele)
        {
            this.ele = ele;
        }

        public Element ele { get; set; }
        /// <summary>
        /// 抽象 获取坐标点方法
        /// </summary>
        /// <returns></returns>
        public abstract List<XYZ> GetXYZ();
        /// <summary>
        /// 更具上一步计算结果提取标记点信息
        /// </summary>
        /// <returns></returns>
        public List<MarkRequireStruct> GetMarkStr()
        {
            List<MarkRequireStruct> res_listPointMarkstr = new List<MarkRequireStruct>();
            // A null filter asks Revit for every dependent element.
            foreach (var item in this.ele.GetDependentElements(null))
            {
                var cate = this.ele.Document.GetElement(item).Category;
                // Only dependents whose category has material quantities and matches this
                // element's category become tag entries.
                if (cate != null && cate.HasMaterialQuantities && cate.Id == this.ele.Category.Id)
                {
                    MarkRequireStruct list_points = new MarkRequireStruct();
                    list_points.m_IfIndependent = ifIndependentEnum.NonIndepend;
                    list_points.m_strText = this.ele.Document.GetElement(item).get_Parameter(BuiltInParameter.SYMBOL_NAME_PARAM).AsString();
                    list_points.m_objectType = CommandMarkStaticClass.GetObjNameByCategoryInt(cate.Id.IntegerValue);
                    //添加一个默认偏移
                    list_points.m_XYZ = CommandMarkStaticClass.GetTagPointForMassElements(ele);
                    res_listPointMarkstr.Add(list_points);

                }

            }
            return res_listPointMarkstr;
        }
    }
    /// <summary>
    /// 获取两个坐标的参照方式2 定位线
    /// </summary>
    partial class GetTwoPointByLocCruve : GetLocationMethod
    {
        public GetTwoPointByLocCruve(Element ele) : base(ele) { }
        public override List<XYZ> GetXYZ()
        {
            List<XYZ> ptList = new List<XYZ>();
            LocationCurve locCruve;
            if (this.ele.Location is LocationCurve)
            {
                locCruve = this.ele.Location as LocationCurve;
                XYZ start = locCruve.Curve.GetEndPoint(0);
                XYZ end = locCruve.Curve.GetEndPoint(1);
                // End points are compared in plan only. A curve whose ends share X and Y, such as
                // a vertical one, yields no points.
                if (!((end.X - start.X).doubleEqual(0) && (end.Y - start.Y).doubleEqual(0)))
                {
                    ptList.Add(start);
                    ptList.Add(end);
                }
            }
            return ptList;
        }
    }
    /// <summary>
    /// 获取两坐标点方法1 定位点
    /// </summary>
    partial class GetTwoPointByLocPoint : GetLocationMethod
    {
        public GetTwoPointByLocPoint(Element ele) : base(ele) { }
        public override List<XYZ> GetXYZ()
        {
            List<XYZ> ptList = new List<XYZ>();
            double length;
            // Each of the two points is placed this far from the location point in plan.
            length = this.ele.get_Parameter(BuiltInParameter.STRUCTURAL_COLUMN_BASE_FLIP).AsDouble();
            double angle;
            if (this.ele.Location is LocationPoint)
            {
                var locPoint = this.ele.Location as LocationPoint;
                if (null != locPoint)
                {
                    XYZ point = ((LocationPoint)this.ele.Location).Point;
                    double angle_1 = MathTool.line_angle(0, 0, point.X, point.Y);
                    double angle_2 = MathTool.line_angle(0, 0, (point.X + 1), point.Y);
                    // Angle in degrees, built from the polar angles of the location point and of
                    // the same point shifted by 1 in X.
                    angle = (180 * (2 * Math.PI - Math.Abs(angle_1 - angle_2)) / Math.PI) / 2;
                    XYZ point_1 = this.GetPoint(ref point, length, angle);
                    // The second point is 180 degrees further round, so the pair sits on opposite
                    // sides of the location point. Z is unchanged.
                    XYZ point_2 = this.GetPoint(ref point, length, angle + 180);
                    ptList.Add(point_1);
                    ptList.Add(point_2);
                }
            }
            return ptList;
        }
        private XYZ GetPoint(ref XYZ point, double length, double angle)
        {
            double x, y;
            x = point.X + length * Math.Cos(MathTool.d2r(angle));
            y = point.Y + length * Math.Sin(MathTool.d2r(angle));
            XYZ res_point = new XYZ(x, y, point.Z);
            return res_point;
        }
    }
    /// <summary>
    /// 获取单坐标点方法
    /// </summary>
    partial class GetOnePointByLocPoint : GetLocationMethod
    {
        public GetOnePointByLocPoint(Element ele) : base(ele) { }
        public override List<XYZ> GetXYZ()
        {
            List<XYZ> ptList = new List<XYZ>();
            if (this.ele.Location is LocationPoint)
            {
                var locPoint = this.ele.Location as LocationPoint;
                if (null != locPoint) ptList.Add(locPoint.Point);
            }
            return ptList;
        }
    }
    /// <summary>
    /// 墙体边界坐标点
    /// </summary>
    partial class GetPointsByBoundary : GetLocationMethod
    {
        public GetPointsByBoundary(Element ele) : base(ele) { }
        public override List<XYZ> GetXYZ()
        {
            List<XYZ> ptList = new List<XYZ>();
            foreach (Curve crv in this.ele.GetBoundary())
            {
                foreach (XYZ pt in crv.Tessellate())

                {
                    // Points are merged when X and Y agree within PRECISION. Of points that differ
                    // only in Z, only the first one found is kept.
                    if (!ptList.Exists(m => MathTool.doubleEqual(m.X, pt.X, MathTool.PRECISION) && MathTool.doubleEqual(m.Y, pt.Y, MathTool.PRECISION)))
                    {
                        ptList.Add(pt);
                    }
                }
            }
            return ptList;

        }
    }
    /// <summary>
    /// 几何线坐标点
    /// </summary>
    partial class GetPointByLine : GetLocationMethod
    {
        public GetPointByLine(Element ele) : base(ele) { }
        public override List<XYZ> GetXYZ()
        {
            List<XYZ> ptList = new List<XYZ>();

            // Geometry is taken as seen in the active view, including objects that are not
            // visible.
            foreach (GeometryObject obj in this.ele.get_Geometry(new Options() { View = this.ele.Document.ActiveView, IncludeNonVisibleObjects = true, ComputeReferences = true }))
            {
                if (obj is GeometryInstance)
                {
                    // Only curves in the instance geometry are used; other objects are skipped.
                    // Only end points are added, and they are not deduplicated.
                    foreach (GeometryObject instObj in (obj as GeometryInstance).GetInstanceGeometry())
                    {
                        Curve crv = instObj as Curve;
                        if (crv == null) continue;
                        ptList.Add(crv.GetEndPoint(0));
                        ptList.Add(crv.GetEndPoint(1));
                    }
                }
                else
                {
                    if (obj is Curve)
                    {
                        foreach (XYZ pt in (obj as Curve).Tessellate())
                        {
                            // Plain curves are tessellated, and their points are merged by X and Y
                            // using the default PRECISION.
                            if (!ptList.Exists(m => MathTool.doubleEqual(m.X, pt.X) && MathTool.doubleEqual(m.Y, pt.Y)))
                            {
                                ptList.Add(pt);
                            }
                        }
                    }
                }
            }
            return ptList;

        }
    }


}
