using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace JALNENIA.BIM.Revit.Operations
{
    /// <summary>
    /// 一组预留洞。
    /// </summary>
    public class OpeningCollection : List<Opening>
    {
    }
}
