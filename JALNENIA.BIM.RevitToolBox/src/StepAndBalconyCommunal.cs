/*
 * OffsetCurveAndCreateNewCurve moves a line or arc along a plane normal and rebuilds it as a new
 * curve. FillCurveStructList checks whether a curve's direction matches a reference segment and
 * whether one of its ends sits on the segment's start point, and records a match as a CurveStruct.
 * CurveStruct pairs an integer id with a curve and exposes the curve's endpoints and a
 * point-on-curve test.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.Exceptions;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.ApplicationServices;
using JALNENIA.BIM.RevitCommonLib;

namespace JALNENIA.BIM.RevitToolBox
{
    public static class StepAndBalconyCommunal
    {
        /// <summary>
        /// 偏移曲线并生成新曲线
        /// </summary>
        /// <param name="rvtApp">Revit应用</param>
        /// <param name="curve">被偏移曲线</param>
        /// <param name="normal">偏移平面法线</param>
        /// <param name="offset">偏移距离</param>
        /// <returns>偏移后曲线</returns>
        public static Curve OffsetCurveAndCreateNewCurve(Autodesk.Revit.ApplicationServices.Application rvtApp, Curve curve, XYZ normal, double offset)
        {
            // The plane only supplies the normal: translating by Normal * offset moves the curve
            // along the normal, not sideways within the plane.
            Plane oddPlane = Plane.CreateByNormalAndOrigin(normal, XYZ.Zero);

            if (curve is Line)
            {
                Line line = curve as Line;
                Autodesk.Revit.DB.Transform tf = Autodesk.Revit.DB.Transform.CreateTranslation(oddPlane.Normal * offset);

                Curve temp = line.CreateTransformed(tf);
                Line oddLine = temp as Line;

                // The translated line is rebuilt as a new bound line from its endpoints at
                // normalised parameters 0 and 1.
                Line retLine = Line.CreateBound(oddLine.Evaluate(0, true), oddLine.Evaluate(1, true));
                return retLine;
            }
            else if (curve is Arc)
            {
                Arc arc = curve as Arc;
                Autodesk.Revit.DB.Transform tf = Autodesk.Revit.DB.Transform.CreateTranslation(oddPlane.Normal * offset);

                Curve tempCurve = arc.CreateTransformed(tf);
                Arc tempArc = tempCurve as Arc;

                // The arc is rebuilt through its start, end and midpoint, which fix the same
                // circle and extent.
                Arc retArc = Arc.Create(tempArc.Evaluate(0, true), tempArc.Evaluate(1, true), tempArc.Evaluate(0.5, true));
                return retArc;
            }
            else
            {
                // Curves other than Line or Arc give null.
                return null;
            }
        }

        /// <summary>
        /// 将一些主体曲线列表按照首尾相连的方式排序
        /// </summary>
        /// <param name="curveEleList"></param>
        /// <returns></returns>
        public static List<CurveStruct> SortCurveElementList(List<CurveElement> curveEleList, Autodesk.Revit.ApplicationServices.Application app)
        {
            List<Curve> netLines = new List<Curve>();
            curveEleList.ForEach(curveEle => netLines.Add(curveEle.GeometryCurve));

            return null;
        }

        private static void FillCurveStructList(Curve targetNetline, int curveId , bool isSwapStaEnd, XYZ startPoint, XYZ endPoint, List<CurveStruct> curveStructList, Autodesk.Revit.ApplicationServices.Application app)
        {
            // A zero-length curve is recorded as it is, with no direction test.
            if (targetNetline.Length == 0)//扣除线长度为0
            {
                curveStructList.Add(new CurveStruct(curveId, targetNetline));
                return;
            }

            // A curve whose start and end coincide has a zero direction and adds nothing.
            if (! (targetNetline.GetEndPoint(1) - targetNetline.GetEndPoint(0)).Normalize().Equals(XYZ.Zero))//扣除线方向不为0,不能用内涵Equals稳妥
            {
                //如果目标路径线的曲线子线的起始点方向和母线的起始点方向，相当，则判断目标路径线能否接上。
                if ((targetNetline.GetEndPoint(1) - targetNetline.GetEndPoint(0)).Equals(endPoint - startPoint))
                {
                    //若目标路径线的起点正好在母线线的顶点上
                    if (targetNetline.GetEndPoint(isSwapStaEnd ? 1 : 0).Equals(startPoint))
                    {
                        // The chosen end (end 1 when isSwapStaEnd is set, else end 0) already sits
                        // on startPoint, so the curve is stored unchanged.
                        curveStructList.Add(new CurveStruct(curveId, targetNetline));
                    }
                    else if (targetNetline.Evaluate(isSwapStaEnd ? 0.0 : 1.0, true).Equals(startPoint))
                    {
                        // If instead the opposite end sits on startPoint, a straight line between
                        // the two endpoints is built so that it begins at startPoint; if neither
                        // end matches, nothing is added.
                        Line newline = Line.CreateBound(targetNetline.GetEndPoint(isSwapStaEnd ? 0 : 1), targetNetline.GetEndPoint(isSwapStaEnd ? 1 : 0));
                        curveStructList.Add(new CurveStruct(curveId, newline));
                    }
                }
            }
        }
    }
    /// <summary>
    /// As a struct, a CurveStruct is copied on assignment and when read through a List indexer, so
    /// setting CurveID or Curve on such a copy leaves the stored element unchanged.
    /// </summary>
    public struct CurveStruct
    {
        private int curveId;
        private Curve curve;
        public CurveStruct(int eleId, Curve cve)
        {
            this.curveId = eleId;
            this.curve = cve;
        }
        /// <summary>
        /// An id of -1 marks a curve without an id.
        /// </summary>
        public CurveStruct(Curve cve)
            : this(-1, cve)
        {
        }
        /// <summary>
        /// Reads through to the curve on each call; a default CurveStruct has a null curve and
        /// throws here.
        /// </summary>
        public XYZ StarPoint
        {
            get { return curve.GetEndPoint(0); }
        }
        public XYZ EndPoint
        {
            get { return curve.GetEndPoint(1); }
        }
        /// <summary>
        /// 点是否在曲线上（容差为Revit的短曲线容差）
        /// </summary>
        public bool ContainedIn(XYZ point)
        {
            // The test is inclusive: a point exactly at the tolerance counts as on the curve.
            return curve.Distance(point) <= 0.00256026;
        }
        public int CurveID
        {
            get { return curveId; }
            set { curveId = value; }
        }
        public Curve Curve
        {
            get { return curve; }
            set { curve = value; }
        }
    }
}
