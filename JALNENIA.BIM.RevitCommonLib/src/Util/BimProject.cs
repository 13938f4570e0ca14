using Autodesk.Revit.DB;
using JALNENIA.BIM.RevitCommonLib;

namespace JALNENIA.BIM.Util.Utility
{
    /// <summary>
    /// 当前工作的项目。
    /// </summary>
    public static class BimProject
    {
        /// <summary>
        /// 当前项目的文档。
        /// </summary>
        public static Document Current { get; private set; }

        /// <summary>
        /// 把 Revit 当前活动的文档设为当前项目。
        /// </summary>
        public static void ActiveThis()
        {
            Current = IxreZoApp.UIDoc?.Document;
        }
    }
}
