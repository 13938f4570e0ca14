namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 图纸视图：只作为可绘制图元筛选中被排除的类型出现，没有图元属于此类。
    /// </summary>
    public class DrawingSheetView
    {
    }
}
