/*
 * Holds what placing one mark needs, an insertion point and the element it refers to, plus the
 * enum of marking manners.
 */
using JALNENIA.BIM.RevitCommonLib;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.DB.Structure;
using System.Windows.Forms;




namespace JALNENIA.BIM.RevitToolBox
{
    public struct MarkRequireStruct
    {
        public XYZ MarkLocation;//委托的插入点

        public Element MarkElement;
    }
    public enum MarkManner
    {
        /// <summary>
        /// Explicit 0; later members follow in order, so WallCenter is 4.
        /// </summary>
        AllAndContinue = 0,//全楼连贯
        TheContinue,//本层连贯
        TheAll,//本层全部
        WallFace,//墙的表面
        WallCenter,//墙的中心离均布
    }
}
