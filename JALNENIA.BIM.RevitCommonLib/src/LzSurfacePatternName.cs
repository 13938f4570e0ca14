namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 表面填充图案名称。
    /// </summary>
    public enum LzSurfacePatternName
    {
        /// <summary>实体填充（中文版"&lt;实体填充&gt;"，英文版"&lt;Solid fill&gt;"）</summary>
        Solid
    }
}
