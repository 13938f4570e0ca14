namespace JALNENIA.BIM.RevitCommonLib
{
    public interface ISettingNameOperation
    {
        string SettingName { get; set; }
        /// <summary>
        /// Prefix and SettingCount are read-only. Only SettingName has a setter.
        /// </summary>
        string Prefix { get; }
        int SettingCount { get; }
        /// <summary>
        /// Both return bool, so callers check the result.
        /// </summary>
        bool Rename(string name);
        bool SaveAs(string newName);
    }
}
