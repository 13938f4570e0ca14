/*
 * Keeps a running 2D coordinate range. AddPoint stores each point and widens Min and Max on each
 * axis, and GetCenter returns the midpoint between them.
 */
using System;
using System.Collections.Generic;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 简单 盘床箱子。 2D坐标范围。
    /// 包括：最大坐标、最小坐标、中点、添加坐标。
    /// </summary>
    public class BoundaryBox2D
    {
        List<XYPoint> points;
        /// <summary>
        /// Min and Max stay null until the first AddPoint, so GetCenter needs at least one point
        /// added first.
        /// </summary>
        public XYPoint Max { get; private set; }
        public XYPoint Min { get; private set; }

        public void AddPoint(XYPoint xy)
        {
            points.Add(xy);
            // Min and Max track the smallest and largest coordinate on each axis separately.
            Min = Min == null ? new XYPoint(xy) : new XYPoint(Math.Min(Min.X, xy.X), Math.Min(Min.Y, xy.Y));
            // The new point is copied, so changing the caller's XYPoint later does not move Min or
            // Max.
            Max = Max == null ? new XYPoint(xy) : new XYPoint(Math.Max(Max.X, xy.X), Math.Max(Max.Y, xy.Y));
        }

        /// <summary>
        /// 得到中点
        /// </summary>
        /// <returns></returns>
        public XYPoint GetCenter()
        {
            // Half the span on each axis is added to the minimum. For example, Min (1,2) and Max
            // (5,8) give (4/2+1, 6/2+2) = (3,5).
            return new XYPoint(
                Math.Abs(Max.X - Min.X) / 2 + Min.X,
                Math.Abs(Max.Y - Min.Y) / 2 + Min.Y);
        }

        public BoundaryBox2D()
        {
            // Only the list is created here; Min and Max are left null.
            points = new List<XYPoint>();
        }
    }

    /// <summary>
    /// 平面点坐标。X、Y
    /// </summary>
    public class XYPoint
    {
        public double X;
        public double Y;
        
        public XYPoint(double x, double y)
        {
            X = x; Y = y;
        }

        public XYPoint(XYPoint xy)
        {
            X = xy.X; Y = xy.Y;
        }
    }
}
