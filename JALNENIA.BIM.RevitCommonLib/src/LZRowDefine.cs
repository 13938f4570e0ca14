namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// Declares no members, so instances carry no row data.
    /// </summary>
    public class LZRowDefine
    {
    }
}
