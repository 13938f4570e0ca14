/*
 * Equality comparers for Revit grids and AxisEquation objects, used by LINQ set operations such as
 * Distinct or Except. Both return a constant hash code, so every pair lands in the same bucket and
 * Equals alone decides: IsSame for grids and matching UniqueID for axis equations.
 */
using System.Collections.Generic;

using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.ApplicationServices;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 轴网比较器
    /// </summary>
    public class GridCopmpare : IEqualityComparer<Autodesk.Revit.DB.Grid>
    {
        public bool Equals(Autodesk.Revit.DB.Grid x, Autodesk.Revit.DB.Grid y)
        {
            return x.IsSame(y);       //判断两个轴网是否一致
        }
        public int GetHashCode(Autodesk.Revit.DB.Grid obj)
        {
            return 1;
        }
    }

    /// <summary>
    /// 轴网比较器2
    /// </summary>
    public class AxisEquationCompare : IEqualityComparer<AxisEquation>
    {
        public bool Equals(AxisEquation x, AxisEquation y)
        {
            return x.UniqueID == y.UniqueID;  //判断两个轴网的ID是否一致
        }
        public int GetHashCode(AxisEquation obj)
        {
            return 1;
        }
    }

}
