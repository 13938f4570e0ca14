using System;
using System.Runtime.CompilerServices;
using Autodesk.Revit.DB;
namespace JALNENIA.BIM.RevitCommonLib.Tool
{
    public static class LzMathTool
    {
        /// <summary>
        /// Default tolerance for doubleEqual; the ordering comparisons below use 10^-defaultPre
        /// instead.
        /// </summary>
        public const double PRECISION = 1e-10;
        public const double PRECISION_EN3 = 0.001;
        public const double PRECISION_EN2 = 0.01;

        /// <summary>
        /// Angle from vector1 to vector2 in radians, up to 2π: equal directions and zero-length
        /// vectors give 0, and opposite ones give π.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static double LzAngelTo(this XYZ vector1, XYZ vector2) 
		{
            double dAngel = vector1.AngleTo(vector2);

            double dByAngle = 90;

            if (vector1.Normalize().IsAlmostEqualTo(vector2.Normalize())) 
			{
                return 0.0;
            }

            else if (vector1.GetLength().doubleEqual(0) || vector2.GetLength().doubleEqual(0))
            {
                return 0.0;
            }
            else if (vector1.Normalize().IsAlmostEqualTo(vector2.Normalize().Negate()))
            {
                return Math.PI;
            }

            // Only the XY direction of vector2 matters here: when its planar angle exceeds 90
            // degrees, the result becomes 2π minus the unsigned angle. Example: vector1 along X
            // and vector2 (-1, 1, 0) give 135 degrees, reported as 225.
            dByAngle = line_angle(0, 0, vector2.Normalize().X, vector2.Normalize().Y);
            dByAngle = r2d(dByAngle);
            if (dByAngle > 90.0)
            {
                dAngel = 2 * Math.PI - dAngel;
            }
            


            return dAngel;
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static double line_angle(double x0, double y0, double x1, double y1)
        {
            return polar(x1 - x0, y1 - y0, 1);
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static double r2d(double dVal)
        {
            return (180.0 / Math.PI) * (dVal);
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static double d2r(double dVal)
        {
            return (Math.PI / 180.0) * (dVal);
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static double dist(double x1, double y1, double x2, double y2)
        {
            return hypot(x2 - x1, y2 - y1);
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static double hypot(double a, double b)
        {
            return Math.Sqrt(a * a + b * b);
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static void Rotate(double dX, double dY, double dAlfa, double dBaseX, double dBaseY, ref double dX0, ref double dY0)
        {
            // The rotation is by -dAlfa, clockwise about the base point. Example: (1, 0) about the
            // origin with dAlfa π/2 becomes (0, -1).
            double dCos = Math.Cos(-dAlfa);
            double dSin = Math.Sin(-dAlfa);

            double x0 = (dX - dBaseX) * dCos - (dY - dBaseY) * dSin + dBaseX;
            double y0 = (dX - dBaseX) * dSin + (dY - dBaseY) * dCos + dBaseY;

            dX0 = x0;
            dY0 = y0;
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static void Rotate(double dX, double dY, double dAlfa, ref double dX0, ref double dY0)
        {
            double dCos = Math.Cos(-dAlfa);
			double dSin = Math.Sin(-dAlfa);
			
			double x0 = dX * dCos - dY * dSin;
			double y0 = dX * dSin + dY * dCos;
			
			dX0 = x0;
			dY0 = y0;
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static void Swap(ref double a, ref double b)
        {
            double c = a; a = b; b = c;
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static void Swap(ref float a, ref float b)
        {
            float c = a; a = b; b = c;
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static void Swap(ref int a, ref int b)
        {
            int c = a; a = b; b = c;
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private static double polar(double x, double y, int type)
        {
            double _angle = Math.Atan2(y, x);
            // type 0 maps atan2 into [0, 2π); any other type keeps (-π, π]. line_angle passes 1,
            // so it gets the signed range.
            if (type == 0)
                if (_angle >= 0)
                    return _angle;
                else
                    return 2 * Math.PI + _angle;
            else
                return _angle;
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static bool doubleEqual(this double d1, double d2)
        {
            return d1.doubleEqual(d2, PRECISION);
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static bool doubleEqual(this double d1, double d2, double dPrecision)
        {
            return Math.Abs(d1 - d2) <= dPrecision;
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static bool doubleNotEqual(this double d1, double d2, double dPrecision)
        {
            return Math.Abs(d1 - d2) > dPrecision;
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static bool GreaterlThan(this double d1, double d2, int defaultPre = 7)
        {
            // True only when d1 exceeds d2 by at least 10^-defaultPre. Example: with the default
            // 7, 1.00000005 is not greater than 1.
            double temp = d1 - d2;
            if (temp < 0)
            {
                return false;
            }
            if (temp == 0)
            {
                return false;
            }
            if (temp < (1.0 / Math.Pow(10.0, defaultPre)))
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static bool SmallerThan(this double d1, double d2, int defaultPre = 7)
        {
            return d2.GreaterlThan(d1, defaultPre);
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static bool GreaterEqualThan(this double d1, double d2, int defaultPre = 7)
        {
            // Equality here uses PRECISION (1e-10), not defaultPre.
            if (d2.doubleEqual(d1))
            {
                return true;
            }
            else
            {
                return d1.GreaterlThan(d2, defaultPre);
            }
        }


        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static bool SmallerEqualThan(this double d1, double d2, int defaultPre = 7)
        {
            return d2.GreaterEqualThan(d1, defaultPre);
        }

    }
}
