namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 坐标轴
    /// </summary>
    public enum Axis
    {
        X,
        Y,
        Z
    }
}
