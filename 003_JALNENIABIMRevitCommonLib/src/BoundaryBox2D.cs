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
        public XYPoint Max { get; private set; }
        public XYPoint Min { get; private set; }

        public void AddPoint(XYPoint xy)
        {
            points.Add(xy);
            // Min changes only when the new point is at or below it on both axes, so for scattered
            // points this is not a true bounding box. For example, after (0,5), adding (5,0)
            // leaves Min unchanged.
            if (Min == null || (xy.X <= Min.X && xy.Y <= Min.Y)) { Min = xy; }
            if (Max == null || (xy.X >= Max.X && xy.Y >= Max.Y)) { Max = xy; } 
        }

        /// <summary>
        /// 得到中点
        /// </summary>
        /// <returns></returns>
        public XYPoint GetCenter()
        {
            // Throws if no point has been added, because Max and Min are then null.
            return new XYPoint(
                Math.Abs(Max.X - Min.X) / 2 + Min.X,
                Math.Abs(Max.Y - Min.Y) / 2 + Min.Y);
        }

        public BoundaryBox2D()
        {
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
