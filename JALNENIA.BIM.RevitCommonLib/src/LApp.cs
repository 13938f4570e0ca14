using Autodesk.Revit.UI;

namespace LBase
{
    /// <summary>
    /// 当前的 Revit 应用（由命令在执行时设置）。
    /// </summary>
    public static class LApp
    {
        public static UIApplication UIApp { get; set; }
    }
}
