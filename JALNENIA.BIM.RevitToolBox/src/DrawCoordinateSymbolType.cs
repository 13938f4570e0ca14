/*
 * Lists five coordinate symbol drawing modes, numbered 0 to 4 in declaration order.
 */
namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 坐标符号的绘制方式
    /// </summary>
    public enum DrawCoordinateSymbolType
    {
        CoorDination,
        SwitchCommon,
        oneTo150,
        oneTo750,
        Other
    }
}
