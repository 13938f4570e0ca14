using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 通用工具。
    /// </summary>
    public static class Util
    {
        /// <summary>
        /// 当前文档；没有打开的文档时为 null。
        /// </summary>
        public static Document GetCurrentDocument(ExternalCommandData commandData)
        {
            return commandData.Application.ActiveUIDocument?.Document;
        }

        /// <summary>
        /// 在当前视图中画一条详图线。
        /// </summary>
        public static ElementId CreatLine(Document doc, XYZ start, XYZ end)
        {
            return doc.Create.NewDetailCurve(doc.ActiveView, Line.CreateBound(start, end)).Id;
        }

        /// <summary>
        /// 文字用给定的文字类型写在当前视图中的宽度（模型单位）。
        /// </summary>
        public static double GetTextNoteWidth(Document doc, ElementId textTypeId, string text)
        {
            Element type = doc.GetElement(textTypeId);
            double oneWord = type.get_Parameter(BuiltInParameter.TEXT_SIZE).AsDouble() * type.get_Parameter(BuiltInParameter.TEXT_WIDTH_SCALE).AsDouble();
            return oneWord * LZString.CaculateLength(text) * doc.ActiveView.Scale;
        }
    }
}
