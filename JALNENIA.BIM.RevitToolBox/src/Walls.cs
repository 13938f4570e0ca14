using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace JALNENIA.BIM.RevitApplication.CommonFunction
{
    /// <summary>
    /// 墙的集合
    /// </summary>
    public class Walls : List<Wall>
    {
    }
}
