using Autodesk.Revit.DB;

namespace RevitCommonLib.UI
{
    /// <summary>
    /// 标注时使用的属性。
    /// </summary>
    public static class LoadPropertyControl
    {
        /// <summary>
        /// 公差表在图纸上的位置（标题所在点），默认为图纸原点。
        /// </summary>
        public static XYZ TolerancePosi { get; set; } = XYZ.Zero;
    }
}
