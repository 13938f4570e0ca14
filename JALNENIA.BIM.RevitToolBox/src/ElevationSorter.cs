/*
 * Comparer that orders levels by elevation, ascending or descending as chosen at construction.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 按标高排序：descending为false时由低到高
    /// </summary>
    public class ElevationSorter<T> : IComparer<T> where T : Level
    {
        private readonly bool m_descending;

        public ElevationSorter(bool descending)
        {
            m_descending = descending;
        }

        public int Compare(T x, T y)
        {
            int result = x.Elevation.CompareTo(y.Elevation);
            // Negating flips the order: elevations 0 and 3 give -1 ascending and 1 descending.
            return m_descending ? -result : result;
        }
    }
}
