namespace JALNENIA.BIM.RevitToolBox
{
    using Autodesk.Revit.DB;
    using Autodesk.Revit.DB.Architecture;
    using Autodesk.Revit.UI;
    using Autodesk.Revit.UI.Selection;
    using Autodesk.Revit.DB.Structure;
    using JALNENIA.BIM.RevitCommonLib;

    /// <summary>
    /// 任意绘制阳台类
    /// </summary>
    public class ArbitraryDrawBalcony
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ArbitraryDrawBalcony"/> class.
        /// </summary>
        public ArbitraryDrawBalcony()
        {

        }
    }
}
