/*
 * Builds the three points of an arrow head from a curve's chord direction, a length and an angle
 * in degrees. The constructor only stores these inputs. GetArrowHead does all the math, writes the
 * results to ArrowLeftPoint, ArrowRightPoint and ArrowCenterPoint, and returns them in that order,
 * so the properties are null until it has run. The points are vectors from the origin: no point of
 * the curve is added to them.
 */
using System;
using Autodesk.Revit.DB;

namespace JALNENIA.BIM.RevitToolBox
{
    internal class ArrowHead
    {
        private XYZ normalUp; // 方向法向量
        private XYZ normalDown;
        // 箭头曲线
        private Curve curve;
        
        // 长度
        private double length;
        
        // 角度
        private double angle;

        // 箭头左点
        private XYZ arrowLeftPoint;

        // 箭头右点
        private XYZ arrowRightPoint;

        // 箭头中点
        private XYZ arrowCenterPoint;

        /// <summary>
        /// Initializes a new instance of the <see cref="ArrowHead"/> class.
        /// </summary>
        /// <param name="curve">绘制箭头的定位曲线</param>
        /// <param name="length">长度</param>
        /// <param name="angle">角度</param>
        public ArrowHead(Curve curve, double length, double angle)
        {
            this.curve = curve;
            this.length = length;
            this.angle = angle;
        }

        /// <summary>
        /// Gets ArrowLeftPoint
        /// </summary>
        public XYZ ArrowLeftPoint
        {
            get { return this.arrowLeftPoint; }
            private set { this.arrowLeftPoint = value; }
        }

        /// <summary>
        /// Gets ArrowRightPoint
        /// </summary>
        public XYZ ArrowRightPoint
        {
            get { return this.arrowRightPoint; }
            private set { this.arrowRightPoint = value; }
        }

        /// <summary>
        /// Gets ArrowCenterPoint
        /// </summary>
        public XYZ ArrowCenterPoint
        {
            get { return this.arrowCenterPoint; }
            private set { this.arrowCenterPoint = value; }
        }

        /// <summary>
        /// 获取箭头头部
        /// </summary>
        /// <returns>返回头部点集</returns>
        public XYZ[] GetArrowHead()
        {
            // 开始绘制箭头
            Autodesk.Revit.DB.XYZ direction = (this.curve.GetEndPoint(1) - this.curve.GetEndPoint(0)).Normalize();
            Autodesk.Revit.DB.XYZ basisZ = XYZ.BasisZ;
            // direction × Z is horizontal and perpendicular to the chord; it is the zero vector if
            // the chord is vertical.
            this.normalUp = direction.CrossProduct(basisZ);
            this.normalDown = normalUp.Negate();
            // Example with angle 30. The left side uses 210°: cos = -0.866 and sin = -0.5, giving
            // 0.866·normalUp - 0.5·Z. The right side uses 150°, giving 0.866·normalUp + 0.5·Z.
            // Both lie in the vertical plane across the chord, mirrored about the horizontal.
            double degreesOfLeft = (180.0 + this.angle) / 180.0 * Math.PI;
            XYZ vectorTotalLeftLine = this.normalDown * Math.Cos(degreesOfLeft) + basisZ * Math.Sin(degreesOfLeft);
            double degreesOfRight = (180.0 - this.angle) / 180.0 * Math.PI;
            XYZ vectorTotalRihtLine = this.normalDown * Math.Cos(degreesOfRight) + basisZ * Math.Sin(degreesOfRight);
            XYZ centerVecUp = direction * Math.Cos(0) + basisZ * Math.Sin(0);
            XYZ centerVecDown = direction * Math.Cos(0) + basisZ * Math.Sin(Math.PI);
            this.ArrowLeftPoint = vectorTotalLeftLine * this.length;
            this.ArrowRightPoint = vectorTotalRihtLine * this.length;
            // sin(π) is about 1e-16, so the centre point is in effect the unit chord direction,
            // not scaled by length.
            this.ArrowCenterPoint = centerVecDown;

            return new XYZ[3] { ArrowLeftPoint, ArrowRightPoint, ArrowCenterPoint };
        }
    }
}
