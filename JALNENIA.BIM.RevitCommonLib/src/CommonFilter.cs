/*
 * Wraps an ElementFilter given at construction and exposes it read-only.
 */
using Autodesk.Revit.DB;

namespace LEE.Util
{
    /// <summary>
    /// 一个命名的过滤器。
    /// </summary>
    public class CommonFilter
    {
        public CommonFilter(ElementFilter filter)
        {
            Filter = filter;
        }

        public ElementFilter Filter { get; }
    }
}
