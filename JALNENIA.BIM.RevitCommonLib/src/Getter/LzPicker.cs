/*
 * Wraps a UIDocument's Selection calls so commands can pick elements, points and boxes with a
 * prompt and an optional filter. Most methods pass straight through and return what Revit returns,
 * and all of them work on the document given at construction.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;

namespace JALNENIA.BIM.RevitCommonLib.Getter
{
    /// <summary>
    /// 选择封装：点选、多选、框选图元，选点、框选范围。用户取消时抛出 Revit 的 OperationCanceledException。
    /// </summary>
    public class LzPicker
    {
        public LzPicker(UIDocument uidoc)
        {
            this.UIDoc = uidoc;
        }

        public UIDocument UIDoc { get; private set; }

        /// <summary>
        /// 矩形框选通过过滤器的图元
        /// </summary>
        public IList<Reference> RectElements(string tips, ISelectionFilter filter)
        {
            List<Reference> references = new List<Reference>();
            // PickElementsByRectangle yields elements rather than references, so each one is
            // wrapped in a new Reference. Revit applies the filter while the user drags the
            // rectangle.
            foreach (Element element in this.UIDoc.Selection.PickElementsByRectangle(filter, tips))
            {
                references.Add(new Reference(element));
            }
            return references;
        }

        /// <summary>
        /// 单选图元
        /// </summary>
        public Reference PickElement(string tips, ISelectionFilter filter)
        {
            return this.PickObject(ObjectType.Element, filter, tips);
        }

        /// <summary>
        /// 单选图元，并返回点选的位置
        /// </summary>
        public Reference PickElement(string tips, ISelectionFilter filter, out XYZ point)
        {
            // PointOnElement is used instead of Element so that the returned reference carries
            // GlobalPoint, the location the user clicked on the element.
            Reference reference = this.PickObject(ObjectType.PointOnElement, filter, tips);
            point = reference.GlobalPoint;
            return reference;
        }

        /// <summary>
        /// 多选图元
        /// </summary>
        public IList<Reference> PickElements(string tips, ISelectionFilter filter)
        {
            return this.UIDoc.Selection.PickObjects(ObjectType.Element, filter, tips);
        }

        /// <summary>
        /// Shared by both PickElement overloads. The prompt moves to the last position to match
        /// Revit's argument order.
        /// </summary>
        public Reference PickObject(ObjectType objectType, ISelectionFilter filter, string tips)
        {
            return this.UIDoc.Selection.PickObject(objectType, filter, tips);
        }

        public XYZ PickPoint(string tips)
        {
            return this.UIDoc.Selection.PickPoint(tips);
        }

        /// <summary>
        /// The snap types restrict which snaps Revit offers while the point is picked.
        /// </summary>
        public XYZ PickPoint(string tips, ObjectSnapTypes snap)
        {
            return this.UIDoc.Selection.PickPoint(snap, tips);
        }

        /// <summary>
        /// 框选范围：Enclosing 返回最小、最大角点，Directional 按拖动顺序返回两角点
        /// </summary>
        public void PickBox(PickBoxStyle style, string tips, out XYZ first, out XYZ second)
        {
            // The box's Min and Max go out unchanged as first and second.
            PickedBox box = this.UIDoc.Selection.PickBox(style, tips);
            first = box.Min;
            second = box.Max;
        }
    }
}
