using System;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 一元二次方程 a·t² + b·t + c = 0
    /// </summary>
    public static class QuadraticEquations
    {
        /// <summary>
        /// 求根: t1 is the root with +√, t2 with −√; a linear equation (a = 0) gives its root twice, and no real root gives NaN.
        /// </summary>
        public static void GetQuadraticEquationRoots(double a, double b, double c, out double t1, out double t2)
        {
            if (a == 0)
            {
                t1 = t2 = -c / b;
                return;
            }
            double root = Math.Sqrt(b * b - 4 * a * c);
            t1 = (-b + root) / (2 * a);
            t2 = (-b - root) / (2 * a);
        }
    }
}
