/*
 * Builds floors from selected detail lines. CreateFloor gets the straight and arc curves through
 * CreateNewCurves and orders them with Tools.SortBoundCurves. It then splits the ordered list into
 * separate loops wherever one curve does not start at the previous curve's end, turns each loop
 * into a CurveArray and creates one floor per loop in a single transaction. Finally it selects the
 * new floors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.Attributes;
using JALNENIA.BIM.RevitApplication.CommonFunction;
using JALNENIA.BIMPLAT.GeometryMath2D;
using JALNENIA.BIM.RevitCommonLib;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 线条生成楼板
    /// </summary>
    [Autodesk.Revit.Attributes.Transaction(Autodesk.Revit.Attributes.TransactionMode.Manual)]
    public partial class CommandLineToFloor : RevitCommandBase
    {
        /// <summary>
        /// 选中的所有详图线
        /// </summary>
        private List<Element> m_curveEleList;
        /// <summary>
        /// 选中的所有排序去重后的详图线
        /// </summary>
        private List<Curve> m_rvtCurves;
        /// <summary>
        /// 用于创建楼板所有边线（可能是一个或多个列表）
        /// </summary>
        private List<Curve> m_singleRound;
        /// <summary>
        /// 视图Id
        /// </summary>
        private ElementId m_viewId;
        /// <summary>
        /// 填充层Id
        /// </summary>
        private ElementId m_filledRegionTypeId;
        /// <summary>
        /// 用于创建填充层(多条)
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
            // An exception rethrown by CreateFloor leaves Execute unhandled, so Succeeded is
            // returned only when floor creation did not throw.
            this.CreateFloor(commandData.Application); 
            return Result.Succeeded;
        }

        /// <summary>
        /// 创建楼板
        /// </summary>
        /// <param name="uiApp"></param>
        private void CreateFloor(UIApplication uiApp)
        {
            #region 挑选符合条件（只有直线，弧）的详图线
            m_rvtCurves = this.CreateNewCurves(uiApp.ActiveUIDocument.Document);
            #endregion
            m_singleRound = new List<Curve>();

            try
            {
                // The curves must arrive here in end-to-start order, because
                // GetMultiBoundarySegments splits loops only by comparing consecutive endpoints.
                m_singleRound = Tools.SortBoundCurves(uiApp.Application, m_rvtCurves);

                List<List<CSegment2D>> segmentsList = this.GetMultiBoundarySegments(m_singleRound);

                // RevitTools.dDistance is passed as n, which CreateFloorProfile uses to scale each
                // arc's normalised angle.
                var eleSet = CreateFloors(
                    uiApp.ActiveUIDocument.Document,
                    segmentsList,
                    RevitTools.dDistance);

                // A null result means CreateFloors failed before or while running its transaction;
                // an empty set simply selects nothing.
                if (eleSet != null)
                {
                    uiApp.ActiveUIDocument.Selection.SetElementIds(eleSet.OfType<Element>().Select(x => x.Id).ToList());
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                    ex.Message,
                    CustomerConfigure.Information,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                // The bare throw rethrows the original exception with its stack, after the user
                // has seen the message.
                throw;
            }

        }
        /// <summary>
        /// 创建楼板
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="segmentsList"></param>
        /// <param name="n"></param>
        /// <returns></returns>
        private ElementSet CreateFloors(Document doc, List<List<CSegment2D>> segmentsList, double n)
        {
            using (Transaction trans = new Transaction(doc))
            {

                try
                {
                    // The floor type is looked up by the name held in Tools.SetThickness, and the
                    // level is found by RevitTools.GetElementType.
                    FloorType type = RevitTools.GetElementType<FloorType, BuiltInCategory>(doc,
                        BuiltInCategory.OST_Floors, Tools.SetThickness);
                    Level level = RevitTools.GetElementType<Level>(doc);
                    int offset = 0;
                    bool isCreateStructural = false;
                    ElementSet eleSet = new ElementSet();

                    trans.Start("生成楼板");
                    // Each loop has its own try, so a loop that fails shows a message and the
                    // remaining loops are still created and committed together.
                    segmentsList.ForEach(delegate(List<CSegment2D> segments)
                    {
                        try
                        {
                            var profile = this.CreateFloorProfile(doc, segments, n);
                            // A loop whose segments were all skipped gives an empty profile, and
                            // no floor is attempted for it.
                            if (profile != null && profile.Size > 0)
                            {
                                var floor = doc.Create.NewFloor(profile, type, level, isCreateStructural);
                                // The offset of 0 is written to each new floor through
                                // RevitTools.Set before the floor is added to the returned set.
                                RevitTools.Set(floor, 7, offset);
                                eleSet.Insert(floor);
                            }
                        }
                        catch (Exception exception)
                        {
                            MessageBox.Show("创建失败:" + exception.Message);
                        }
                    });
                    trans.Commit();
                    return eleSet;
                }
                catch (Exception exception)
                {
                    MessageBox.Show(exception.Message, "错误");
                    // Reaching this catch means the type lookup, Start or Commit threw; the using
                    // block then rolls back any uncommitted changes.
                    return null;
                }
            }
        }
        /// <summary>
        /// 返回闭合的轮廓
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="segments"></param>
        /// <param name="n">A value of arc tessellation control</param>
        /// <returns></returns>
        private CurveArray CreateFloorProfile(Document doc, List<CSegment2D> segments, double n)
        {
            CurveArray profile = doc.Application.Create.NewCurveArray();
            segments.ForEach(delegate(CSegment2D segment)
            {
                if (segment != null)
                {
                    // A segment whose start and end coordinates are all zero is skipped.
                    if (segment.StartX != 0 || segment.StartY != 0 || segment.EndX != 0 || segment.EndY != 0)
                    {
                        if (segment as CArc2D != null)
                        {
                            // The arc angle is reduced into [0, 2π): for example 7 becomes 7 - 2π
                            // ≈ 0.717, and -1 becomes -1 + 2π ≈ 5.283. It is then multiplied by
                            // |n|.
                            double A = (segment as CArc2D).m_Angle - 2 * Math.PI * Math.Floor((segment as CArc2D).m_Angle / (2 * Math.PI));
                            A = A * Math.Abs(n);
                            profile.Append(Tools.SetArc(doc.Application, segment, A));
                        }
                        else
                        {
                            profile.Append(Tools.SetLine(doc.Application, segment));
                        }
                    }
                }
            });
            return profile;
        }
        /// <summary>
        /// 将选中曲线 分割成多条单独的闭环线条
        /// </summary>
        /// <param name="curves"></param>
        /// <returns></returns>
        private List<List<CSegment2D>> GetMultiBoundarySegments(List<Curve> curves)
        {
            // Splits the sorted curves into loops. For example A→B, B→C, C→A, D→E, E→D gives two
            // lists of three and two segments. Endpoints are compared with a tolerance of 1e-6. A
            // loop that never returns to its start is kept as it stands, and the next curve that
            // does not connect starts a new list.
            List<List<CSegment2D>> selectCurves = new List<List<CSegment2D>>();
            List<CSegment2D> loop = null;
            XYZ loopStart = null, lastEnd = null;
            foreach (Curve curve in curves)
            {
                // 与上一条接不上时另起一环；回到环的起点时环闭合
                if (loop == null || !curve.GetEndPoint(0).IsAlmostEqualTo(lastEnd, 1e-6))
                {
                    loop = new List<CSegment2D>();
                    selectCurves.Add(loop);
                    loopStart = curve.GetEndPoint(0);
                }
                loop.Add(GetSegment(curve));
                lastEnd = curve.GetEndPoint(1);
                if (lastEnd.IsAlmostEqualTo(loopStart, 1e-6))
                {
                    // Clearing loop makes the next curve start a new list even if it begins where
                    // this closed loop ended.
                    loop = null;
                }
            }
            return selectCurves;
        }

    }
}
