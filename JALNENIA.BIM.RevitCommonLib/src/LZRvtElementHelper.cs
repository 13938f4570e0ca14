/*
 * Column names shared by all tables. They are kept as constants so every place spells them the
 * same way.
 */
namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 表格中构件公共列的列名。
    /// </summary>
    public static class LZRvtElementHelper
    {
        public const string LZBIM_LongSID = "LZBIM_LongSID";
        public const string LZBIM_CatName = "LZBIM_CatName";
        public const string LZBIM_Floor = "LZBIM_Floor";
        public const string LZBIM_FloorUp = "LZBIM_FloorUp";
        public const string LZBIM_FloorDown = "LZBIM_FloorDown";
    }
}
