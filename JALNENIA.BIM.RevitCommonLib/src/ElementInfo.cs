namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 图元信息枚举类。
    /// </summary>
    public enum ElementInfo
    {
        /// <summary>
        /// Values are fixed at 0 to 2. Keep them stable wherever members are stored or cast as
        /// integers.
        /// </summary>
        CategoryName = 0,
        FamilySymbolName = 1,
        FamilyName = 2,
        // The members below are the names Utility.GetStringInfo reads.
        Mark,
        Remark,
        Discipline,
        Family,
        Subtype,
        Category,
        CategoryType,
        Assembly
    }
}
