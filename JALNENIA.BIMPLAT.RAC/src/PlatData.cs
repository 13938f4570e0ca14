namespace JALNENIA.BIMPLAT.RAC
{
    /// <summary>
    /// 平台数据
    /// </summary>
    public static class PlatData
    {
        /// <summary>
        /// 平台界面信息在注册表中的位置 (under HKEY_CURRENT_USER)
        /// </summary>
        public static string GetRegistryLocUiPath()
        {
            return @"Software\JALNENIA\BIMPLAT\LocUI";
        }
    }
}
