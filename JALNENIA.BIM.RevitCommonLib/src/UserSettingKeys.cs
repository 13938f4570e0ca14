namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 用户设置项
    /// </summary>
    public enum UserSettingKeys
    {
        /// <summary>
        /// 是否载入插件自带的套管族
        /// </summary>
        IsLoadDefaultFam,
        /// <summary>
        /// 自带族是否用钢板套管族(否则用开洞套管族)
        /// </summary>
        IsUseSteelPlate,
        /// <summary>
        /// 是否按类型名称使用项目中用户的开洞套管族
        /// </summary>
        IsUserDefaultFam
    }
}
