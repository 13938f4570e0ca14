namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// Revit版本号
    /// </summary>
    public enum VersionNo
    {
        v2018
    }
}
