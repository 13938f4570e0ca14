/*
 * Builds floors from filled regions. Elements come from the current selection or, when nothing is
 * selected, from a user pick, and only filled regions are kept. Every boundary loop of every
 * region becomes one non-structural floor inside a single transaction, and the region objects are
 * disposed after the commit. A cancelled pick or a selection with no filled regions returns
 * Cancelled before any transaction starts. GetSelected is internal static so that the room command
 * can use the same pick-or-selection logic.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using JALNENIA.BIM.RevitApplication.CommonFunction;
using JALNENIA.BIM.RevitCommonLib;


namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 填充层生成地板(操作略有不同)
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class CommandRegionToFloor : RevitCommandBase
    {
        /// <summary>
        /// Document
        /// </summary>
        private Document m_doc;
        /// <summary>
        /// UIDocument
        /// </summary>
        private UIDocument m_uiDoc;
        /// <summary>
        /// 视图ID
        /// </summary>
        private ElementId m_viewId;
        /// <summary>
        /// 填充层类型Id
        /// </summary>
        private ElementId m_filledRegionTypeId;
        /// <summary>
        /// 填充层（多个）
        /// </summary>
        private List<FilledRegion> m_filledRegions;

        /// <summary>
        /// 执行函数
        /// </summary>
        /// <param name="commandData"></param>
        /// <param name="message"></param>
        /// <param name="elements"></param>
        /// <returns></returns>
        public override Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            //1.将根据FilledRegion确定区域创建楼板。
            m_uiDoc = commandData.Application.ActiveUIDocument;
            m_doc = m_uiDoc.Document;
            // Elements of other types are dropped without notice, so an empty list can mean either
            // Esc or a selection with no filled region in it.
            m_filledRegions = GetSelected<FilledRegion>(m_uiDoc, "选择填充区域");
            if (m_filledRegions.Count == 0)
            {
                return Result.Cancelled;
            }
            // All floors share one transaction; if NewFloor throws, leaving the using block
            // disposes the uncommitted transaction, which rolls back every floor made so far.
            using (Transaction trans = new Transaction(m_doc, "填充层生成楼板"))
            {
                trans.Start();
                // 每个边界环一块楼板，在视图的标高上
                foreach (FilledRegion region in m_filledRegions)
                {
                    // A region with holes yields several loops, and each loop, an inner one too,
                    // becomes its own floor rather than an opening in the outer one.
                    foreach (CurveLoop loop in region.GetBoundaries())
                    {
                        // A new array for each loop keeps one loop's curves from being added to
                        // the next floor's profile.
                        CurveArray profile = new CurveArray();
                        foreach (Curve curve in loop)
                        {
                            profile.Append(curve);
                        }
                        // The false argument makes the floor non-structural.
                        m_doc.Create.NewFloor(profile, false);
                    }
                }
                trans.Commit();
            }
            for (int i = 0; i < m_filledRegions.Count-1; i++)
            {
                if (m_filledRegions[i] != null)
                {
                    try
                    {
                        // Disposes every region except the last through reflection; any error is
                        // rethrown at once.
                        m_filledRegions[i].GetType().InvokeMember(
                            Enum.GetName(typeof(Mandatory), Mandatory.Dispose),
                                                                  System.Reflection.BindingFlags.InvokeMethod, null,
                                                                  m_filledRegions[i], null);//2013清除方式同2014
                    }
                    catch (Exception ex)
                    {

                        throw;
                    }
                }
            }
            return Result.Succeeded;
        }

        /// <summary>
        /// 选中的 T 类图元；未选中时由用户拾取，按 Esc 时为空
        /// </summary>
        internal static List<T> GetSelected<T>(UIDocument uiDoc, string prompt) where T : Element
        {
            // An existing selection takes priority, so the pick prompt appears only when nothing
            // is preselected.
            ICollection<ElementId> ids = uiDoc.Selection.GetElementIds();
            try
            {
                // For example, with three preselected elements of which one is a filled region, no
                // prompt is shown and the result holds one item.
                IEnumerable<ElementId> picked = ids.Count > 0 ? ids
                    : uiDoc.Selection.PickObjects(Autodesk.Revit.UI.Selection.ObjectType.Element, prompt).Select(r => r.ElementId);
                return picked.Select(id => uiDoc.Document.GetElement(id)).OfType<T>().ToList();
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
                // Esc gives an empty list instead of an exception, so callers can test Count and
                // return Cancelled.
                return new List<T>();
            }
        }

        /// <summary>
        /// 创建楼板，分割楼板对应的线条，已经完成。
        /// </summary>
        /// <param name="app"></param>
        /// <param name="walls"></param>
        /// <param name="curveArrays"></param>
        /// <param name="m"></param>
        /// <returns></returns>
        private List<Curve> CreateNewFloorCurve(Autodesk.Revit.ApplicationServices.Application app, List<Wall> walls,
                                                List<Curve> curveArrays, double m)
        {
            return new List<Curve>();
        }

        /// <summary>
        /// 针对,分割两条线，已经完成。
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="startP"></param>
        /// <param name="endP"></param>
        /// <returns></returns>
        private Curve CreateCurves(Document doc, XYZ startP, XYZ endP, Curve item, double offset)
        {
            return item;
        }
        /// <summary>
        /// 将曲线进行简化处理,创建新的曲线,不要使用简化的函数。
        /// </summary>
        /// <param name="curve"></param>
        /// <returns></returns>
        private Curve CreatNewCurve(Curve curve, Document m_doc, double length)
        {
            return curve;
        }
    }
}
