using System;

using Autodesk.Revit.DB;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// A reference type with public mutable fields, so two variables holding the same XYPoint see
    /// each other's changes.
    /// </summary>
    public class XYPoint
    {
        public double X;

        public double Y;

        [System.Runtime.CompilerServices.MethodImplAttribute(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public XYPoint(double x, double y)
        {
            throw new System.ApplicationException();
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public XYPoint(XYPoint xy)
        {
            throw new System.ApplicationException();
        }
    }
}
