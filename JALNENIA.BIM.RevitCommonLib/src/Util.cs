/*
 * Small Revit helpers for the active document: get it, draw a detail line, group elements with a
 * prefixed type name, and measure text width with a temporary note. All but the first change the
 * document.
 */
using System.Collections.Generic;
using System.Linq;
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
            // ActiveUIDocument is null when no document is open, and ?. turns that into a null
            // result.
            return commandData.Application.ActiveUIDocument?.Document;
        }

        /// <summary>
        /// 在当前视图中画一条详图线，返回其 Id。须在事务中调用。
        /// </summary>
        public static ElementId CreatLine(Document doc, XYZ start, XYZ end)
        {
            return doc.Create.NewDetailCurve(doc.ActiveView, Line.CreateBound(start, end)).Id;
        }

        /// <summary>
        /// 把元素编成组（当前视图的详图组），组类型名以 groupTypeName 开头；没有元素时返回 null。须在事务中调用。
        /// </summary>
        public static Group CreateGroupAndAttachToActiveView(Document doc, ICollection<ElementId> ids, string groupTypeName)
        {
            if (ids == null || ids.Count == 0) return null;
            Group group = doc.Create.NewGroup(ids);
            // The prefix is put in front of the name Revit generated for the new group type.
            group.GroupType.Name = groupTypeName + group.GroupType.Name;
            return group;
        }

        /// <summary>
        /// 用该文字类型写出 text 时文字注释的宽度：在当前视图中临时建一个注释，量完即删。须在事务中调用。
        /// </summary>
        public static double GetTextNoteWidth(Document doc, ElementId textTypeId, string text)
        {
            TextNote note = TextNote.Create(doc, doc.ActiveView.Id, XYZ.Zero, text, textTypeId);
            double width = note.Width;
            // The note is deleted right after measuring, so it leaves nothing in the view once the
            // transaction commits.
            doc.Delete(note.Id);
            return width;
        }
    }
}
