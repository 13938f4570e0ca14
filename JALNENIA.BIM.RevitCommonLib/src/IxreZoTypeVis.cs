/*
 * Display names for load elements, which have no category name of their own.
 */
namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 没有类别的图元的显示名称。
    /// </summary>
    public static class IxreZoTypeVis
    {
        public const string PointLoad = "点荷载";
        public const string AreaLoad = "面荷载";
        public const string LineLoad = "线荷载";
    }
}
