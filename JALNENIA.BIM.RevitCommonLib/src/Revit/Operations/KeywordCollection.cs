using System.Collections.Generic;

namespace JALNENIA.BIM.Revit.Operations
{
    /// <summary>
    /// 一组关键字（类别名称）。
    /// </summary>
    public class KeywordCollection : List<string>
    {
    }
}
