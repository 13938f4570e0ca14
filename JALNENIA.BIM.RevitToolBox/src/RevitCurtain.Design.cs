/*
 * Links a curtain wall to a 2D preview: wall positions are measured as distance along the plan
 * line of the origin curve from its start and as height above the wall bottom, and CurtainCanvas
 * turns them into pixels and back. Each edit opens its own transaction through LZTransactionUtil,
 * and several then call CheckAndDivideCells so the cached grid lines, mullions and panels are read
 * again. Cell indices run row by row from the bottom, and by column from the wall start, built
 * from the sorted U and V positions; CellIndexAt and CurtainDesignCell share that layout. Methods
 * taking pixel coordinates read Canvas, which must be set first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// The design side of RevitCurtain used by DesignCurtainForm: the wall's grid positions on the
    /// preview canvas, the grid and mullion edits (each in its own transaction) and the uniform
    /// layout written on OK.
    /// </summary>
    public partial class RevitCurtain
    {
        /// <summary>
        /// 设计窗口的构造函数: 幕墙、定位线、偏移和已检查的角点与嵌板
        /// </summary>
        public RevitCurtain(LzDocument lzDoc, Wall curtainWall, Curve originCurve, int offset, List<XYZ> vertices, List<Element> panels)
        {
            m_lzDocument = lzDoc;
            m_curtainWall = curtainWall;
            m_doc = lzDoc.Doc;
            m_activeCurtainGrid = curtainWall.CurtainGrid;
            // Only the origin curve's end points are kept; every along-wall distance later uses
            // the straight plan line between them.
            XYZ start = originCurve.GetEndPoint(0), end = originCurve.GetEndPoint(1);
            m_startPoint = new Vector4(start.X, start.Y, start.Z);
            m_endPoint = new Vector4(end.X, end.Y, end.Z);
            m_moveOffset = offset;
            // Null vertex or panel lists become empty lists.
            m_GridVertexesXYZ = vertices ?? new List<XYZ>();
            m_panels = panels ?? new List<Element>();
            GetULines();
            GetVLines();
            GetMullions();
            Grids = new CurtainDesignGrids(this);
            CurtainType = new CurtainDesignType();
        }

        /// <summary>
        /// 幕墙所在的文档、幕墙、网格和嵌板(与 CurtainWall、ActiveCurtainGrid、Panels 相同)
        /// </summary>
        public Document OwnDoc { get { return m_doc; } }
        public Wall RevitCurtainWall { get { return m_curtainWall; } }
        public CurtainGrid RevitCurtainGrid { get { return m_activeCurtainGrid; } }
        public List<Element> RevitElement { get { return m_panels; } }

        /// <summary>
        /// 是否已分析, 是否合成, 操作状态(预览编辑用)
        /// </summary>
        public bool IsAnalyse { get; set; }
        public bool IsUniteCurtain { get; set; }
        public EnumOperateState OperateState { get; set; }

        /// <summary>
        /// 网格外框的角点
        /// </summary>
        public List<XYZ> Vertices { get { return m_GridVertexesXYZ; } set { m_GridVertexesXYZ = value; } }

        /// <summary>
        /// 网格线的编辑
        /// </summary>
        public CurtainDesignGrids Grids { get; private set; }

        /// <summary>
        /// 竖梃的设置
        /// </summary>
        public CurtainDesignType CurtainType { get; private set; }

        /// <summary>
        /// 鼠标所在的格子
        /// </summary>
        public CurtainDesignCell CurrentCloestCell { get; internal set; }

        /// <summary>
        /// 鼠标悬停的网格线编号(从 1 起, 先横向后竖向)
        /// </summary>
        public int CurrentGridNo { get; internal set; }

        /// <summary>
        /// 上次操作的说明
        /// </summary>
        public string Message { get; internal set; }

        public bool VertMullionPositivePositionFlag { get; set; }
        public bool VertMullionNegativePositionFlag { get; set; }
        public bool HorizMullionPositivePositionFlag { get; set; }
        public bool HorizMullionNegativePositionFlag { get; set; }

        /// <summary>
        /// 预览画布, 由 PreviewCurtain 设置
        /// </summary>
        public CurtainCanvas Canvas { get; internal set; }

        /// <summary>
        /// 墙长(英尺)
        /// </summary>
        public double WallLength
        {
            // The plan distance between the stored end points with Z ignored; for a curved origin
            // curve this is the chord.
            get { return new XYZ(m_startPoint.X, m_startPoint.Y, 0).DistanceTo(new XYZ(m_endPoint.X, m_endPoint.Y, 0)); }
        }

        /// <summary>
        /// 墙高(英尺)
        /// </summary>
        public double WallHeight
        {
            // Reads the wall's unconnected height parameter, in feet.
            get { return m_curtainWall.get_Parameter(BuiltInParameter.WALL_USER_HEIGHT_PARAM).AsDouble(); }
        }

        private double Bottom
        {
            // The bottom is the origin curve's start Z plus the base offset parameter, or plus 0
            // when the wall has no such parameter.
            get { return m_startPoint.Z + (m_curtainWall.get_Parameter(BuiltInParameter.WALL_BASE_OFFSET)?.AsDouble() ?? 0); }
        }

        /// <summary>
        /// 横向网格线的高度(自墙底, 英尺, 由低到高)
        /// </summary>
        public List<double> UPositions
        {
            // Null entries are skipped and each height comes from the line's start point, so a
            // line at Z = Bottom + 3 gives 3.
            get { return m_uGridLines.Where(l => l != null).Select(l => l.FullCurve.GetEndPoint(0).Z - Bottom).OrderBy(h => h).ToList(); }
        }

        /// <summary>
        /// 竖向网格线到墙起点的距离(英尺, 由近到远)
        /// </summary>
        public List<double> VPositions
        {
            get { return m_vGridLines.Where(l => l != null).Select(l => DistanceAlong(l.FullCurve.GetEndPoint(0))).OrderBy(d => d).ToList(); }
        }

        /// <summary>
        /// 点沿墙到起点的距离
        /// </summary>
        public double DistanceAlong(XYZ point)
        {
            XYZ start = new XYZ(m_startPoint.X, m_startPoint.Y, 0);
            XYZ direction = (new XYZ(m_endPoint.X, m_endPoint.Y, 0) - start).Normalize();
            // The flattened offset is projected on the plan unit direction: with start (0,0), end
            // (10,0) and point (4,3,z) the result is 4, and points behind the start give negative
            // values.
            return (new XYZ(point.X, point.Y, 0) - start).DotProduct(direction);
        }

        /// <summary>
        /// 墙面上沿墙距离 distance、高 height 处的点
        /// </summary>
        public XYZ PointOnWall(double distance, double height)
        {
            XYZ start = new XYZ(m_startPoint.X, m_startPoint.Y, 0);
            XYZ direction = (new XYZ(m_endPoint.X, m_endPoint.Y, 0) - start).Normalize();
            XYZ p = start + direction * distance;
            // This inverts DistanceAlong and adds height: on the same wall PointOnWall(4, 2) gives
            // (4, 0, Bottom + 2).
            return new XYZ(p.X, p.Y, Bottom + height);
        }

        /// <summary>
        /// 偏移(毫米)须短于墙长
        /// </summary>
        public bool ValidOffset(int offset)
        {
            // Dividing by PublicUtility.Feet2Millimeters turns the millimetre offset into feet
            // before its absolute value is compared with WallLength; an offset equal to the wall
            // length is rejected.
            return Math.Abs(offset) / PublicUtility.Feet2Millimeters < WallLength;
        }

        /// <summary>
        /// 网格改变后重新读取网格线、竖梃和嵌板
        /// </summary>
        public void CheckAndDivideCells(List<CurtainGrid> changedGrids)
        {
            GetULines();
            GetVLines();
            GetMullions();
            GetAllPanels();
        }

        /// <summary>
        /// 去掉原有竖梃, 竖向网格线加竖向类型的竖梃, 横向网格线加横向类型的竖梃(类型为空则不加)
        /// </summary>
        public void SetMullionTypeAll(MullionType vertMullionType, MullionType horizMullionType)
        {
            LZTransactionUtil.SetTransaction("设置竖梃", m_doc, (int)TransactionType.creatGridLine, () =>
            {
                // All existing mullions are deleted first in the same transaction, so applying
                // types again does not stack mullions on the same lines.
                var old = m_activeCurtainGrid.GetMullionIds();
                if (old.Count > 0)
                {
                    m_doc.Delete(old);
                }
                // A null type skips that whole direction, which then has no mullions because the
                // old ones are already gone.
                foreach (var line in m_vGridLines.Where(l => l != null && vertMullionType != null))
                {
                    line.AddMullions(line.FullCurve, vertMullionType, false);
                }
                foreach (var line in m_uGridLines.Where(l => l != null && horizMullionType != null))
                {
                    line.AddMullions(line.FullCurve, horizMullionType, false);
                }
            });
            // The reload runs after the transaction call returns, so the cached lists show the new
            // mullions.
            CheckAndDivideCells(null);
            Message = vertMullionType == null && horizMullionType == null ? "清除竖梃" : "设置竖梃";
        }

        /// <summary>
        /// 所有嵌板改为该类型
        /// </summary>
        public void ChangeAllPanelType(ElementType panelType)
        {
            // The panels are fetched before the transaction and all retyped inside it.
            var panels = m_activeCurtainGrid.GetPanelIds().Select(id => m_doc.GetElement(id)).ToList();
            LZTransactionUtil.SetTransaction("修改全部墙板", m_doc, (int)TransactionType.creatGridLine, () =>
            {
                panels.ForEach(p => p.ChangeTypeId(panelType.Id));
            });
            GetAllPanels();
            Message = "修改全部墙板";
        }

        /// <summary>
        /// 画布上该点所在格子的嵌板改为该类型
        /// </summary>
        public void ChangeSinglePanelType(ElementType panelType, int x, int y)
        {
            // The cell index is used directly as a position in the grid's panel id list.
            int index = CellIndexAt(x, y);
            var panels = m_activeCurtainGrid.GetPanelIds().ToList();
            // Off the wall, without a canvas or past the panel count, nothing changes, not even
            // Message.
            if (index < 0 || index >= panels.Count)
            {
                return;
            }
            LZTransactionUtil.SetTransaction("修改单个墙板", m_doc, (int)TransactionType.creatGridLine, () =>
            {
                m_doc.GetElement(panels[index]).ChangeTypeId(panelType.Id);
            });
            GetAllPanels();
            Message = "修改单个墙板";
        }

        /// <summary>
        /// 画布上的点所在格子的下标(逐行由下而上, 每行由墙起点起); 不在墙上为 -1
        /// </summary>
        public int CellIndexAt(int x, int y)
        {
            // Without a canvas there is no pixel mapping, so the point counts as off the wall.
            if (Canvas == null)
            {
                return -1;
            }
            double d = Canvas.ToDistance(x), h = Canvas.ToHeight(y);
            if (d < 0 || d > WallLength || h < 0 || h > WallHeight)
            {
                return -1;
            }
            // A point exactly on a grid line falls in the cell below or to its left, because only
            // strictly smaller positions are counted.
            int row = UPositions.Count(p => p < h);
            int column = VPositions.Count(p => p < d);
            // Each row holds VPositions.Count + 1 cells; with U heights [3], V distances [2, 5]
            // and a point at distance 4, height 4, row is 1, column is 1 and the index is 1 * 3 +
            // 1 = 4.
            return row * (VPositions.Count + 1) + column;
        }

        /// <summary>
        /// 按间距(毫米)和对齐方式均分网格线写到墙上; 间距为 0 的方向不变。竖梃类型已选时随后加竖梃。
        /// </summary>
        public void SetLines(CurtainGrid curtainGrid, int offset, VertAlineType vertType, HorizAlineType horizType,
            double vertSpacing, double horizSpacing, double vertOffset, double horizOffset,
            ref string grids, ref string posParam, ref string negParam)
        {
            // The offset is only stored; the spacings and offsets below are converted from
            // millimetres to feet.
            m_moveOffset = offset;
            // A null grid argument falls back to the wall's active grid.
            var grid = curtainGrid ?? m_activeCurtainGrid;
            LZTransactionUtil.SetTransaction("幕墙网格设计", m_doc, (int)TransactionType.creatGridLine, () =>
            {
                if (vertSpacing > 0)
                {
                    // 竖向网格线沿墙排布: 左、中、右对齐
                    HorizAlineType along = vertType == VertAlineType.Left ? HorizAlineType.Left : vertType == VertAlineType.Right ? HorizAlineType.Right : HorizAlineType.Middle;
                    // Vertical lines spread along the wall, so the vertical alignment reaches
                    // GetUGridPoints as its horizontal counterpart; each returned point becomes a
                    // distance along the wall and is placed at mid-height.
                    var points = GetUGridPoints(vertSpacing / PublicUtility.Feet2Millimeters, vertOffset / PublicUtility.Feet2Millimeters, along);
                    ReplaceLines(grid, false, points.Select(p => DistanceAlong(p)).ToList(), WallLength, d => PointOnWall(d, WallHeight / 2));
                }
                if (horizSpacing > 0)
                {
                    // 横向网格线沿高排布: 上、中、下对齐
                    VertAlineType up = horizType == HorizAlineType.Up ? VertAlineType.Top : horizType == HorizAlineType.Down ? VertAlineType.Bottom : VertAlineType.Middle;
                    // Horizontal lines use heights measured from the origin curve's start Z and
                    // are placed at the middle of the wall length.
                    var points = GetVGridPoints(horizSpacing / PublicUtility.Feet2Millimeters, horizOffset / PublicUtility.Feet2Millimeters, up);
                    ReplaceLines(grid, true, points.Select(p => p.Z - m_startPoint.Z).ToList(), WallHeight, h => PointOnWall(WallLength / 2, h));
                }
            });
            CheckAndDivideCells(null);
            // Mullions are applied only when a type was chosen, in their own transaction after the
            // reload.
            if (CurtainType.VertMullionType != null || CurtainType.HorizMullionType != null)
            {
                SetMullionTypeAll(CurtainType.VertMullionType, CurtainType.HorizMullionType);
            }
            // Example outputs: grids "U:3,V:4", and posParam "True,False" from the vertical then
            // horizontal flags.
            grids = "U:" + grid.GetUGridLineIds().Count + ",V:" + grid.GetVGridLineIds().Count;
            posParam = VertMullionPositivePositionFlag + "," + HorizMullionPositivePositionFlag;
            negParam = VertMullionNegativePositionFlag + "," + HorizMullionNegativePositionFlag;
            Message = "网格设计 " + grids;
        }

        /// <summary>
        /// 删去一个方向的网格线, 在两端之间(去掉重复)的位置重新加线
        /// </summary>
        private void ReplaceLines(CurtainGrid grid, bool isUGridLine, List<double> positions, double length, Func<double, XYZ> pointAt)
        {
            // Every existing line of the chosen direction is deleted before adding, so the new
            // layout replaces the old one instead of merging with it.
            var old = isUGridLine ? grid.GetUGridLineIds() : grid.GetVGridLineIds();
            if (old.Count > 0)
            {
                m_doc.Delete(old);
            }
            double tolerance = m_doc.Application.ShortCurveTolerance;
            var added = new List<double>();
            foreach (double position in positions.OrderBy(p => p))
            {
                // Positions within ShortCurveTolerance of either end or of an already added
                // position are skipped: with length 10, tolerance t = 0.01 and positions [0, 2.5,
                // 2.505, 5, 10], only 2.5 and 5 are added.
                if (position <= tolerance || position >= length - tolerance || added.Any(a => Math.Abs(a - position) <= tolerance))
                {
                    continue;
                }
                // false asks for a line across the whole grid rather than a single segment.
                grid.AddGridLine(isUGridLine, pointAt(position), false);
                added.Add(position);
            }
        }
    }

    /// <summary>
    /// 竖梃类型及其是否勾选
    /// </summary>
    public class CurtainDesignType
    {
        /// <summary>
        /// SetLines applies these types when either of them is not null.
        /// </summary>
        public MullionType VertMullionType { get; set; }
        public MullionType HorizMullionType { get; set; }
        public bool VertMullionPosIsChecked { get; set; }
        public bool HorizMullionPosIsChecked { get; set; }
    }

    /// <summary>
    /// 幕墙在预览画布上的比例: 四周留 20 像素, 墙底在下
    /// </summary>
    public class CurtainCanvas
    {
        private const float Margin = 20;
        private readonly float m_height;
        private readonly double m_scale;

        public CurtainCanvas(int width, int height, double wallLength, double wallHeight)
        {
            m_height = height;
            // One scale for both axes keeps proportions: the smaller fit ratio wins, and the 1e-9
            // floor avoids dividing by zero for a zero-size wall; a 440 x 240 canvas with a 20 x
            // 10 ft wall gives 20 px per foot.
            m_scale = Math.Min((width - 2 * Margin) / Math.Max(wallLength, 1e-9), (height - 2 * Margin) / Math.Max(wallHeight, 1e-9));
        }

        public float ToX(double distance) { return (float)(Margin + distance * m_scale); }
        /// <summary>
        /// Y is flipped so height grows upward: at that scale ToY(2) = 240 - 20 - 40 = 180, and
        /// ToX(5) = 20 + 100 = 120.
        /// </summary>
        public float ToY(double height) { return (float)(m_height - Margin - height * m_scale); }
        /// <summary>
        /// ToDistance and ToHeight invert ToX and ToY, so ToDistance(120) = 5; pixels inside the
        /// margin give negative values.
        /// </summary>
        public double ToDistance(int x) { return (x - Margin) / m_scale; }
        public double ToHeight(int y) { return (m_height - Margin - y) / m_scale; }
        public double ToPixels(double length) { return length * m_scale; }
    }

    /// <summary>
    /// 网格线的增、删、移和清除, 每次一个事务, 返回改动的网格
    /// </summary>
    public class CurtainDesignGrids
    {
        /// <summary>
        /// 选中网格线的距离(像素)
        /// </summary>
        private const double PickPixels = 8;
        private readonly RevitCurtain m_curtain;

        public CurtainDesignGrids(RevitCurtain curtain)
        {
            m_curtain = curtain;
        }

        /// <summary>
        /// The document is read from the wall on each use.
        /// </summary>
        private Document Doc { get { return m_curtain.CurtainWall.Document; } }

        /// <summary>
        /// 在 (x2, y2) 加一根网格线: 离竖线近(vertex 为 1)时加横向线, 否则加竖向线
        /// </summary>
        public CurtainGrid AddLine(int x1, int y1, int x2, int y2, int vertex)
        {
            var canvas = m_curtain.Canvas;
            // Only the end point (x2, y2) is used; vertex 1 gives a horizontal (U) line and any
            // other value a vertical one.
            bool isU = vertex == 1;
            double d = canvas.ToDistance(x2), h = canvas.ToHeight(y2);
            var result = LZTransactionUtil.SetTransaction("添加网格线", Doc, (int)TransactionType.creatGridLine, () =>
            {
                // The line goes through the wall point under the cursor and spans the whole grid.
                m_curtain.ActiveCurtainGrid.AddGridLine(isU, m_curtain.PointOnWall(d, h), false);
            });
            m_curtain.Message = result == EnumRvtResult.Succeeded ? (isU ? "添加横向网格线" : "添加竖向网格线") : "网格线不能加在这里";
            // On failure null is returned and Message says the line cannot go there.
            return result == EnumRvtResult.Succeeded ? m_curtain.ActiveCurtainGrid : null;
        }

        /// <summary>
        /// 删除 (x, y) 附近的网格线
        /// </summary>
        public CurtainGrid DeleteLine(int x, int y, int vertex)
        {
            // Nothing is deleted when no grid line lies within PickPixels of the point.
            var line = NearestLine(x, y);
            if (line == null)
            {
                return null;
            }
            LZTransactionUtil.SetTransaction("删除网格线", Doc, (int)TransactionType.creatGridLine, () => Doc.Delete(line.Id));
            m_curtain.Message = "删除网格线";
            return m_curtain.ActiveCurtainGrid;
        }

        /// <summary>
        /// 把 (x1, y1) 附近的网格线移到 (x2, y2)
        /// </summary>
        public bool MoveLine(int x1, int y1, int x2, int y2, int vertex, out CurtainGrid curtainGrid1, out CurtainGrid curtainGrid2)
        {
            curtainGrid1 = curtainGrid2 = null;
            var line = NearestLine(x1, y1);
            if (line == null)
            {
                return false;
            }
            var canvas = m_curtain.Canvas;
            bool isU = line.IsUGridLine;
            // A horizontal line keeps only the new height and is placed at mid-length; a vertical
            // one keeps only the new distance and is placed at mid-height.
            XYZ point = isU ? m_curtain.PointOnWall(m_curtain.WallLength / 2, canvas.ToHeight(y2)) : m_curtain.PointOnWall(canvas.ToDistance(x2), m_curtain.WallHeight / 2);
            var result = LZTransactionUtil.SetTransaction("移动网格线", Doc, (int)TransactionType.creatGridLine, () =>
            {
                // A move is a delete followed by an add inside one transaction.
                Doc.Delete(line.Id);
                m_curtain.ActiveCurtainGrid.AddGridLine(isU, point, false);
            });
            m_curtain.Message = result == EnumRvtResult.Succeeded ? "移动网格线" : "网格线不能移到这里";
            // Once a line was found, both out grids are the active grid whether or not the move
            // succeeded.
            curtainGrid1 = curtainGrid2 = m_curtain.ActiveCurtainGrid;
            return result == EnumRvtResult.Succeeded;
        }

        /// <summary>
        /// 删除全部网格线
        /// </summary>
        public void Clear()
        {
            var grid = m_curtain.ActiveCurtainGrid;
            // Both directions are gathered so they go in one transaction, which is skipped when
            // the grid has no lines.
            var ids = grid.GetUGridLineIds().Concat(grid.GetVGridLineIds()).ToList();
            if (ids.Count > 0)
            {
                LZTransactionUtil.SetTransaction("清除网格线", Doc, (int)TransactionType.creatGridLine, () => Doc.Delete(ids));
            }
            // The caches are reloaded even when nothing was deleted.
            m_curtain.CheckAndDivideCells(null);
            m_curtain.Message = "清除网格线";
        }

        /// <summary>
        /// 重新读取墙上的网格
        /// </summary>
        public void Repaint()
        {
            m_curtain.CheckAndDivideCells(null);
        }

        /// <summary>
        /// 画布上离 (x, y) 最近且在选取距离内的网格线
        /// </summary>
        public CurtainGridLine NearestLine(int x, int y)
        {
            var canvas = m_curtain.Canvas;
            CurtainGridLine best = null;
            double bestPixels = PickPixels;
            // Horizontal lines are scanned before vertical ones; because ties use <=, a vertical
            // line at the same pixel distance replaces a horizontal one.
            foreach (var line in m_curtain.UGridLines.Concat(m_curtain.VGridLines).Where(l => l != null))
            {
                XYZ p = line.FullCurve.GetEndPoint(0);
                double pixels = line.IsUGridLine
                    ? Math.Abs(canvas.ToY(p.Z - m_curtain.PointOnWall(0, 0).Z) - y)
                    : Math.Abs(canvas.ToX(m_curtain.DistanceAlong(p)) - x);
                if (pixels <= bestPixels)
                {
                    bestPixels = pixels;
                    best = line;
                }
            }
            return best;
        }
    }

    /// <summary>
    /// 鼠标所在的格子: 在格子里加或删一段横向网格线
    /// </summary>
    public class CurtainDesignCell
    {
        private readonly RevitCurtain m_curtain;

        public CurtainDesignCell(RevitCurtain curtain, int index)
        {
            m_curtain = curtain;
            Index = index;
        }

        /// <summary>
        /// 格子的下标(逐行由下而上)
        /// </summary>
        public int Index { get; private set; }

        /// <summary>
        /// 在画布高度 y 处加一段横向网格线
        /// </summary>
        public bool AddSegment(int y, LzDocument lzDocument)
        {
            // The segment point sits in the middle of the cell's column span, for example 3.5 for
            // VPositions [2, 5] and column 1.
            double d = (CellStart() + CellEnd()) / 2;
            XYZ point = m_curtain.PointOnWall(d, m_curtain.Canvas.ToHeight(y));
            return LZTransactionUtil.SetTransaction("添加线段", lzDocument.Doc, (int)TransactionType.creatGridLine, () =>
            {
                // true limits the new horizontal line to the one segment containing the point.
                m_curtain.ActiveCurtainGrid.AddGridLine(true, point, true);
            }) == EnumRvtResult.Succeeded;
        }

        /// <summary>
        /// 删除画布高度 y 处的横向网格线
        /// </summary>
        public bool DeleteSegment(int y, LzDocument lzDocument)
        {
            // The probe sits one pixel right of the cell's left edge at height y; only a
            // horizontal line is accepted, so a vertical nearest pick deletes nothing.
            var line = m_curtain.Grids.NearestLine((int)m_curtain.Canvas.ToX(CellStart()) + 1, y);
            if (line == null || !line.IsUGridLine)
            {
                return false;
            }
            return LZTransactionUtil.SetTransaction("删除线段", lzDocument.Doc, (int)TransactionType.creatGridLine, () =>
            {
                lzDocument.Doc.Delete(line.Id);
            }) == EnumRvtResult.Succeeded;
        }

        private double CellStart()
        {
            // Index % (VPositions.Count + 1) recovers the column; index 4 with two V lines is
            // column 1.
            int column = Index % (m_curtain.VPositions.Count + 1);
            // Column 0 starts at the wall start; later columns start at the V line on their left.
            return column == 0 ? 0 : m_curtain.VPositions[column - 1];
        }

        private double CellEnd()
        {
            int column = Index % (m_curtain.VPositions.Count + 1);
            // The last column ends at the wall end and the others at the next V line, so index 4
            // spans 2 to 5 when VPositions is [2, 5].
            return column == m_curtain.VPositions.Count ? m_curtain.WallLength : m_curtain.VPositions[column];
        }
    }
}
