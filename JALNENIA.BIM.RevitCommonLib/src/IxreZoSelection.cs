/*
 * Returns the active view and lets the user pick a point on an element through a selection filter.
 * The picked element Id and the global point come back together. A cancel is turned into the
 * invalid Id.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using JALNENIA.BIM.RevitCommonLib.Getter;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 视图与图元拾取。
    /// </summary>
    public static class IxreZoSelection
    {
        /// <summary>
        /// 当前活动视图。
        /// </summary>
        public static View GetActiveView(UIDocument uidoc)
        {
            return uidoc.ActiveView;
        }

        /// <summary>
        /// 按规则在图元上拾取一点，返回拾取的图元；用户取消时返回InvalidElementId，点为null。
        /// </summary>
        public static ElementId LzSelEleByPointOnElement(UIDocument uidoc, out XYZ point, LzSelectionPass pass)
        {
            // Assigned first so the out parameter is defined on the cancel path too.
            point = null;
            try
            {
                // The pass filter decides which elements and references may be picked. The call
                // blocks until the user picks or cancels.
                Reference reference = uidoc.Selection.PickObject(ObjectType.PointOnElement, pass, "请在图元上拾取一点");
                point = reference.GlobalPoint;
                return reference.ElementId;
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
                return ElementId.InvalidElementId;
            }
        }
    }
}
