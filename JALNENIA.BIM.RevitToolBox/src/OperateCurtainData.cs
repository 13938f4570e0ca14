/*
 * Lets a user reshape a Revit curtain wall on a 2D preview and then writes the result back into
 * the model. The preview (m_previewCurtain) holds U and V grid lines cut into segment lines, plus
 * panels that carry a type and a unite index pairing them into merged panels. The public methods
 * add, move and delete preview lines, assign mullion and panel types, resolve the unite pairs and
 * draw colour legends for the types in use. Each legend list has a "last" twin filled alongside it
 * by the copy methods; the match methods compare the two and send panels or mullion lines whose
 * type dropped out back to a known type. EditRevitCurtain replaces the wall's grid lines, creates
 * interior mullions, resolves boundary mullion type IDs and retypes panel elements inside
 * LZTransactionUtil transactions, using m_matrix4, which this code assigns only in
 * SetCurtainNormal, reached through GetAllPanels(true, …), so that call has to come before
 * EditRevitCurtain.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using JALNENIA.BIM.RevitCommonLib;
using Autodesk.Revit.Creation;
using Color = System.Drawing.Color;
using Point = System.Drawing.Point;

namespace JALNENIA.BIM.RevitToolBox
{
    public partial class OperateCurtainData
    {
        /// <summary>
        /// 龙骨图例种类
        /// </summary>
        private const int MullionLegendMaxCount = 4;
        /// <summary>
        /// 嵌板图例种类
        /// </summary>
        private const int PanelLegendMaxCount = 8;
        /// <summary>
        /// 幕墙数据
        /// </summary>
        private RevitCurtain m_revitCurtain;
        /// <summary>
        /// 预览数据
        /// </summary>
        private PreviewCurtain m_previewCurtain;
        /// <summary>
        /// Revit项目
        /// </summary>
        private Autodesk.Revit.DB.Document m_doc;
        /// <summary>
        /// 所属的网格
        /// </summary>
        private Autodesk.Revit.DB.CurtainGrid m_currentCurtainGrid;
        /// <summary>
        /// 矩阵
        /// </summary>
        private Matrix4 m_matrix4;
        /// <summary>
        /// creat对象
        /// </summary>
        private Autodesk.Revit.Creation.Application m_creatApp;
        /// <summary>
        /// 幕墙法向量
        /// </summary>
        private Autodesk.Revit.DB.XYZ m_curtainNormal;
        /// <summary>
        /// 龙骨预设图例的颜色
        /// </summary>
        private Color[] MullionColor;
        /// <summary>
        /// 嵌板预设图例的颜色
        /// </summary>
        private Color[] PanelColor;
        /// <summary>
        /// 龙骨图例显示的坐标起始点
        /// </summary>
        private PointF m_mullionLegendPoint;
        /// <summary>
        /// 嵌板图例显示的坐标起点
        /// </summary>
        private PointF m_panelLegendFirstPoint;
        /// <summary>
        /// 嵌板图例显示的坐标起点(左右图例)
        /// </summary>
        private PointF m_panelLegendSecondPoint;
        /// <summary>
        /// 图例字体格式
        /// </summary>
        private Font m_legendFont;
        /// <summary>
        /// 图例画笔
        /// </summary>
        private Pen m_lengendPen;
        /// <summary>
        /// 龙骨图例集合
        /// </summary>
        private List<TypeLegend> m_mullionLegends;
        /// <summary>
        /// 龙骨图例集合(旧)
        /// </summary>
        private List<TypeLegend> m_lastMullionLegends;
        /// <summary>
        /// 嵌板图例集合
        /// </summary>
        private List<TypeLegend> m_panelLegends;
        /// <summary>
        /// 嵌板图例集合(旧)
        /// </summary>
        private List<TypeLegend> m_lastPanelLegends;
        /// <summary>
        /// 龙骨图例集合(public)
        /// </summary>
        public List<TypeLegend> MullionLegends       
        {
            // The getter hands out the field itself, so anything a caller adds to or removes from
            // this list is seen by the matching and drawing methods.
            get { return m_mullionLegends; }
        }
        /// <summary>
        /// 龙骨图例集合(旧)(public)
        /// </summary>
        public List<TypeLegend> LastMullionLegends
        {
            // Filled in step with MullionLegends by CopyMullionLegends; MatchMullionLegends reads
            // it to find types that have left the current list.
            get { return m_lastMullionLegends; }
        }
        /// <summary>
        /// 嵌板图例集合(public)
        /// </summary>
        public List<TypeLegend> PanelLegends
        {
            // The same list DrawLegned paints and GetPanelColor searches, returned by reference
            // rather than copied.
            get { return m_panelLegends; }
        }
        /// <summary>
        /// 嵌板图例集合(旧)(public)
        /// </summary>
        public List<TypeLegend> LastPanelLegends
        {
            // Snapshot partner of PanelLegends, written by CopyPanelLegends and read by
            // MatchPanelLegends.
            get { return m_lastPanelLegends; }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="revitCurtain">幕墙</param>
        public OperateCurtainData(RevitCurtain revitCurtain)
        {
            // The constructor only reads the wall wrapper and builds drawing resources;
            // m_previewCurtain and m_matrix4 are not assigned here, and m_matrix4 comes later from
            // SetCurtainNormal.
            m_revitCurtain = revitCurtain;
            m_doc = revitCurtain.OwnDoc;
            // The wall's Orientation is kept as the normal; SetCurtainNormal turns its X and Y
            // parts into the VectorGrid offsets.
            m_curtainNormal = m_revitCurtain.RevitCurtainWall.Orientation;
            m_currentCurtainGrid = revitCurtain.RevitCurtainGrid;
            // Palette sizes equal the two max counts, 4 mullion colours and 8 panel colours;
            // GetLegendColor falls back to PublicUtility.GetNewColor for any index past these.
            MullionColor = PublicUtility.GetColors(MullionLegendMaxCount);
            PanelColor = PublicUtility.GetColors(PanelLegendMaxCount);
            // Legend slots are 70 px apart. Mullion swatches start at (15, 5); the first panel row
            // starts just past the four mullion slots at x = 15 + 4 × 70 = 295, y = 5, and the
            // second panel row starts at (15, 200).
            m_mullionLegendPoint = new PointF(15, 5);
            m_panelLegendFirstPoint = new PointF(m_mullionLegendPoint.X + MullionLegendMaxCount * 70, 5);
            m_panelLegendSecondPoint = new PointF(15, 200);
            // Font and pen live as long as the object and are reused by every DrawLegned call.
            m_legendFont = new Font("Arial Unicode MS", 9, FontStyle.Regular);
            m_lengendPen = new Pen(Brushes.Black, 1);
            // All four legend lists start empty; the copy methods in this code clear and refill
            // them instead of replacing them, so the references returned by the properties stay
            // the same objects.
            m_mullionLegends = new List<TypeLegend>();
            m_lastMullionLegends = new List<TypeLegend>();
            m_panelLegends = new List<TypeLegend>();
            m_lastPanelLegends = new List<TypeLegend>();
            m_creatApp = m_doc.Application.Create;
        }
        /// <summary>
        /// 编辑图例
        /// </summary>
        public void InitializeLegend()
        {
            // Nothing happens until the wall wrapper reports IsAnalyse; a null wrapper is skipped
            // as well.
            if (m_revitCurtain == null || m_revitCurtain.IsAnalyse == false)
                return;

            // The helper is called with the preIniLegend transaction type and no action; any
            // result other than Succeeded stops the method before any legend or panel is touched.
            if (LZTransactionUtil.SetTransaction("幕墙UV网格 - 由Revit幕墙转存", m_doc, (int)TransactionType.preIniLegend) != EnumRvtResult.Succeeded)
            {
                return;
            }
            // GetMullionLegends first deletes from the document each grid-line type the wall uses
            // that no preview segment refers to; only then are the legend lists rebuilt from the
            // preview.
            GetMullionLegends(m_previewCurtain.AllGridLine);
            CopyLegends();
            // Both ReSet calls copy the legends again, so the current and last lists hold the same
            // type IDs pairwise and the match steps inside them find no type to restore.
            ReSetPanelLegends(true);
            ReSetMullionLegends(true);
            // Last, each segment's panel is offered the pending panel type; SetPanelType changes
            // only panels whose FapLine lies on TempTypeSelect.SegLine.
            ReSetPanelsTypeByOperateSegLine();
        }
        /// <summary>
        /// 获取嵌板(非合成)
        /// </summary>
        /// <param name="isInitialize"></param>
        /// <param name="isReSetGrid"></param>
        public void GetAllPanels(bool isInitialize,bool isReSetGrid)
        {
            // The initialising pass calls CopyPanels, drops unreferenced grid-line types,
            // snapshots the mullion legends and computes m_matrix4, which every later conversion
            // to model coordinates needs.
            if (isInitialize)
            {
                this.CopyPanels();
                GetMullionLegends(m_previewCurtain.AllGridLine);
                CopyMullionLegends();
                SetCurtainNormal();
            }

            // ReSetGridLinePath renumbers the segment indices of U lines flagged
            // IsMoveCurtainGridLine, so it is requested only after lines have moved.
            if (isReSetGrid)
            {
                ReSetGridLinePath();
            }
            // With false, neither ReSet call copies; each only matches the current legends against
            // the last snapshot and restores lines or panels whose type is gone.
            GetMullionLegends(m_previewCurtain.AllGridLine);
            ReSetMullionLegends(false);
            ReSetPanelLegends(false);
        }
        /// <summary>
        /// 获取嵌板(合成)
        /// </summary>
        public void GetAllUnitePanels()
        {
            // Same matching as the tail of GetAllPanels, with the grid-line type cleanup run again
            // between the mullion match and the panel match.
            GetMullionLegends(m_previewCurtain.AllGridLine);
            ReSetMullionLegends(false);
            GetMullionLegends(m_previewCurtain.AllGridLine);
            ReSetPanelLegends(false);
        }
        /// <summary>
        /// 预览加线
        /// </summary>
        /// <param name="isMoveGrid">true:移动,false:新增</param>
        public bool AddGridLine(bool isMoveGrid)
        {
            // A U selection works on TempXValue and a V selection on TempYValue;
            // GetLineIndexByMoveOrAdd picks the insertion index and may replace the value before
            // CreatLine2d uses it. The result is false only when nothing is selected.
            if (m_previewCurtain.TempTypeSelect.TypeSelect == GridLineType.None)
            {
                return false;
            }
            else
            {
                #region 新增网格线
                if (m_previewCurtain.TempTypeSelect.TypeSelect != GridLineType.None)
                {
                    if (m_previewCurtain.TempTypeSelect.TypeSelect == GridLineType.U)
                    {
                        // The selection's own field is passed by ref, so a snapped value is
                        // written back into TempTypeSelect, and CreatLine2d, which reads
                        // TempXValue again for the line's end points, sees the snapped position
                        // too.
                        var panelIndex = GetLineIndexByMoveOrAdd(ref m_previewCurtain.TempTypeSelect.TempXValue);
                        // The value is narrowed to float for the segment points, while the grid
                        // line's own end points are built from the double field.
                        CreatLine2d(panelIndex, (float)m_previewCurtain.TempTypeSelect.TempXValue, true, isMoveGrid);
                        Trace.WriteLine("panelIndex:……………………………" + panelIndex);
                    }
                    else
                    {
                        // Mirror of the U branch on the vertical coordinate, using TempYValue.
                        var panelIndex = GetLineIndexByMoveOrAdd(ref m_previewCurtain.TempTypeSelect.TempYValue);
                        CreatLine2d(panelIndex, (float)m_previewCurtain.TempTypeSelect.TempYValue, false, isMoveGrid);
                        Trace.WriteLine("panelIndex:……………………………" + panelIndex);
                    }
                }
                #endregion
                return true;
            }
        }
        /// <summary>
        /// 预览移动网格线
        /// </summary>
        public bool MoveGridLine()
        {
            // Moving goes through the same path as adding; isMoveGrid only changes where
            // CreatLine2d inserts the new line and which LineIndex it gets.
            return AddGridLine(true);
        }
        /// <summary>
        /// 预览删除网格线
        /// </summary>
        public bool DeleteGridLine()
        {
            // Only the preview list changes; nothing is written to Revit here. The method returns
            // true whenever a line type is selected, whether or not Remove found the line.
            if (m_previewCurtain.TempTypeSelect.TypeSelect == GridLineType.None)
            {
                return false;
            }
            else
            {
                #region  删除网格线
                if (m_previewCurtain.TempTypeSelect.TypeSelect != GridLineType.None)
                {
                    if (m_previewCurtain.TempTypeSelect.TypeSelect == GridLineType.U)
                    {
                        // List.Remove drops the first entry equal to the selected U line; the
                        // panel types around it are reworked separately by
                        // ReSetPanelsTypeByDeleteLine.
                        m_previewCurtain.ULines.Remove(m_previewCurtain.TempTypeSelect.UGridLine);
                    }
                    else
                    {
                        m_previewCurtain.VLines.Remove(m_previewCurtain.TempTypeSelect.VGridLine);
                    }
                }
                #endregion
                return true;
            }
        }
        /// <summary>
        /// 预览设置龙骨类型
        /// </summary>
        /// <param name="xType">X方向</param>
        /// <param name="yType">Y方向</param>
        /// <param name="leftBoundType">左方向</param>
        /// <param name="rightBoundType">右方向</param>
        /// <param name="upBoundType">上方向</param>
        /// <param name="downBoundType">下方向</param>
        public void SetCurtainMulions(MullionType xType, MullionType yType, MullionType leftBoundType, MullionType rightBoundType, MullionType upBoundType, MullionType downBoundType)
        {
            // Only type names are written here; the matching TypeIds are filled in later by name,
            // in MatchMullionLegends and CreatRevitBoundaryMullion. The first two loops set the X
            // type on U lines and the Y type on V lines.
            foreach (var p in m_previewCurtain.ULines)
            {
                p.XMullionType.TypeName = xType.Name;
            }
            foreach (var p in m_previewCurtain.VLines)
            {
                p.YMullionType.TypeName = yType.Name;
            }
            // The U lines at index 0 and at Count-1 get the left and right boundary types. A line
            // at any other position keeps the plain Y type.
            foreach (var p in m_previewCurtain.ULines)
            {
                // Example: with three U lines, index 0 gets leftBoundType, index 1 keeps yType and
                // index 2 gets rightBoundType; a single U line gets leftBoundType, because the
                // index-0 test runs first.
                p.YMullionType.TypeName = yType.Name;
                // This test uses the line's position in the list, as the boundary mullions do.
                if (m_previewCurtain.ULines.IndexOf(p) == 0)
                {
                    p.YMullionType.TypeName = leftBoundType.Name;
                }
                else if (m_previewCurtain.ULines.IndexOf(p) == m_previewCurtain.ULines.Count - 1)
                {
                    p.YMullionType.TypeName = rightBoundType.Name;
                }
            }
            // V lines take the same scheme on their X type: index 0 gets downBoundType and the
            // last gets upBoundType, so with two V lines the first is down and the second is up.
            foreach (var p in m_previewCurtain.VLines)
            {
                p.XMullionType.TypeName = xType.Name;
                if (m_previewCurtain.VLines.IndexOf(p) == 0)
                {
                    p.XMullionType.TypeName = downBoundType.Name;
                }
                else if (m_previewCurtain.VLines.IndexOf(p) == m_previewCurtain.VLines.Count - 1)
                {
                    p.XMullionType.TypeName = upBoundType.Name;
                }
            }
        }
        /// <summary>
        /// 预览统一嵌板类型
        /// </summary>
        /// <param name="panelType"></param>
        public void SetAllPanelType(ElementType panelType)
        {
            // Every panel gets the same type, so ReSetUniteType afterwards finds each two-member
            // union with equal types and sets UniteCount to 2, while a union left with one member
            // is sent back to its RevitPanelType.
            foreach (var p in m_previewCurtain.Panels)
            {
                p.PanelType = panelType;
            }
            ReSetUniteType();
        }
        /// <summary>
        /// 预览更换选中嵌板类型
        /// </summary>
        /// <param name="panelType"></param>
        public void SetSinglePanelType(ElementType panelType)
        {
            // The selected panel leaves its union; ReSetUniteType then finds the former partner
            // alone under that UniteIndex and resets it to its RevitPanelType too. With no
            // selection only the unite cleanup runs.
            if (m_previewCurtain.TempPanelSelect != null)
            {
                m_previewCurtain.TempPanelSelect.PanelType = panelType;
                m_previewCurtain.TempPanelSelect.IsUnite = false;
                m_previewCurtain.TempPanelSelect.UniteIndex = -1;
            }
            ReSetUniteType();
        }
        /// <summary>
        /// 预览根据曲线移动更换嵌板类型
        /// </summary>
        public void ReSetPanelsTypeByAddLine()
        {
            // Works on the line just added or moved. For a U line it counts the V grid lines in
            // the selection that both of its end points lie on, within 10e-6, which is 0.00001 in
            // preview units.
            var tempTypeSelect = m_previewCurtain.TempTypeSelect;
            #region      根据网格线是否相交更换嵌板类型
            if (tempTypeSelect.TypeSelect == GridLineType.U)
            {
                var j = tempTypeSelect.VGridLines.Count(p =>
                {
                    if (PublicUtility.GetDistanceFromPointToLine2D(tempTypeSelect.UGridLine.FirstPoint3D, p) < 10e-6
                        && PublicUtility.GetDistanceFromPointToLine2D(tempTypeSelect.UGridLine.SecondPoint3D, p) < 10e-6)
                    {
                        return true;
                    }
                    return false;
                });
                // With exactly one carrying V line, each temporary panel is offered the pending
                // type through SetPanelType; otherwise a merged panel is built from the first
                // carrying V line.
                if (j == 1)
                {
                    foreach (var p in tempTypeSelect.TempPanels)
                    {
                        SetPanelType(p);
                    }
                }
                else
                {
                    var vGridLine = tempTypeSelect.VGridLines.Find(p =>
                    {
                        if (PublicUtility.GetDistanceFromPointToLine2D(tempTypeSelect.UGridLine.FirstPoint3D, p) < 10e-6
                            && PublicUtility.GetDistanceFromPointToLine2D(tempTypeSelect.UGridLine.SecondPoint3D, p) < 10e-6)
                        {
                            return true;
                        }
                        return false;
                    });
                    int uIndex;
                    SegmentLine2D segLine;
                    // When no V line carries both end points, Find gives null and no panel changes
                    // apart from the final unite cleanup.
                    if (vGridLine != null)
                    {
                        // When the first end point lies on the V line, the segment after the one
                        // ending at the V line's second point is used; if no segment ends there
                        // FindIndex gives −1 and segment 0 is used.
                        if (PublicUtility.GetDistanceFromPointToLine2D(tempTypeSelect.UGridLine.FirstPoint3D, vGridLine) < 10e-6)
                        {
                            uIndex = vGridLine.SegmentLines.FindIndex(p => p.SecondPoint3D.IsAlmostEqualTo(vGridLine.SecondPoint3D));
                            segLine = vGridLine.SegmentLines[uIndex + 1];
                            // Both temporary panels are merged with the segment's GetPanel() side
                            // under its SegIndex; the second call sets the union's type last, so
                            // it ends with TempPanels[1]'s type.
                            CreatOrEditUnitePanel(segLine.GetPanel(), tempTypeSelect.TempPanels[0], segLine);
                            CreatOrEditUnitePanel(segLine.GetPanel(), tempTypeSelect.TempPanels[1], segLine);
                        }
                        else
                        {
                            uIndex = vGridLine.SegmentLines.FindIndex(p => p.FirstPoint3D.IsAlmostEqualTo(vGridLine.SecondPoint3D));
                            segLine = vGridLine.SegmentLines[uIndex + 1];
                            // This branch takes the other side of the segment, GetPanel(true), and
                            // passes the temporary panels in reverse order, so the union ends with
                            // TempPanels[0]'s type.
                            CreatOrEditUnitePanel(segLine.GetPanel(true), tempTypeSelect.TempPanels[1], segLine);
                            CreatOrEditUnitePanel(segLine.GetPanel(true), tempTypeSelect.TempPanels[0], segLine);
                        }
                    }
                }
            }
            else if (tempTypeSelect.TypeSelect == GridLineType.V)
            {
                // A V selection mirrors this, counting the U lines that both end points of the V
                // line lie on.
                var j = tempTypeSelect.UGridLines.Count(p =>
                {
                    if (PublicUtility.GetDistanceFromPointToLine2D(tempTypeSelect.VGridLine.FirstPoint3D, p) < 10e-6
                        && PublicUtility.GetDistanceFromPointToLine2D(tempTypeSelect.VGridLine.SecondPoint3D, p) < 10e-6)
                    {
                        return true;
                    }
                    return false;
                });
                if (j == 1)
                {
                    foreach (var p in tempTypeSelect.TempPanels)
                    {
                        SetPanelType(p);
                    }
                }
                else
                {
                    var uGridLine = tempTypeSelect.UGridLines.Find(p =>
                    {
                        if (PublicUtility.GetDistanceFromPointToLine2D(tempTypeSelect.VGridLine.FirstPoint3D, p) < 10e-6
                            && PublicUtility.GetDistanceFromPointToLine2D(tempTypeSelect.VGridLine.SecondPoint3D, p) < 10e-6)
                        {
                            return true;
                        }
                        return false;
                    });
                    int vIndex;
                    SegmentLine2D segLine;
                    if (uGridLine != null)
                    {
                        if (PublicUtility.GetDistanceFromPointToLine2D(tempTypeSelect.VGridLine.FirstPoint3D, uGridLine) < 10e-6)
                        {
                            // Same segment choice along the U line: the segment after the one
                            // ending at the U line's second point, or segment 0 when none ends
                            // there.
                            vIndex = uGridLine.SegmentLines.FindIndex(p => p.SecondPoint3D.IsAlmostEqualTo(uGridLine.SecondPoint3D));
                            segLine = uGridLine.SegmentLines[vIndex + 1];
                            CreatOrEditUnitePanel(segLine.GetPanel(), tempTypeSelect.TempPanels[0], segLine);
                            CreatOrEditUnitePanel(segLine.GetPanel(), tempTypeSelect.TempPanels[1], segLine);
                        }
                        else
                        {
                            vIndex = uGridLine.SegmentLines.FindIndex(p => p.FirstPoint3D.IsAlmostEqualTo(uGridLine.SecondPoint3D));
                            segLine = uGridLine.SegmentLines[vIndex + 1];
                            CreatOrEditUnitePanel(segLine.GetPanel(true), tempTypeSelect.TempPanels[1], segLine);
                            CreatOrEditUnitePanel(segLine.GetPanel(true), tempTypeSelect.TempPanels[0], segLine);
                        }
                    }
                }
            }
            #endregion
            // The cleanup undoes unions that ended up with one member or with two different types.
            ReSetUniteType();
        }
        /// <summary>
        /// 预览根据曲线删除更换嵌板类型
        /// </summary>
        public void ReSetPanelsTypeByDeleteLine()
        {
            // Unlike the add case, a carrying line here needs only one of the deleted line's end
            // points on it.
            var tempTypeSelect = m_previewCurtain.TempTypeSelect;
            #region 根据网格线是否相交更换嵌板类型
            if (tempTypeSelect.TypeSelect == GridLineType.U)
            {
                var gridLines = m_previewCurtain.VLines.FindAll(p =>
                    PublicUtility.GetDistanceFromPointToLine2D(tempTypeSelect.UGridLine.FirstPoint3D, p) < 10e-6
                    || PublicUtility.GetDistanceFromPointToLine2D(tempTypeSelect.UGridLine.SecondPoint3D, p) < 10e-6);

                // A count of 0 or 1 leaves panels untouched.
                if (gridLines.Count > 1)
                {
                    int uIndex;
                    // Only gridLines[0] is used. If the deleted line's first end point lies on it,
                    // the segment starting at that line's first point supplies GetPanel();
                    // otherwise the segment ending at its second point supplies GetPanel(true).
                    if (PublicUtility.GetDistanceFromPointToLine2D(tempTypeSelect.UGridLine.FirstPoint3D, gridLines[0]) < 10e-6)
                    {
                        uIndex = gridLines[0].SegmentLines.FindIndex(p => p.FirstPoint3D.IsAlmostEqualTo(gridLines[0].FirstPoint3D));
                        var temp = gridLines[0].SegmentLines[uIndex].GetPanel();
                        // Passing the same panel twice makes it its own partner: it takes the
                        // segment's SegIndex, and when a union with that index exists every
                        // registered member takes this panel's type; otherwise the panel is
                        // flagged and registered as a new unite panel.
                        CreatOrEditUnitePanel(temp, temp, gridLines[0].SegmentLines[uIndex]);
                    }
                    else
                    {
                        uIndex = gridLines[0].SegmentLines.FindIndex(p => p.SecondPoint3D.IsAlmostEqualTo(gridLines[0].SecondPoint3D));
                        var temp = gridLines[0].SegmentLines[uIndex].GetPanel(true);
                        CreatOrEditUnitePanel(temp, temp, gridLines[0].SegmentLines[uIndex]);
                    }
                }
            }
            else if (tempTypeSelect.TypeSelect == GridLineType.V)
            {
                // V deletion mirrors this, searching U lines for one that either end point of the
                // deleted line lies on.
                var gridLines = m_previewCurtain.ULines.FindAll(p =>
                    PublicUtility.GetDistanceFromPointToLine2D(tempTypeSelect.VGridLine.FirstPoint3D, p) < 10e-6
                    || PublicUtility.GetDistanceFromPointToLine2D(tempTypeSelect.VGridLine.SecondPoint3D, p) < 10e-6);

                if (gridLines.Count > 1)
                {
                    int uIndex;
                    if (PublicUtility.GetDistanceFromPointToLine2D(tempTypeSelect.VGridLine.FirstPoint3D, gridLines[0]) < 10e-6)
                    {
                        uIndex = gridLines[0].SegmentLines.FindIndex(p => p.FirstPoint3D.IsAlmostEqualTo(gridLines[0].FirstPoint3D));
                        var temp = gridLines[0].SegmentLines[uIndex].GetPanel();
                        CreatOrEditUnitePanel(temp, temp, gridLines[0].SegmentLines[uIndex]);
                    }
                    else
                    {
                        uIndex = gridLines[0].SegmentLines.FindIndex(p => p.SecondPoint3D.IsAlmostEqualTo(gridLines[0].SecondPoint3D));
                        var temp = gridLines[0].SegmentLines[uIndex].GetPanel(true);
                        CreatOrEditUnitePanel(temp, temp, gridLines[0].SegmentLines[uIndex]);
                    }
                }
            }
            #endregion
            // Unions left with one member or mixed types are undone here.
            ReSetUniteType();
        }
        /// <summary>
        /// 预览根据操作段线更换嵌板类型
        /// </summary>
        public void ReSetPanelsTypeByOperateSegLine()
        {
            // Every segment of every U and V line offers its GetPanel() side to SetPanelType, so
            // each panel whose FapLine lies on the selected SegLine takes the pending type,
            // joining an existing union when one shares its edge.
            m_previewCurtain.ULines.ForEach(p =>
            {
                p.SegmentLines.ForEach(q => SetPanelType(q.GetPanel()));
            });
            m_previewCurtain.VLines.ForEach(p =>
            {
                p.SegmentLines.ForEach(q => SetPanelType(q.GetPanel()));
            });
            ReSetUniteType();
        }
        /// <summary>
        /// 重新设置嵌板图例
        /// </summary>
        /// <param name="isInitialize"></param>
        public void ReSetPanelLegends(bool isInitialize)
        {
            // With true the legends are recopied and the grid-line type cleanup runs again before
            // matching; with false only MatchPanelLegends runs against the last snapshot.
            if (isInitialize)
            {
                this.CopyLegends();
                GetMullionLegends(m_previewCurtain.AllGridLine);
                CopyMullionLegends();
            }
            MatchPanelLegends();
        }
        /// <summary>
        /// 重置龙骨图例
        /// </summary>
        /// <param name="isInitialize"></param>
        public void ReSetMullionLegends(bool isInitialize)
        {
            // With true both legend sets are recopied first; MatchMullionLegends then relinks
            // lines whose type left the current list.
            if (isInitialize)
            {
                this.CopyLegends();
            }
            MatchMullionLegends();
        }
        /// <summary>
        /// 根据龙骨类型ID生成颜色
        /// </summary>
        /// <param name="mullionType"></param>
        public Color GetMullionColor(MullionType mullionType)
        {
            // Matching is on IntegerValue. A type without a legend is not added; its colour comes
            // from GetNewColor at the current legend count, so with 3 legends an unknown type gets
            // GetNewColor(3), and the index passed grows with the list.
            var matchLegend = m_mullionLegends.Find(p => p.TypeId.IntegerValue == mullionType.Id.IntegerValue);
            if (matchLegend == null)
            {
                return PublicUtility.GetNewColor(m_mullionLegends.Count);
            }
            return matchLegend.Color;
        }
        /// <summary>
        /// 根据嵌板类型ID生成颜色
        /// </summary>
        /// <param name="eleType"></param>
        public Color GetPanelColor(ElementType eleType)
        {
            // Same rule for panels, comparing the legend's TypeId with the type's Id using ==.
            var matchLegend = m_panelLegends.Find(p => p.TypeId == eleType.Id);
            if (matchLegend == null)
            {
                return PublicUtility.GetNewColor(m_panelLegends.Count);
            }
            return matchLegend.Color;
        }
        /// <summary>
        /// 绘制图例
        /// </summary>
        /// <param name="graphics"></param>
        public void DrawLegned(Graphics graphics)
        {
            // Each legend is a 10 × 10 outlined square filled with its colour, followed by " =
            // name" 12 px to the right. Mullion legend i sits at x = 15 + 70·i on y = 5, so the
            // third (i = 2) is at x = 155.
            int i;
            for (i = 0; i < m_mullionLegends.Count; i++)
            {
                graphics.DrawRectangle(m_lengendPen,
                    m_mullionLegendPoint.X + i * 70, m_mullionLegendPoint.Y, 10, 10);
                graphics.FillRectangle(new SolidBrush(m_mullionLegends[i].Color),
                    new RectangleF(m_mullionLegendPoint.X + i * 70, m_mullionLegendPoint.Y, 10, 10));
                graphics.DrawString(" = " + m_mullionLegends[i].TypeName,
                    m_legendFont, Brushes.Black, new PointF(m_mullionLegendPoint.X + 12 + i * 70, m_mullionLegendPoint.Y));
            }
            for (i = 0; i < m_panelLegends.Count; i++)
            {
                // Panel legends 0 to 3 go on the top row after the mullion slots (x = 295 + 70·i,
                // y = 5); from the fifth on they wrap to the second row at x = 15 + 70·(i − 4), y
                // = 200, so i = 5 lands at x = 85.
                if (i > 3)
                {
                    graphics.DrawRectangle(m_lengendPen,
                        m_panelLegendSecondPoint.X + (i - 4) * 70, m_panelLegendSecondPoint.Y, 10, 10);
                    graphics.FillRectangle(new SolidBrush(m_panelLegends[i].Color),
                        new RectangleF(m_panelLegendSecondPoint.X + (i - 4) * 70, m_panelLegendSecondPoint.Y, 10, 10));
                    graphics.DrawString(" = " + m_panelLegends[i].TypeName,
                        m_legendFont, Brushes.Black,
                        new PointF(m_panelLegendSecondPoint.X + 12 + (i - 4) * 70, m_panelLegendSecondPoint.Y));
                }
                else
                {
                    graphics.DrawRectangle(m_lengendPen,
                        m_panelLegendFirstPoint.X + (i % 4) * 70, m_panelLegendFirstPoint.Y, 10, 10);
                    graphics.FillRectangle(new SolidBrush(m_panelLegends[i].Color),
                        new RectangleF(m_panelLegendFirstPoint.X + (i % 4) * 70, m_panelLegendFirstPoint.Y, 10, 10));
                    graphics.DrawString(" = " + m_panelLegends[i].TypeName,
                        m_legendFont, Brushes.Black,
                        new PointF(m_panelLegendFirstPoint.X + 12 + (i % 4) * 70, m_panelLegendFirstPoint.Y));
                }
            }
        }
        /// <summary>
        /// 选中单个嵌板
        /// </summary>
        /// <param name="mousePosition"></param>
        public void SelectSinglePanel(Point mousePosition)
        {

            // The first panel whose outline contains the mouse point is selected; if none contains
            // it, TempPanelSelect keeps whatever it held before.
            foreach (var p in m_previewCurtain.Panels)
            {
                // The corners go round the panel in order, top-left, top-right, bottom-right,
                // bottom-left, so they form a closed outline for the point-in-polygon test.
                var points = new[] { p.TopLeft, p.TopRight, p.BottomRight, p.BottomLeft };
                if (PublicUtility.CheckPointInPolygon(points, new PointF(mousePosition.X, mousePosition.Y)))
                {
                    m_previewCurtain.TempPanelSelect = p;
                    break;
                }
            }
            if (m_previewCurtain.TempPanelSelect != null)
            {
                Trace.WriteLine(m_previewCurtain.TempPanelSelect.Index + "11111111111");
            }
        }
        /// <summary>
        /// 将操作好的幕墙数据转换到Revit本身幕墙对象上
        /// </summary>
        public void EditRevitCurtain()
        {
            // The steps run in this order: grid lines are rebuilt, interior mullions are laid on
            // the rebuilt wall, boundary mullion IDs are resolved, and panel elements are retyped
            // by matching size and offset. Both wrapper flags are set before any Revit change.
            if (m_revitCurtain == null || m_previewCurtain == null)
            {
                return;
            }
            m_revitCurtain.IsUniteCurtain = true;
            m_revitCurtain.OperateState = EnumOperateState.Preview;
            #region 创建网格线
            CreatAllRevitGridLine();
            #endregion
            this.CreatAllInMullion();
            this.CreatRevitBoundaryMullion();
            this.SetRevitPanelsType();
        }

        #region 内部方法
        /// <summary>
        /// 匹配嵌板图例
        /// </summary>
        private void MatchPanelLegends()
        {
            // For each old panel legend whose type ID has no current legend, panels still using
            // that type go back to their RevitPanelType and leave any union, with UniteIndex −1.
            m_lastPanelLegends.ForEach(p =>
            {
                if (m_panelLegends.Count(q => q.TypeId == p.TypeId) != 0)
                {
                    return;
                }
                var tempPanels = m_previewCurtain.Panels.FindAll(q => q.PanelType.Id == p.TypeId);
                foreach (var q in tempPanels)
                {
                    if (q.PanelType.Id.IntegerValue == p.TypeId.IntegerValue)
                    {
                        q.PanelType = q.RevitPanelType;
                        q.UniteIndex = -1;
                        q.IsUnite = false;
                    }
                }
            });
        }
        /// <summary>
        /// 匹配龙骨图例
        /// </summary>
        private void MatchMullionLegends()
        {
            // An old legend still present by TypeId is skipped. For a missing one, U lines whose X
            // type has that ID are relinked: to the ID of a current legend with the same name if
            // there is one, otherwise to a re-added legend with the old name and ID.
            foreach (var p in m_lastMullionLegends)
            {
                if (m_mullionLegends.Count(q => q.TypeId == p.TypeId) != 0)
                {
                    continue;
                }
                foreach (var q in m_previewCurtain.ULines)
                {
                    if (q.XMullionType.TypeId.IntegerValue == p.TypeId.IntegerValue)
                    {
                        // Example: old legend "A" with ID 100 is gone but a current legend "A" has
                        // ID 200, so those lines now point at 200; with no "A" left, "A"/100 is
                        // added back and the lines keep 100.
                        var matchType = m_mullionLegends.Find(r => r.TypeName == p.TypeName);
                        if (matchType == null)
                        {
                            // The new legend keeps the old type's ID. Its colour comes from the
                            // current legend count, with a generated colour past the 4-colour
                            // palette.
                            var legend = new TypeLegend(p.TypeName, p.TypeId,
                               GetLegendColor(MullionColor, m_mullionLegends.Count));
                            m_mullionLegends.Add(legend);
                            q.XMullionType.TypeId = legend.TypeId;
                        }
                        else
                        {
                            q.XMullionType.TypeId = matchType.TypeId;
                        }
                    }
                }
                // V lines get the same relinking on their Y type, comparing the ElementIds
                // directly instead of their IntegerValue.
                foreach (var q in m_previewCurtain.VLines)
                {
                    if (q.YMullionType.TypeId == p.TypeId)
                    {
                        var matchType = m_mullionLegends.Find(r => r.TypeName == p.TypeName);
                        if (matchType == null)
                        {
                            var legend = new TypeLegend(p.TypeName, p.TypeId,
                               GetLegendColor(MullionColor, m_mullionLegends.Count));
                            m_mullionLegends.Add(legend);
                            q.YMullionType.TypeId = legend.TypeId;
                        }
                        else
                        {
                            q.YMullionType.TypeId = matchType.TypeId;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 新增线类型
        /// </summary>
        /// <param name="mullionType"></param>
        private void AddMullionLegend(MullionType mullionType)
        {
            // The colour comes from GetOtherColors at index Count − 1 before the lookup; a legend
            // is appended only when no legend already has this type's ID.
            var matchLegend = m_mullionLegends.Find(p => p.TypeId == mullionType.Id);
            var tempColor = PublicUtility.GetOtherColors(MullionColor, m_mullionLegends.Count - 1);
            if (matchLegend == null)
            {
                var legend = new TypeLegend(mullionType.Name, mullionType.Id,
                     tempColor);
                m_mullionLegends.Add(legend);
            }
        }
        /// <summary>
        /// 按序号获取图例颜色
        /// </summary>
        private Color GetLegendColor(Color[] colors, int index)
        {
            // Example with the 4-colour mullion palette: index 3 returns MullionColor[3], index 4
            // returns GetNewColor(4).
            return index < colors.Length ? colors[index] : PublicUtility.GetNewColor(index);
        }
        /// <summary>
        /// 设置幕墙墙方向
        /// </summary>
        private void SetCurtainNormal()
        {
            // The offset is 0 when the wall's key reference parameter is WallCenterline, otherwise
            // half the wall width, scaled from Revit's internal feet by Feet2Millimeters.
            var left = m_revitCurtain.RevitCurtainWall.get_Parameter(BuiltInParameter.WALL_KEY_REF_PARAM).AsInteger() == (int)WallLocationLine.WallCenterline ? 0f : (float)(m_revitCurtain.RevitCurtainWall.Width * PublicUtility.Feet2Millimeters / 2);
            // Both grid extents subtract that offset: if the scaled length is 3000 and the scaled
            // width 200 on a wall not located by centreline, left is 100, distance 2900 and
            // distance2 100.
            var distance =
                (float)
                    (((LocationCurve)m_revitCurtain.RevitCurtainWall.Location).Curve.Length
                        * PublicUtility.Feet2Millimeters) - left;
            var distance2 = (float)(m_revitCurtain.RevitCurtainWall.Width * PublicUtility.Feet2Millimeters) - left;
            // The offsets scale the normal: a wall facing (1, 0, 0) gives 0 and −33.33, that is 1
            // / 30 × 1000 with the sign flipped.
            var cGrid = new VectorGrid(distance, distance2, m_curtainNormal.Y / 30 * 1000, m_curtainNormal.X * -1 / 30 * 1000);
            m_matrix4 = new Matrix4();
            // The sign passed to Transfer is +1 when the angle from Orientation to BasisY about Z
            // is below π/2, else −1: a wall facing +Y (angle 0) gives +1, one facing −Y (angle π)
            // gives −1.
            m_matrix4.Transfer(cGrid, m_revitCurtain.RevitCurtainWall.Orientation.AngleOnPlaneTo(XYZ.BasisY, XYZ.BasisZ) < Math.PI / 2 ? 1 : -1);
        }
        /// <summary>
        /// 拷贝Revit图例数据
        /// </summary>
        private void CopyLegends()
        {
            // Mullions first, then panels; each half clears its own pair of lists before refilling
            // them.
            this.CopyMullionLegends();
            this.CopyPanelLegends();
        }
        /// <summary>
        /// 拷贝龙骨Revit图例数据
        /// </summary>
        private void CopyMullionLegends()
        {
            // Current and last lists are cleared and refilled together, so after this call they
            // hold the same types in the same order with the same colours.
            m_lastMullionLegends.Clear();
            m_mullionLegends.Clear();
            int i = 0;
            // i counts grid lines across both loops. The colour index is the legend count, with a
            // generated colour past the palette.
            m_previewCurtain.ULines.ForEach(q =>
            {
                // A U line's X type gets a legend on its first appearance; with two legends
                // already present it takes palette slot 2.
                if (m_mullionLegends.Count(p => p.TypeId == q.XMullionType.TypeId) == 0)
                {
                    var legend = new TypeLegend(q.XMullionType.TypeName, q.XMullionType.TypeId,
                        GetLegendColor(MullionColor, m_mullionLegends.Count));
                    m_mullionLegends.Add(legend);
                    m_lastMullionLegends.Add(new TypeLegend(q.XMullionType.TypeName, q.XMullionType.TypeId,
                       legend.Color));

                }
                if (q.YMullionType.TypeId != null)
                {
                    // j ends at the number of legends checked. On a miss it equals Count, so
                    // the colour of the last legend added is reused.
                    int j = 0;
                    // The X check above leaves at least one legend in the list, so j is at least 1
                    // here and the colour index j − 1 never drops below 0. Example: two legends
                    // present and an unseen Y type give j = 2 and palette slot 1.
                    if (m_mullionLegends.Count(p =>
                    {
                        j++;
                        return p.TypeId == q.YMullionType.TypeId;
                    }) == 0)
                    {
                        var legend = new TypeLegend(q.YMullionType.TypeName, q.YMullionType.TypeId,
                            GetLegendColor(MullionColor, j - 1));
                        m_mullionLegends.Add(legend);
                        m_lastMullionLegends.Add(new TypeLegend(q.YMullionType.TypeName, q.YMullionType.TypeId,
                            legend.Color));
                    }
                }
                i++;
            });
            // V lines repeat the scheme with the axes swapped: their Y type first, then their X
            // type when it has an ID.
            m_previewCurtain.VLines.ForEach(q =>
            {
                if (m_mullionLegends.Count(p => p.TypeId == q.YMullionType.TypeId) == 0)
                {
                    var legend = new TypeLegend(q.YMullionType.TypeName, q.YMullionType.TypeId,
                        GetLegendColor(MullionColor, m_mullionLegends.Count));
                    m_mullionLegends.Add(legend);
                    m_lastMullionLegends.Add(new TypeLegend(q.YMullionType.TypeName, q.YMullionType.TypeId,
                        legend.Color));

                }
                if (q.XMullionType.TypeId != null)
                {
                    int j = 0;
                    if (m_mullionLegends.Count(p =>
                    {
                        j++;
                        return p.TypeId == q.XMullionType.TypeId;
                    }) == 0)
                    {
                        var legend = new TypeLegend(q.XMullionType.TypeName, q.XMullionType.TypeId,
                            GetLegendColor(MullionColor, j - 1));
                        m_mullionLegends.Add(legend);
                        m_lastMullionLegends.Add(new TypeLegend(q.XMullionType.TypeName, q.XMullionType.TypeId,
                             legend.Color));
                    }
                }
                i++;
            });
        }
        /// <summary>
        /// 拷贝嵌板Revit图例数据
        /// </summary>
        private void CopyPanelLegends()
        {
            m_lastPanelLegends.Clear();
            m_panelLegends.Clear();
            // Panel colours are given out in the order types first appear, one per distinct type.
            // A ninth distinct type gets a generated colour past the 8-colour palette.
            m_previewCurtain.Panels.ForEach(q =>
            {
                // Legends are keyed on the panel type's Id; the name shown is the type's Name at
                // its first appearance.
                if (m_panelLegends.FindIndex(p => p.TypeId == q.PanelType.Id) == -1)
                {
                    var legend = new TypeLegend(q.PanelType.Name, q.PanelType.Id,
                        GetLegendColor(PanelColor, m_panelLegends.Count));
                    m_panelLegends.Add(legend);
                    m_lastPanelLegends.Add(new TypeLegend(q.PanelType.Name, q.PanelType.Id, legend.Color));
                }
            });
        }
        /// <summary>
        /// 重置合成计数
        /// </summary>
        private void ReSetUniteType()
        {
            // Only panels flagged IsUnite are checked. The union is every panel with the same
            // UniteIndex: two members of one type get UniteCount 2; two of different types, or a
            // lone flagged member, are reset to RevitPanelType with index −1 and count 0.
            foreach (var p in m_previewCurtain.Panels)
            {
                if (p.IsUnite == false)
                    continue;
                // The found set always includes the panel itself, so length 1 means it is alone;
                // three or more members meet neither test and are left as they are.
                var tempArray = m_previewCurtain.Panels.FindAll(q => q.UniteIndex == p.UniteIndex).ToArray();
                if (tempArray.Length == 2 && tempArray[0].PanelType.Id.IntegerValue == tempArray[1].PanelType.Id.IntegerValue)
                {
                    p.UniteCount = 2;
                }
                if ((tempArray.Length == 2 && (tempArray[0].PanelType.Id.IntegerValue != tempArray[1].PanelType.Id.IntegerValue))
                    || (tempArray.Length == 1 && tempArray[0].IsUnite))
                {
                    p.IsUnite = false;
                    p.UniteIndex = -1;
                    p.UniteCount = 0;
                    p.PanelType = p.RevitPanelType;
                }
            }
        }
        /// <summary>
        /// 根据操作段线设置嵌板类型
        /// </summary>
        /// <param name="panel2D"></param>
        private void SetPanelType(Panel2D panel2D)
        {
            // A panel is changed only when its FapLine lies within 0.001 of the selected SegLine.
            // Outside any union it takes the pending type and its unite fields are cleared;
            // otherwise it takes the UniteIndex of the union sharing its edge and the pending
            // type, with IsUnite left as it was.
            if (PublicUtility.GetDistanceToStraightLine(panel2D.FapLine, m_previewCurtain.TempTypeSelect.SegLine) < 0.001)
            {
                int uniteIndex;
                if (hadInUnitePanel(panel2D, out uniteIndex) == false)
                {
                    panel2D.PanelType = m_previewCurtain.TempTypeSelect.TempPanelType;
                    panel2D.IsUnite = false;
                    panel2D.UniteIndex = -1;
                    panel2D.UniteCount = 0;
                    return;
                }
                panel2D.UniteIndex = uniteIndex;
                panel2D.PanelType = m_previewCurtain.TempTypeSelect.TempPanelType;
            }
        }
        /// <summary>
        /// 创建所有Revit网格线
        /// </summary>
        private void CreatAllRevitGridLine()
        {
            // All existing U and V grid line IDs are gathered first and deleted in one
            // transaction; each preview line is then added in its own transaction at its first
            // point converted by m_matrix4.
            var allElementIds = new List<ElementId>();
            if (m_revitCurtain.RevitCurtainGrid.GetUGridLineIds().Count > 0)
            {
                allElementIds.AddRange(m_revitCurtain.RevitCurtainGrid.GetUGridLineIds().ToList());
            }
            if (m_revitCurtain.RevitCurtainGrid.GetVGridLineIds().Count > 0)
            {
                allElementIds.AddRange(m_revitCurtain.RevitCurtainGrid.GetVGridLineIds().ToList());
            }

            LZTransactionUtil.SetTransaction("移除所有的U、V网格线", m_revitCurtain.OwnDoc, (int)TransactionType.creatGridLine, () =>
            {
                m_doc.Delete(allElementIds);
            });
            foreach (var p in m_previewCurtain.ULines)
            {
                m_matrix4.XYZConvert(p.FirstPoint3D);
                LZTransactionUtil.SetTransaction("创建U方向新网格线", m_revitCurtain.OwnDoc, (int)TransactionType.creatGridLine, () =>
                {
                    // The first AddGridLine argument selects a U (true) or V (false) line, and the
                    // last asks Revit for a line of one segment only at the given point.
                    m_revitCurtain.RevitCurtainGrid.AddGridLine(true, m_matrix4.XYZConvert(p.FirstPoint3D), true);
                });
            }
            foreach (var p in m_previewCurtain.VLines)
            {
                m_matrix4.XYZConvert(p.FirstPoint3D);
                LZTransactionUtil.SetTransaction("创建V方向新网格线", m_revitCurtain.OwnDoc, (int)TransactionType.creatGridLine, () =>
                {
                    m_revitCurtain.RevitCurtainGrid.AddGridLine(false, m_matrix4.XYZConvert(p.FirstPoint3D), true);
                });
            }
        }
        /// <summary>
        /// 创建所有内部龙骨
        /// </summary>
        private void CreatAllInMullion()
        {
            // The mullion curves use the segment points converted to model coordinates.
            var lstGridIds = new List<ElementId>();
            // Each non-boundary segment of every U and V line becomes one mullion along a bound
            // line between its two converted end points, and the ID of the first returned element
            // is kept in creation order. U lines pass the Z part of row 2 of the matrix, V lines
            // that of row 1.
            m_previewCurtain.ULines.ForEach(p =>
            {
                p.SegmentLines.ForEach(q =>
                {
                    if (q.IsBoundSegmentLine == false)
                    {
                        m_matrix4.XYZConvert(q.FirstPoint3D);
                        m_matrix4.XYZConvert(q.SecondPoint3D);
                        lstGridIds.Add(m_doc.Create.NewMullions(new Curve[]
                        {
                            Line.CreateBound(m_matrix4.XYZConvert(q.FirstPoint3D), m_matrix4.XYZConvert(q.SecondPoint3D))
                        }, m_matrix4.Row2Value.TransformWithOutNormalize().Z, m_revitCurtain.RevitCurtainWall, null).First().Id);
                    }
                });
            });
            m_previewCurtain.VLines.ForEach(p =>
            {
                p.SegmentLines.ForEach(q =>
                {
                    if (q.IsBoundSegmentLine == false)
                    {
                        m_matrix4.XYZConvert(q.FirstPoint3D);
                        m_matrix4.XYZConvert(q.SecondPoint3D);
                        lstGridIds.Add(m_doc.Create.NewMullions(new Curve[]
                        {
                            Line.CreateBound(m_matrix4.XYZConvert(q.FirstPoint3D), m_matrix4.XYZConvert(q.SecondPoint3D))
                        }, m_matrix4.Row1Value.TransformWithOutNormalize().Z, m_revitCurtain.RevitCurtainWall, null).First().Id);
                    }
                });
            });
            // After a regenerate, every grid line then on the wall is deleted;
            // SetCurtainWallLayout then writes the wall's layout parameters, and any grid lines
            // present after that are deleted too before the final regenerate.
            LZTransactionUtil.SetTransaction("创建内部龙骨", m_revitCurtain.OwnDoc, (int)TransactionType.creatGridLine, () =>
            {
                m_doc.Regenerate();
                var temp = m_revitCurtain.RevitCurtainGrid.GetUGridLineIds().ToList();
                temp.AddRange(m_revitCurtain.RevitCurtainGrid.GetVGridLineIds().ToList());
                m_doc.Delete(temp);
                m_doc.Regenerate();

                this.SetCurtainWallLayout(m_revitCurtain.RevitCurtainWall);

                m_doc.Delete(m_revitCurtain.RevitCurtainWall.CurtainGrid.GetVGridLineIds().ToList());
                m_doc.Delete(m_revitCurtain.RevitCurtainWall.CurtainGrid.GetUGridLineIds().ToList());
                m_doc.Regenerate();
            });
            // j walks GetMullionIds in step with lstGridIds, so the k-th created mullion takes the
            // type of the wall's k-th mullion; GetMullionIds is read again on every pass.
            int j = 0;
            LZTransactionUtil.SetTransaction("更改内部龙骨类型", m_revitCurtain.OwnDoc, (int)TransactionType.creatGridLine, () =>
            {
                foreach (var p in lstGridIds)
                {
                    m_doc.GetElement(p).ChangeTypeId(m_doc.GetElement(m_revitCurtain.RevitCurtainWall.CurtainGrid.GetMullionIds().ToList()[j]).GetTypeId());
                    j++;
                }
                m_doc.Regenerate();
            });
        }
        /// <summary>
        /// 创建边界龙骨
        /// </summary>
        private void CreatRevitBoundaryMullion()
        {
            // Only preview TypeIds change here; each boundary line's type name is looked up among
            // the mullion legends. One U line resolves its X type, two resolve both Y types, and
            // more resolve the Y types of the first and last, such as ULines[0] and ULines[3] with
            // four lines.
            LZTransactionUtil.SetTransaction("创建边界线", m_revitCurtain.OwnDoc, (int)TransactionType.creatGridLine, () =>
            {
                if (m_previewCurtain.ULines.Count == 1)//X方向为边线
                {
                    m_previewCurtain.ULines[0].XMullionType.TypeId =
                        m_mullionLegends.Find(q => q.TypeName == m_previewCurtain.ULines[0].XMullionType.TypeName).TypeId;
                }
                else if (m_previewCurtain.ULines.Count == 2)//X方向左右为边线
                {
                    m_previewCurtain.ULines[0].YMullionType.TypeId =
                        m_mullionLegends.Find(q => q.TypeName == m_previewCurtain.ULines[0].YMullionType.TypeName).TypeId;
                    m_previewCurtain.ULines[1].YMullionType.TypeId =
                        m_mullionLegends.Find(q => q.TypeName == m_previewCurtain.ULines[1].YMullionType.TypeName).TypeId;

                }
                else
                {
                    m_previewCurtain.ULines[0].YMullionType.TypeId =
                        m_mullionLegends.Find(q => q.TypeName == m_previewCurtain.ULines[0].YMullionType.TypeName).TypeId;
                    m_previewCurtain.ULines[m_previewCurtain.ULines.Count - 1].YMullionType.TypeId =
                        m_mullionLegends.Find(q => q.TypeName == m_previewCurtain.ULines[m_previewCurtain.ULines.Count - 1].YMullionType.TypeName).TypeId;
                }

                // V lines follow the same count rule on their X type: the single line, both of
                // two, or the first and last.
                if (m_previewCurtain.VLines.Count == 1)//Y方向为边线
                {
                    m_previewCurtain.VLines[0].XMullionType.TypeId =
                        m_mullionLegends.Find(q => q.TypeName == m_previewCurtain.VLines[0].XMullionType.TypeName).TypeId;
                }
                else if (m_previewCurtain.VLines.Count == 2)//Y方向上下为边线
                {
                    m_previewCurtain.VLines[0].XMullionType.TypeId =
                        m_mullionLegends.Find(q => q.TypeName == m_previewCurtain.VLines[0].XMullionType.TypeName).TypeId;
                    m_previewCurtain.VLines[1].XMullionType.TypeId =
                        m_mullionLegends.Find(q => q.TypeName == m_previewCurtain.VLines[1].XMullionType.TypeName).TypeId;
                }
                else
                {
                    m_previewCurtain.VLines[0].XMullionType.TypeId =
                        m_mullionLegends.Find(q => q.TypeName == m_previewCurtain.VLines[0].XMullionType.TypeName).TypeId;
                    m_previewCurtain.VLines[m_previewCurtain.VLines.Count - 1].XMullionType.TypeId =
                        m_mullionLegends.Find(q => q.TypeName == m_previewCurtain.VLines[m_previewCurtain.VLines.Count - 1].XMullionType.TypeName).TypeId;
                }
            });
        }
        /// <summary>
        /// 创建嵌板图元类型
        /// </summary>
        private void SetRevitPanelsType()
        {
            Trace.WriteLine("sssssssssssssssssssssssss");
            foreach (var p in m_previewCurtain.Panels)
            {
                // An element matches when its 宽度 and 高度 parameters, scaled by Feet2Millimeters,
                // are within 1 of the panel's Width and Height and its 偏移 less the panel shape's
                // exact length is within 1 of Level; the 偏移 value is used unscaled. The first
                // match in RevitElement is taken.
                var tempEle = m_revitCurtain.RevitElement.Find(q =>
                {
                    var level = q.LookupParameter("偏移").AsDouble() - p.Shape.GetExactLength();
                    return (Math.Abs(q.LookupParameter("宽度").AsDouble() * PublicUtility.Feet2Millimeters - p.Width) < 1
                        && Math.Abs(q.LookupParameter("高度").AsDouble() * PublicUtility.Feet2Millimeters - p.Height) < 1
                        && Math.Abs(level - p.Level) < 1);
                });

                // Panels with no matching element are skipped and left as they are.
                if (tempEle == null)
                {
                    Trace.WriteLine("没有匹配到");
                    continue;
                }
                // A panel outside any union is retyped alone, in its own transaction.
                if (p.IsUnite == false)
                {
                    LZTransactionUtil.SetTransaction("创建嵌板类型", m_revitCurtain.OwnDoc, (int)TransactionType.creatGridLine, () =>
                    {
                        tempEle.ChangeTypeId(p.PanelType.Id);
                    });
                }
                else
                {
                    if (p.UniteCount == 2)
                    {
                        // A two-member union looks up both members, then the elements whose 偏移,
                        // less each member's shape length, equals this panel's Level within 10e-6
                        // for both members at once. Two such elements are both retyped, one is
                        // retyped alone, any other count changes nothing.
                        var tempArray = m_previewCurtain.Panels.FindAll(q => q.UniteIndex == p.UniteIndex).ToArray();
                        if (tempArray.Length == 2)
                        {
                            var tempEles = m_revitCurtain.RevitElement.FindAll(q =>
                            {
                                var tempLevel0 = q.LookupParameter("偏移").AsDouble() - (tempArray[0].Shape.GetExactLength());
                                var tempLevel1 = q.LookupParameter("偏移").AsDouble() - (tempArray[1].Shape.GetExactLength());
                                return (Math.Abs(p.Level - tempLevel0) < 10e-6 && Math.Abs(p.Level - tempLevel1) < 10e-6);
                            });

                            if (tempEles.Count == 2)
                            {
                                LZTransactionUtil.SetTransaction("创建嵌板类型", m_revitCurtain.OwnDoc, (int)TransactionType.creatGridLine, () =>
                                {
                                    tempEles[0].ChangeTypeId(p.PanelType.Id);
                                    tempEles[1].ChangeTypeId(p.PanelType.Id);
                                });
                            }
                            else if (tempEles.Count == 1)
                            {
                                LZTransactionUtil.SetTransaction("创建嵌板类型", m_revitCurtain.OwnDoc, (int)TransactionType.creatGridLine, () =>
                                {
                                    tempEles[0].ChangeTypeId(p.PanelType.Id);
                                });
                            }
                        }
                    }
                    else if (p.UniteIndex != -1 && p.UniteCount == 1)
                    {
                        LZTransactionUtil.SetTransaction("创建嵌板类型", m_revitCurtain.OwnDoc, (int)TransactionType.creatGridLine, () =>
                        {
                            tempEle.ChangeTypeId(p.PanelType.Id);
                        });
                    }
                }
            }
        }
        /// <summary>
        /// 合成赋值嵌板类型
        /// </summary>
        /// <param name="panel2D"></param>
        /// <param name="eles"></param>
        private void SetRevitPanelType(Panel2D panel2D, List<Element> eles)
        {
            // For a two-member union, each member is matched to the first element whose 偏移 less
            // that member's shape length is within 10e-3, that is 0.01, of the member's Level.
            // Without a first match nothing happens; otherwise the first element takes the panel's
            // type and the second, if found, is deleted, in one transaction.
            var tempPanels = m_previewCurtain.Panels.FindAll(q => q.UniteIndex == panel2D.UniteIndex);
            if (tempPanels != null && tempPanels.Count == 2)
            {
                var ele1 = eles.Find(q =>
                {
                    var tempLevel1 = q.LookupParameter("偏移").AsDouble() - (tempPanels[0].Shape.GetExactLength());
                    return Math.Abs(tempPanels[0].Level - tempLevel1) < 10e-3;
                });
                if (ele1 == null)
                    return;

                var ele2 = eles.Find(q =>
                {
                    var tempLevel1 = q.LookupParameter("偏移").AsDouble() - (tempPanels[1].Shape.GetExactLength());
                    return Math.Abs(tempPanels[1].Level - tempLevel1) < 10e-3;
                });
                LZTransactionUtil.SetTransaction("移除嵌板", m_revitCurtain.OwnDoc, (int)TransactionType.creatGridLine, () =>
                {
                    ele1.ChangeTypeId(panel2D.PanelType.Id);
                    if (ele2 != null)
                    {
                        m_doc.Delete(ele2.Id);
                    }
                    m_doc.Regenerate();
                });
            }
        }
        /// <summary>
        /// 根据网格线集合储存区段龙骨类型
        /// </summary>
        /// <param name="lines"></param>
        private void GetMullionLegends(List<GridLine2D> lines)
        {
            // Type IDs of the wall's current grid-line elements are collected as distinct
            // integers, as are the first, centre and second mullion type IDs of every segment in
            // lines. Each wall type ID no segment uses is deleted in its own transaction: wall
            // types {10, 20} against segment types {10, 30} delete element 20.
            var typeList = new List<int>();
            typeList.AddRange(m_revitCurtain.RevitCurtainWall.CurtainGrid.GetUGridLineIds().Select(p => m_doc.GetElement(p).GetTypeId().IntegerValue));
            typeList.AddRange(m_revitCurtain.RevitCurtainWall.CurtainGrid.GetVGridLineIds().Select(p => m_doc.GetElement(p).GetTypeId().IntegerValue));
            typeList = typeList.Distinct().ToList();

            var typeList2 = new List<int>();
            lines.ForEach(p =>
            {
                p.SegmentLines.ForEach(q =>
                {
                    typeList2.Add(q.FirstSeg2dMullionType.TypeId.IntegerValue);
                    typeList2.Add(q.CenterSeg2dMullionType.TypeId.IntegerValue);
                    typeList2.Add(q.SecondSeg2dMullionType.TypeId.IntegerValue);
                });
            });
            typeList2 = typeList2.Distinct().ToList();
            typeList.ForEach(p =>
            {
                if (typeList2.Count(q => q == p) == 0)
                {
                    LZTransactionUtil.SetTransaction("移除非线类型", m_revitCurtain.OwnDoc, (int)TransactionType.creatGridLine, () =>
                    {
                        m_doc.Delete(new ElementId(p));
                    });
                }
            });
        }
        /// <summary>
        /// 预览新增曲线
        /// </summary>
        /// <param name="index"></param>
        /// <param name="value"></param>
        /// <param name="isUGridLine"></param>
        /// <param name="isMoveGrid"></param>
        private void CreatLine2d(int index, float value, bool isUGridLine, bool isMoveGrid)
        {
            // A line gets one more segment than there are cut positions along it (SecondSegment2dU
            // for a U line, SecondSegment2dV for a V line). A U line keeps x = value and walks
            // along y; a V line keeps y = value and walks along x.
            var gridLine = new GridLine2D();
            for (var i = 0; i < (isUGridLine ? m_previewCurtain.SecondSegment2dU : m_previewCurtain.SecondSegment2dV).Length + 1; i++)
            {
                var segment = new SegmentLine2D();
                // Segment i starts at cut i − 1, or at 0 for i = 0. Example with U cuts {1000,
                // 2000} and AllWidth 3000: the three segments start at 0, 1000 and 2000 and end at
                // 1000 + m, 2000 + m and 3000, where m is SecondSegment1MenLength.
                segment.FirstPoint2D = new System.Windows.Point(isUGridLine ? value : (i == 0 ? 0 : (m_previewCurtain.SecondSegment2dV.Length > (i - 1 >= 0 ? i - 1 : 0) ? m_previewCurtain.SecondSegment2dV[i - 1] : m_previewCurtain.AllWidth)),
                    isUGridLine ? (i == 0 ? 0 : (m_previewCurtain.SecondSegment2dU.Length > (i - 1 >= 0 ? i - 1 : 0) ? m_previewCurtain.SecondSegment2dU[i - 1] : m_previewCurtain.AllWidth)) : value);
                // The centre and end points sit one SecondSegment1MenLength either side of the
                // i-th cut. On the last iteration, where i equals Length, AllWidth stands in for
                // the cut and is the end point.
                segment.CenterPoint2D = new System.Windows.Point(isUGridLine ? value : (m_previewCurtain.SecondSegment2dV.Length > i ? m_previewCurtain.SecondSegment2dV[i] : m_previewCurtain.AllWidth) - PublicUtility.SecondSegment1MenLength,
                    isUGridLine ? (m_previewCurtain.SecondSegment2dU.Length > i ? m_previewCurtain.SecondSegment2dU[i] : m_previewCurtain.AllWidth) - PublicUtility.SecondSegment1MenLength : value);
                segment.SecondPoint2D = new System.Windows.Point(isUGridLine ? value : (m_previewCurtain.SecondSegment2dV.Length > i ? m_previewCurtain.SecondSegment2dV[i] + PublicUtility.SecondSegment1MenLength : m_previewCurtain.AllWidth),
                    isUGridLine ? (m_previewCurtain.SecondSegment2dU.Length > i ? m_previewCurtain.SecondSegment2dU[i] + PublicUtility.SecondSegment1MenLength : m_previewCurtain.AllWidth) : value);
                // All three mullion names of a segment copy the centre type name of one
                // AllGridLine entry. For a U line that entry is i − 1, or 1 when i = 0; for a V
                // line it is i plus the wall's U grid line count, so with 3 U grid lines segment 2
                // of a V line reads AllGridLine[5].
                segment.FirstSeg2dMullionType.TypeName = m_previewCurtain.AllGridLine[
                    i > 0 ?
                        ((isUGridLine ? i - 1 : i) + (m_currentCurtainGrid.GetUGridLineIds().Count * (isUGridLine ? 0 : 1)))
                        : (isUGridLine ? 1 : 0) + (m_currentCurtainGrid.GetUGridLineIds().Count * (isUGridLine ? 0 : 1))
                        ].CenterSeg2dMullionType.TypeName;
                segment.CenterSeg2dMullionType.TypeName = m_previewCurtain.AllGridLine[
                    i > 0 ?
                        ((isUGridLine ? i - 1 : i) + (m_currentCurtainGrid.GetUGridLineIds().Count * (isUGridLine ? 0 : 1)))
                        : (isUGridLine ? 1 : 0) + (m_currentCurtainGrid.GetUGridLineIds().Count * (isUGridLine ? 0 : 1))
                        ].CenterSeg2dMullionType.TypeName;
                segment.SecondSeg2dMullionType.TypeName = m_previewCurtain.AllGridLine[
                    i > 0 ?
                        ((isUGridLine ? i - 1 : i) + (m_currentCurtainGrid.GetUGridLineIds().Count * (isUGridLine ? 0 : 1)))
                        : (isUGridLine ? 1 : 0) + (m_currentCurtainGrid.GetUGridLineIds().Count * (isUGridLine ? 0 : 1))
                        ].CenterSeg2dMullionType.TypeName;
                gridLine.SegmentLines.Add(segment);
            }
            if (isUGridLine)
            {
                // Each call shifts the first PublicUtility.SecondSegment2dTempUIndex entries of
                // SecondSegment2dTempU by 60.
                for (var i = 0; i < PublicUtility.SecondSegment2dTempUIndex; i++)
                {
                    m_previewCurtain.SecondSegment2dTempU[i] = m_previewCurtain.SecondSegment2dTempU[i] + 60;
                }
                // The new U line copies its mullion type names from the U line before the
                // insertion index, or from ULines[0] when the index is 0.
                gridLine.XMullionType.TypeName = m_previewCurtain.ULines[index - 1 >= 0 ? index - 1 : 0].XMullionType.TypeName;
                gridLine.YMullionType.TypeName = m_previewCurtain.ULines[index - 1 >= 0 ? index - 1 : 0].YMullionType.TypeName;
                gridLine.CurtainGrid = m_currentCurtainGrid;
                // A moved line keeps index as LineIndex; an added line gets index − 1, which is −1
                // when the index is 0.
                gridLine.LineIndex = isMoveGrid ? index : index - 1;
                // Index records the U line count before the new line is inserted.
                gridLine.Index = m_previewCurtain.ULines.Count;
                // The line runs at TempXValue from y = 0 to y = AllWidth.
                gridLine.FirstPoint2D = new System.Windows.Point(m_previewCurtain.TempTypeSelect.TempXValue, 0);
                gridLine.SecondPoint2D = new System.Windows.Point(m_previewCurtain.TempTypeSelect.TempXValue,
                    m_previewCurtain.AllWidth);
                // Segment ends lying at y = 0 or y = AllWidth are replaced by the line's own end
                // points, so the outer segments share the line's exact end coordinates.
                for (var i = 0; i < m_previewCurtain.SecondSegment2dU.Length + 1; i++)
                {
                    if (gridLine.SegmentLines[i].FirstPoint2D.Y.IsNearlyEqual(0))
                    {
                        gridLine.SegmentLines[i].FirstPoint2D = gridLine.FirstPoint2D;
                    }
                    if (gridLine.SegmentLines[i].SecondPoint2D.Y.IsNearlyEqual(m_previewCurtain.AllWidth))
                    {
                        gridLine.SegmentLines[i].SecondPoint2D = gridLine.SecondPoint2D;
                    }
                }
                if (isMoveGrid)
                {
                    // An add inserts at index - 1, or at 0 when index is 0, which
                    // GetLineIndexByMoveOrAdd returns when nothing matched.
                    m_previewCurtain.ULines.Insert(index, gridLine);
                }
                else
                {
                    m_previewCurtain.ULines.Insert(index - 1 >= 0 ? index - 1 : 0, gridLine);
                }
            }
            else
            {
                // Same shift of 60 on the first SecondSegment2dTempVIndex entries of the V
                // temporary cuts.
                for (var i = 0; i < PublicUtility.SecondSegment2dTempVIndex; i++)
                {
                    m_previewCurtain.SecondSegment2dTempV[i] = m_previewCurtain.SecondSegment2dTempV[i] + 60;
                }
                // V lines take their names from AllGridLine, not VLines: the X name from index − 1
                // and the Y name from index, both clamped to 0, so index 3 reads entries 2 and 3.
                gridLine.XMullionType.TypeName =
                    m_previewCurtain.AllGridLine[index - 1 >= 0 ? index - 1 : 0].XMullionType.TypeName;
                gridLine.YMullionType.TypeName =
                    m_previewCurtain.AllGridLine[index - 1 >= 0 ? index : 0].YMullionType.TypeName;
                gridLine.CurtainGrid = m_currentCurtainGrid;
                gridLine.LineIndex = isMoveGrid ? index : index - 1;
                gridLine.Index = m_previewCurtain.VLines.Count;
                // The line runs at TempYValue from x = 0 to x = AllWidth.
                gridLine.FirstPoint2D = new System.Windows.Point(0, m_previewCurtain.TempTypeSelect.TempYValue);
                gridLine.SecondPoint2D = new System.Windows.Point(m_previewCurtain.AllWidth,
                    m_previewCurtain.TempTypeSelect.TempYValue);
                // Same end snapping, on x = 0 and x = AllWidth.
                for (var i = 0; i < m_previewCurtain.SecondSegment2dV.Length + 1; i++)
                {
                    if (gridLine.SegmentLines[i].FirstPoint2D.X.IsNearlyEqual(0))
                    {
                        gridLine.SegmentLines[i].FirstPoint2D = gridLine.FirstPoint2D;
                    }
                    if (gridLine.SegmentLines[i].SecondPoint2D.X.IsNearlyEqual(m_previewCurtain.AllWidth))
                    {
                        gridLine.SegmentLines[i].SecondPoint2D = gridLine.SecondPoint2D;
                    }
                }
                if (isMoveGrid)
                {
                    // Same insertion rule as the U branch: index for a move, index − 1 clamped to
                    // 0 for an add.
                    m_previewCurtain.VLines.Insert(index, gridLine);
                }
                else
                {
                    m_previewCurtain.VLines.Insert(index - 1 >= 0 ? index - 1 : 0, gridLine);
                }
            }
        }
        /// <summary>
        /// 获取拖动或者新增的网格线下标
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private int GetLineIndexByMoveOrAdd(ref double value)
        {
            // Matching uses exact double equality, so a value that differs by any rounding finds
            // no cut. U cuts are searched before V cuts, so a value present in both gets the U
            // result.
            for (var i = 0; i < m_previewCurtain.FirstSegment2dU.Length - 1; i++)
            {
                if (value == m_previewCurtain.FirstSegment2dU[i])
                {
                    // The last cut has no following cut, so it is not matched here.
                    var result = m_previewCurtain.SecondSegment2dU.ToList().Lower_Bound((m_previewCurtain.FirstSegment2dU[i] + m_previewCurtain.FirstSegment2dU[i + 1]) / 2);
                    // Example: with FirstSegment2dU {0, 1000, 2000} and value 1000, i = 1, the
                    // midpoint 1500 goes to Lower_Bound over SecondSegment2dU, value becomes the
                    // entry at the index it returns, and 2 is returned.
                    value = m_previewCurtain.SecondSegment2dU[result];
                    return i + 1;
                }
            }
            for (var i = 0; i < m_previewCurtain.FirstSegment2dV.Length - 1; i++)
            {
                if (value == m_previewCurtain.FirstSegment2dV[i])
                {
                    // V cuts follow the same rule, writing back an entry of SecondSegment2dV.
                    var result = m_previewCurtain.SecondSegment2dV.ToList().Lower_Bound((m_previewCurtain.FirstSegment2dV[i] + m_previewCurtain.FirstSegment2dV[i + 1]) / 2);
                    value = m_previewCurtain.SecondSegment2dV[result];
                    return i + 1;
                }
            }
            // 0 means nothing matched; the caller then inserts at 0.
            return 0;
        }
        /// <summary>
        /// 重置网格线小区段LineIndex数值
        /// </summary>
        private void ReSetGridLinePath()
        {
            // gridLineIndex counts moved U lines from 1 and advances only for them; other U lines
            // are skipped without being numbered.
            var gridLineIndex = 1;
            foreach (var p in m_previewCurtain.ULines)
            {
                if (p.IsMoveCurtainGridLine == false)
                {
                    continue;
                }
                for (var i = 0; i < m_previewCurtain.SecondSegment2dU.Length + 1; i++)
                {
                    // A V line qualifies when one of its end points is within 10e-6 of this U line
                    // and PointInStraightLine holds for its second point. The search does not use
                    // i, so every segment of the line receives the same V index.
                    var lineIndex = m_previewCurtain.VLines.FindIndex(q =>
                    {
                        if ((PublicUtility.GetDistanceToStraightLine(q.FirstPoint2D, p.FirstPoint2D,
                            p.SecondPoint2D) < 10e-6 || PublicUtility.GetDistanceToStraightLine(q.SecondPoint2D, p.FirstPoint2D,
                            p.SecondPoint2D) < 10e-6) && PublicUtility.PointInStraightLine(q.SecondPoint2D, p.FirstPoint2D,
                            p.SecondPoint2D))
                        {
                            return true;
                        }
                        return false;
                    });
                    if (lineIndex == -1)
                        continue;
                    // UGridLineIndex is the position of the U line whose LineIndex equals the
                    // moved-line count, or −1 when none has it; with no qualifying V line the
                    // segment keeps its old indices.
                    p.SegmentLines[i].UGridLineIndex = m_previewCurtain.ULines.FindIndex(
                        q => q.LineIndex == gridLineIndex);
                    p.SegmentLines[i].VGridLineIndex = lineIndex;
                }
                gridLineIndex++;
            }
        }
        /// <summary>
        /// 根据操作段获取嵌板
        /// </summary>
        /// <param name="gridLineIndex"></param>
        /// <param name="segLineIndex"></param>
        /// <param name="isLastIndex"></param>
        /// <returns></returns>
        private Panel2D[] GetPanelByUIndex(int gridLineIndex, int segLineIndex, bool isLastIndex)
        {
            // Without isLastIndex, the two panels on either side of the given U segment are
            // returned, GetPanel() and GetPanel(true).
            Panel2D[] panels = null;
            if (isLastIndex == false)
            {
                panels = new[] { m_previewCurtain.ULines[gridLineIndex].SegmentLines[segLineIndex].GetPanel(), m_previewCurtain.ULines[gridLineIndex].SegmentLines[segLineIndex].GetPanel(true) };
            }
            else
            {
                var firstIndex = 0;
                var secondIndex = 0;
                // Otherwise a V line is sought whose end points share the Y values of this U
                // line's end points; each of its ends scores 0 when within 10e-6 of the U line
                // with PointInStraightLine holding, else ULines.Count, and it is accepted when
                // both ends score alike. Null when none qualifies.
                var temp = m_previewCurtain.VLines.FindIndex(p =>
                {
                    if (m_previewCurtain.ULines[gridLineIndex].FirstPoint2D.Y.IsNearlyEqual(p.FirstPoint2D.Y) &&
                        m_previewCurtain.ULines[gridLineIndex].SecondPoint2D.Y.IsNearlyEqual(p.SecondPoint2D.Y))
                    {
                        firstIndex = PublicUtility.GetDistanceToStraightLine(p.FirstPoint2D,
                            m_previewCurtain.ULines[gridLineIndex].FirstPoint2D,
                            m_previewCurtain.ULines[gridLineIndex].SecondPoint2D) < 10e-6 && PublicUtility.PointInStraightLine(p.FirstPoint2D,
                            m_previewCurtain.ULines[gridLineIndex].FirstPoint2D,
                            m_previewCurtain.ULines[gridLineIndex].SecondPoint2D) ? 0 : m_previewCurtain.ULines.Count;
                        secondIndex = PublicUtility.GetDistanceToStraightLine(p.SecondPoint2D,
                            m_previewCurtain.ULines[gridLineIndex].FirstPoint2D,
                            m_previewCurtain.ULines[gridLineIndex].SecondPoint2D) < 10e-6 && PublicUtility.PointInStraightLine(p.SecondPoint2D,
                            m_previewCurtain.ULines[gridLineIndex].FirstPoint2D,
                            m_previewCurtain.ULines[gridLineIndex].SecondPoint2D) ? 0 : m_previewCurtain.ULines.Count;
                        if (Math.Abs(firstIndex - secondIndex) == 0)
                            return true;
                    }
                    return false;
                });
                if (temp == -1)
                    return null;
                panels = new[]
                {
                    m_previewCurtain.VLines[temp].SegmentLines[segLineIndex].GetPanel(),
                    m_previewCurtain.VLines[temp].SegmentLines[segLineIndex].GetPanel(true)
                };
            }
            return panels;
        }
        /// <summary>
        /// 根据操作段获取嵌板
        /// </summary>
        /// <param name="gridLineIndex"></param>
        /// <param name="segLineIndex"></param>
        /// <param name="isLastIndex"></param>
        /// <returns></returns>
        private Panel2D[] GetPanelByVIndex(int gridLineIndex, int segLineIndex, bool isLastIndex)
        {
            // Without isLastIndex, the two panels on either side of the given V segment are
            // returned.
            Panel2D[] panels = null;
            if (isLastIndex == false)
            {
                panels = new[] { m_previewCurtain.VLines[gridLineIndex].SegmentLines[segLineIndex].GetPanel(), m_previewCurtain.VLines[gridLineIndex].SegmentLines[segLineIndex].GetPanel(true) };
            }
            else
            {
                var firstIndex = 0;
                var secondIndex = 0;
                // Here the candidate U line must share the X values of the V line's end points,
                // and ends off the V line score VLines.Count; its segment at segLineIndex supplies
                // the pair.
                var temp = m_previewCurtain.ULines.FindIndex(p =>
                {
                    if (m_previewCurtain.VLines[gridLineIndex].FirstPoint2D.X.IsNearlyEqual(p.FirstPoint2D.X) &&
                        m_previewCurtain.VLines[gridLineIndex].SecondPoint2D.X.IsNearlyEqual(p.SecondPoint2D.X))
                    {
                        firstIndex = PublicUtility.GetDistanceToStraightLine(p.FirstPoint2D,
                            m_previewCurtain.VLines[gridLineIndex].FirstPoint2D,
                            m_previewCurtain.VLines[gridLineIndex].SecondPoint2D) < 10e-6 && PublicUtility.PointInStraightLine(p.FirstPoint2D,
                            m_previewCurtain.VLines[gridLineIndex].FirstPoint2D,
                            m_previewCurtain.VLines[gridLineIndex].SecondPoint2D) ? 0 : m_previewCurtain.VLines.Count;
                        secondIndex = PublicUtility.GetDistanceToStraightLine(p.SecondPoint2D,
                            m_previewCurtain.VLines[gridLineIndex].FirstPoint2D,
                            m_previewCurtain.VLines[gridLineIndex].SecondPoint2D) < 10e-6 && PublicUtility.PointInStraightLine(p.SecondPoint2D,
                            m_previewCurtain.VLines[gridLineIndex].FirstPoint2D,
                            m_previewCurtain.VLines[gridLineIndex].SecondPoint2D) ? 0 : m_previewCurtain.VLines.Count;
                        if (Math.Abs(firstIndex - secondIndex) == 0)
                            return true;
                    }
                    return false;
                });
                if (temp == -1)
                    return null;
                panels = new[]
                { 
                    m_previewCurtain.ULines[temp].SegmentLines[segLineIndex].GetPanel(), 
                    m_previewCurtain.ULines[temp].SegmentLines[segLineIndex].GetPanel(true)
                };
            }
            return panels;
        }
        /// <summary>
        /// 新建或修改合成嵌板
        /// </summary>
        /// <param name="panel1"></param>
        /// <param name="panel2"></param>
        /// <param name="segLine"></param>
        private void CreatOrEditUnitePanel(Panel2D panel1, Panel2D panel2, SegmentLine2D segLine)
        {
            // panel1 always takes the segment's SegIndex. When a registered unite panel has that
            // index or panel2's index, every such registered panel takes panel2's type and is
            // flagged united, and panel1 changes only if it is among them; otherwise panel1 is
            // flagged and registered as the first of its union.
            panel1.UniteIndex = (int)segLine.SegIndex;
            if ((m_previewCurtain.CreatUnitePanels.Count(p => p.UniteIndex == panel1.UniteIndex || p.UniteIndex == panel2.UniteIndex)) > 0)
            {
                panel1.UniteIndex = (int)segLine.SegIndex;
                m_previewCurtain.CreatUnitePanels.Where(p => p.UniteIndex == panel1.UniteIndex || p.UniteIndex == panel2.UniteIndex)
                .ToList()
                .ForEach(p =>
                {
                    p.PanelType = panel2.PanelType;
                    p.IsUnite = true;
                });
            }
            else
            {
                panel1.IsUnite = true;
                m_previewCurtain.CreatUnitePanels.Add(panel1);
            }
        }
        /// <summary>
        /// 判断嵌板是否已经合成
        /// </summary>
        /// <param name="panel"></param>
        /// <param name="uniteIndex"></param>
        /// <returns></returns>
        private bool hadInUnitePanel(Panel2D panel, out int uniteIndex)
        {
            // A registered panel matches on the U edge when its FapLine is within 10e-6 of this
            // panel's and PointInStraightLine holds for this panel's FapLine first point, or
            // likewise on the V edge through FspLine. The U match is preferred; with neither,
            // uniteIndex is 0 and false is returned.
            var tempUPanel = m_previewCurtain.CreatUnitePanels.Find(p =>
            {
                if (PublicUtility.GetDistanceToStraightLine(panel.FapLine, p.FapLine) < 10e-6 &&
                PublicUtility.PointInStraightLine(panel.FapLine.FirstPoint, p.FapLine))
                    return true;
                return false;
            });
            var tempVPanel = m_previewCurtain.CreatUnitePanels.Find(p =>
            {
                if (PublicUtility.GetDistanceToStraightLine(panel.FspLine, p.FspLine) < 10e-6 &&
                PublicUtility.PointInStraightLine(panel.FspLine.FirstPoint, p.FspLine))
                    return true;
                return false;
            });
            if (tempUPanel == null && tempVPanel == null)
            {
                uniteIndex = 0;
                return false;
            }
            uniteIndex = tempUPanel == null ? tempVPanel.UniteIndex : tempUPanel.UniteIndex;
            return true;
        }
        /// <summary>
        /// 布置幕墙布局(均分布置)
        /// </summary>
        /// <param name="wall"></param>
        private void SetCurtainWallLayout(Wall wall)
        {
            // lineLength is the straight distance between the location curve's end points, so an
            // arc wall gives its chord. Each of the two parameters is set to the integer 1 and
            // then to twice that length, so ends 6 ft apart give 12.
            var param = wall.LookupParameter("类型");
            var lineLength =
                wall.GetWallLocationLine().GetCurve().GetEndPoint(0).DistanceTo(
                    wall.GetWallLocationLine().GetCurve().GetEndPoint(1));
            param.Set(1); //固定距离类型 
            param.Set(lineLength * 2);
            param = wall.LookupParameter("垂直网格");
            param.Set(1); //固定距离类型
            param.Set(lineLength * 2);
        }
        #endregion
    }
}
