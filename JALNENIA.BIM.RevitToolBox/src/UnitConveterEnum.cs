namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 单位换算方式
    /// </summary>
    public enum UnitConveterEnum
    {
        MillimeterToFoot
    }
}
