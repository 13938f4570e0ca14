using System;

namespace JALNENIA.BIM.RevitCommonLib
{
    // 数学运算相关类
	public static class MathTool
	{
		// 预设精度数值
		public const double PRECISION = 0.0000000001;
        public const double PRECISION_EN3 = 0.001;
        public const double PRECISION_EN2 = 0.01;

        // 计算两点之间直线角度
		public static double line_angle(double x0, double y0, double x1, double y1)
		{
			// Angle of the vector from (x0, y0) to (x1, y1), as returned by polar with type 0.
			return MathTool.polar(x1 - x0, y1 - y0, 0);
		}

		// 弧度转角度
		public static double r2d(double dVal)
		{
			// The factor is 180 / π; for example, π gives 180.
			return dVal * 57.295779513082323;
		}

		// 角度转弧度
		public static double d2r(double dVal)
		{
			// The factor is π / 180; for example, 90 gives π / 2.
			return dVal * 0.017453292519943295;
		}

		// 平面内两点计算距离
		public static double dist(double x1, double y1, double x2, double y2)
		{
			return Math.Sqrt(Math.Pow(x2 - x1, 2.0) + Math.Pow(y2 - y1, 2.0));
		}

		// 勾股定理
		public static double hypot(double a, double b)
		{
			return Math.Sqrt(Math.Abs(Math.Pow(a, 2.0) + Math.Pow(b, 2.0)));
		}

		// 围绕中心点旋转
		public static void Rotate(double dX, double dY, double dAlfa, double dBaseX, double dBaseY, ref double dX0, ref double dY0)
		{
			// dAlfa is in radians, and positive values turn counterclockwise about the base point.
			// Example: (1, 0) turned by π/2 about the origin gives (0, 1).
			dX -= dBaseX;
			dY -= dBaseY;
			dX0 = dX * Math.Cos(dAlfa) - dY * Math.Sin(dAlfa) + dBaseX;
			dY0 = dY * Math.Cos(dAlfa) + dX * Math.Sin(dAlfa) + dBaseY;
		}

		// 围绕原点旋转
		public static void Rotate(double dX, double dY, double dAlfa, ref double dX0, ref double dY0)   
		{
			double dBaseX = 0.0;
			double dBaseY = 0.0;
			MathTool.Rotate(dX, dY, dAlfa, dBaseX, dBaseY, ref dX0, ref dY0);
		}

		// 交换数值
		public static void Swap(ref double a, ref double b)
		{
			double temp = a;
			a = b;
			b = temp;
		}

		//交换数值
		public static void Swap(ref float a, ref float b)
		{
			float temp = a;
			a = b;
			b = temp;
		}

		//交换数值
		public static void Swap(ref int a, ref int b)
		{
			int temp = a;
			a = b;
			b = temp;
		}

        private static double polar(double x, double y, int type)
        {
            
            const double pi = Math.PI;

            const double ang1 = 0 * pi / 180;
            const double ang2 = 90 * pi / 180;
            const double ang3 = 180 * pi / 180;
            const double ang4 = 270 * pi / 180;

            const double piDef = 2 * pi;

            // When x is 0 and y is not, y / x is an infinity and Atan gives ±π/2. When both are 0,
            // the result is NaN.
            double ang = Math.Atan(y / x);
            double angCalc;
            double res = 0;

            // x > 0 with y > 0, and any case with a zero coordinate, fall to the last branch.
            // Example: (1, 1) gives |π/4 − 3π/2| = 5π/4.
            if (x < 0 && y > 0)
                angCalc = ang - ang1;

            else if (x < 0 && y < 0)
                angCalc = ang - ang2;

            else if (x > 0 && y < 0)
                angCalc = ang - ang3;

            else
                angCalc = ang - ang4;

            // Only type 0 is handled; any other type returns 0.
            if (type == 0)
            {
                res = Math.Abs(angCalc);
            }
            
            return res;
        }

		// 两个双精度浮点型相等
        public static bool doubleEqual(this double d1,double d2)
        {
           return  doubleEqual(d1, d2, PRECISION);
        }

        // 两个双精度浮点型相等
        public static bool doubleEqual(this double d1, double d2, double dPrecision)
        {
            // The comparison is strict, so a difference exactly equal to dPrecision counts as
            // unequal.
            if (Math.Abs(d1 - d2) < dPrecision)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 两个双精度浮点型是否不相等
        /// </summary>
        /// <param name="d1"></param>
        /// <param name="d2"></param>
        /// <param name="dPrecision"></param>
        /// <returns></returns>
        public static bool doubleNotEqual(this double d1, double d2, double dPrecision)
        {
            bool isDoubleEqual = d1.doubleEqual(d2, dPrecision);
            return !isDoubleEqual;
        }

        /// <summary>
        /// 大于等于
        /// </summary>
        /// <param name="d1"></param>
        /// <param name="d2"></param>
        /// <returns></returns>
        public static bool GreaterEqualThan(this double d1, double d2, int defaultPre = 7)
        {
            // Values within PRECISION count as equal and pass the test.
            if (d1.doubleEqual(d2)) { return true; }

            if (d1 > d2) { return true; }

            if (Math.Round(d1 - d2, defaultPre) > 0) { return true; }

            return false;
        }

        /// <summary>
        /// 小于等于
        /// </summary>
        /// <param name="d1"></param>
        /// <param name="d2"></param>
        /// <returns></returns>
        public static bool SmallerEqualThan(this double d1, double d2, int defaultPre = 7)
        {
            // Uses the same PRECISION tolerance as GreaterEqualThan; otherwise it is a plain
            // less-than.
            bool isdoubleEqual = d1.doubleEqual(d2);
            if (isdoubleEqual) { return true; }

            bool isLessThan = d1 < d2;
            if (isLessThan) { return true; }

            return false;
        }
	}
}
