namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 图元类别的种类，LZElementIO 的类筛选器据此排除该种类之外的图元类。
    /// </summary>
    public enum ViewTypeCategories
    {
        /// <summary>模型类别（墙、楼板、族实例等可绘制的模型图元）</summary>
        ModelCategories
    }
}
