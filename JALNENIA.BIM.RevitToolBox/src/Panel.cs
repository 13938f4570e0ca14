/*
 * Models a cell of a 2D grid drawing and groups of merged cells, using System.Drawing regions for
 * their areas. Panel2D is built in one of three ways: from a crossing pair of grid lines, which
 * works out its segments, corner points and two regions; from a ready list of segments; or from
 * two adjacent segments with one index moved one step. UnitePanel2D starts from two Panel2D
 * objects and the line between them, records their (UIndex, VIndex) pairs, and builds a region
 * from a rectangle padded around that line. AddPanel then appends more cells. The rectangles are
 * sized from the first panel's LeftDownPoint and RightDownPoint, which only the grid-line
 * constructor sets; the other constructors leave them at (0,0).
 */
using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JALNENIA.BIM.RevitToolBox
{
    public class Panel2D
    {
        private ElementType m_panelType;

        private bool m_unite;

        private int m_uIndex;

        private int m_vIndex;

        /// <summary>
        /// Both grid lines are stored as given; the corner and region work reads their segments
        /// through the constructor parameters instead.
        /// </summary>
        private GridLine2D m_uGridLine;

        private GridLine2D m_vGridLine;

        private List<SegmentLine2D> m_segments;

        /// <summary>
        /// Built from the same corner polygon as the fact region, but as a separate Region object,
        /// so a Union on one leaves the other unchanged.
        /// </summary>
        private System.Drawing.Region m_displayRegion;

        private System.Drawing.Region m_factRegion;

        /// <summary>
        /// Set only by InitializePanel to whichever of two opposite corners has the smaller X, and
        /// exposed as LeftDownPoint; m_rightUpPoint holds the one with the larger X and is exposed
        /// as RightDownPoint.
        /// </summary>
        private System.Drawing.PointF m_leftDownPoint;

        private System.Drawing.PointF m_rightUpPoint;

        /// <summary>
        /// 分格的类型
        /// </summary>
        public ElementType PanelType { get => m_panelType; set => m_panelType = value; }

        /// <summary>
        /// 是否组合在一起
        /// </summary>
        public bool Unite { get => m_unite; set => m_unite = value; }

        /// <summary>
        /// 是组成其的长划线
        /// </summary>
        public int UIndex { get => m_uIndex; }

        /// <summary>
        /// 竖划线
        /// </summary>
        public int VIndex { get => m_vIndex; }

        public System.Drawing.Region DisplayRegion { get => m_displayRegion; set => m_displayRegion = value; }

        public System.Drawing.Region FactRegion { get => m_factRegion; set => m_factRegion = value; }

        /// <summary>
        /// 左上角的坐标
        /// </summary>
        public System.Drawing.PointF LeftDownPoint { get => m_leftDownPoint; set => m_leftDownPoint = value; }

        /// <summary>
        /// 右下角的坐标
        /// </summary>
        public System.Drawing.PointF RightDownPoint { get => m_rightUpPoint; set => m_rightUpPoint = value; }

        /// <summary>
        /// 组成其的线段
        /// </summary>
        public List<SegmentLine2D> Segments { get => m_segments; set => m_segments = value; }

        /// <summary>
        /// 是否组合在一起(与 Unite 为同一值)
        /// </summary>
        public bool IsUnite { get => m_unite; set => m_unite = value; }

        /// <summary>
        /// 组合的编号(-1 为未组合)与组合中的格子数
        /// </summary>
        public int UniteIndex { get; set; } = -1;
        public int UniteCount { get; set; }

        public int Index { get; set; }

        /// <summary>
        /// 四个角点
        /// </summary>
        public System.Drawing.PointF TopLeft { get; set; }
        public System.Drawing.PointF TopRight { get; set; }
        public System.Drawing.PointF BottomRight { get; set; }
        public System.Drawing.PointF BottomLeft { get; set; }

        /// <summary>
        /// 横向与竖向的边
        /// </summary>
        public SegmentLine2D FapLine { get; set; }
        public SegmentLine2D FspLine { get; set; }

        /// <summary>
        /// 嵌板的轮廓、宽、高(毫米)和所在高度
        /// </summary>
        public Curve Shape { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
        public double Level { get; set; }

        /// <summary>
        /// Revit 中嵌板原来的类型
        /// </summary>
        public ElementType RevitPanelType { get; set; }

        /// <summary>
        /// Stores the indexes and both grid lines, then derives the segments, corners and both
        /// regions from the lines; the segment list must exist before InitializePanel appends to
        /// it.
        /// </summary>
        public Panel2D(int uIndex, int vIndex, GridLine2D uGridLine, GridLine2D vGridLine, ElementType panelType)
        {
            m_uIndex = uIndex;
            m_vIndex = vIndex;
            m_uGridLine = uGridLine;
            m_vGridLine = vGridLine;
            m_panelType = panelType;
            m_segments = new List<SegmentLine2D>();
            m_unite = false;
            InitializePanel(uGridLine, vGridLine);
                      
        }

        /// <summary>
        /// Keeps the caller's list itself rather than a copy, so later changes to that list show
        /// here; indexes, corners and regions keep their defaults.
        /// </summary>
        public Panel2D(List<SegmentLine2D> segments, ElementType panelType)
        {
            m_segments = segments;
            m_panelType = panelType;
            m_unite = false;
        }

        public Panel2D(SegmentLine2D firstSegLine, SegmentLine2D secondSegLine, int uIndex, int vIndex, ElementType panelType, bool isUGridLine)
        {
            // The first argument goes first only when it runs in the U direction; otherwise the
            // second argument leads, whatever its own direction.
            if (firstSegLine.UDirection)
            {
                m_segments = new List<SegmentLine2D>() { firstSegLine, secondSegLine };
            }
            else
            {

                m_segments = new List<SegmentLine2D>() { secondSegLine, firstSegLine };
            }
            // The new cell lies one step past the given indexes: for a U grid line (2,3) becomes
            // (2,4), otherwise it becomes (3,3).
            if (isUGridLine)
            {
                m_uIndex = uIndex;
                m_vIndex = vIndex + 1;
            }
            else
            {
                m_uIndex = uIndex + 1;
                m_vIndex = vIndex;
            }

            m_panelType = panelType;
            m_unite = false;
        }

        /// <summary>
        /// 初始化格子
        /// </summary>
        /// <param name="uGridLine">长划线</param>
        /// <param name="vGridLine">竖划线</param>
        private void InitializePanel(GridLine2D uGridLine, GridLine2D vGridLine)
        {
            if (this.m_segments == null)
            {
                this.m_segments = new List<SegmentLine2D>();
            }
            // Both queries walk every pair of U and V segments and keep the crossing pairs, so
            // they always give one entry per pair and equal counts; they are deferred, so each
            // Count or First call runs the intersection tests again.
            var same = from ugl in uGridLine.Segments
                       from vgl in vGridLine.Segments
                       where ugl.GetIntersectPoint(vgl) != null
                       select ugl;

            var different = from ugl in uGridLine.Segments
                            from vgl in vGridLine.Segments
                            where ugl.GetIntersectPoint(vgl) != null
                            select vgl;
            // Two crossings on a single U segment: that segment goes first, then the U grid line's
            // other segments.
            if (same.Distinct().Count() == 1 && different.Count() == 2)
            {
                this.m_segments.Add(same.First());
                this.m_segments.AddRange(uGridLine.Segments.Except(same));
            }
            else if (same.Count() == 2)
            {
                // Two crossings spread over two different U segments: both are taken.
                this.m_segments.AddRange(same);
            }
            else
            {
                // Any other number of crossings: the crossing V segments come first, then the U
                // grid line's segments not among them; Except also drops duplicates.
                this.m_segments.AddRange(different);
                this.m_segments.AddRange(uGridLine.Segments.Except(different));
            }

            // The array holds the four corners, indexes 0 to 3.
            var arryPoints = new System.Drawing.PointF[4];

            // P1 and P2 are nullable; the first set P1 becomes corner 0 and the first set P2
            // becomes corner 1, so the order built above decides the corners.
            foreach (var pt in this.m_segments.Select(u => u.P1))
            {
                if (pt != null)
                {
                    arryPoints[0] = pt.Value;
                    break;
                }
            }

            foreach (var pt in this.m_segments.Select(u => u.P2))
            {
                if (pt != null)
                {
                    arryPoints[1] = pt.Value;
                    break;
                }
            }

            // The third corner must differ in X from the second point, and the fourth must share
            // the third point's X while differing from the second's. Unmatched slots stay at
            // (0,0).
            foreach (var pt in this.m_segments.Select(u => u.P1))
            {
                if (pt != null)
                {
                    if (pt.Value.X == arryPoints[1].X)
                    {
                        continue;
                    }
                    arryPoints[2] = pt.Value;
                    break;
                }
            }

            foreach (var pt in this.m_segments.Select(u => u.P2))
            {
                if (pt != null)
                {
                    if (pt.Value.X != arryPoints[2].X)
                    {
                        continue;
                    }
                    if (pt.Value.X == arryPoints[1].X)
                    {
                        continue;
                    }
                    arryPoints[3] = pt.Value;
                    break;
                }
            }

            // The polygon goes round the four corners: the first edge, then the fourth corner
            // across from the first and the third beside it.
            var arryPoint1 = new System.Drawing.PointF[4] { arryPoints[0], arryPoints[1], arryPoints[3], arryPoints[2] };
           
            // Example: with corners (2,8) and (6,1), (2,8) has the larger Y and is taken as up;
            // its X is smaller, so LeftDownPoint becomes (2,8) and m_rightUpPoint becomes (6,1).
            System.Drawing.PointF m_leftUpPoint;
            System.Drawing.PointF m_rightDownPoint;

            // Of the two opposite corners, the one with the larger Y is treated as "up", then the
            // two are swapped on X so LeftDownPoint always has the smaller X and RightDownPoint the
            // larger.
            if (arryPoints[0].Y > arryPoints[3].Y)
            {
                m_leftUpPoint = arryPoints[0];
                m_rightDownPoint = arryPoints[3];
            }
            else
            {
                m_leftUpPoint = arryPoints[3];
                m_rightDownPoint = arryPoints[0];
            }

            if (m_leftUpPoint.X < m_rightDownPoint.X)
            {
                m_leftDownPoint = m_leftUpPoint;
                m_rightUpPoint = m_rightDownPoint;
            }
            else
            {
                m_leftDownPoint = m_rightDownPoint;
                m_rightUpPoint = m_leftUpPoint;
            }


            // The polygon runs through corners 0, 1, 3 and 2 in that order; one path feeds both
            // Region constructors, and each constructor makes its own region.
            var regionPath = new System.Drawing.Drawing2D.GraphicsPath();
            regionPath.AddPolygon(arryPoint1);
            this.m_displayRegion = new System.Drawing.Region(regionPath);
            this.m_factRegion = new System.Drawing.Region(regionPath);
            
        }
    }

    /// <summary>
    /// A merged cell: its panels, the lines between them, their index pairs and one covering
    /// region, which AddPanel keeps in step.
    /// </summary>
    public class UnitePanel2D
    {

        private List<Panel2D> m_panels;

        /// <summary>
        /// 构成该联合格子的格子
        /// </summary>
        public List<Panel2D> Panels { get => m_panels; set => m_panels = value; }

        private List<SegmentLine2D> m_uniteLines;

        /// <summary>
        /// 组成联合格子的划线
        /// </summary>
        public List<SegmentLine2D> UniteLines { get => m_uniteLines; set => m_uniteLines = value; }


        /// <summary>
        /// One two-element array [UIndex, VIndex] per panel, in the same order as m_panels.
        /// </summary>
        private List<int[]> m_unitePanelIndex;

        private ElementType m_type;

        /// <summary>
        /// 格子面板的类型
        /// </summary>
        public ElementType Type { get => m_type; set => m_type = value; }

        private System.Drawing.Region m_region;

        /// <summary>
        /// 联合格子的区域
        /// </summary>
        public System.Drawing.Region UniteRegion { get => m_region; set => m_region = value; }

        /// <summary>
        /// 格子的表示方式
        /// </summary>
        public List<int[]> UnitePanelIndex { get => m_unitePanelIndex; set => m_unitePanelIndex = value; }

        /// <summary>
        /// m_panels must be filled before IntializeRegion, because GetSpaceRecF measures from the
        /// first panel's corners; the type comes from panel1 only.
        /// </summary>
        public UnitePanel2D(Panel2D panel1, Panel2D panel2, SegmentLine2D uniteLine)
        {
            this.m_panels = new List<Panel2D>() { panel1, panel2 };
            this.m_uniteLines = new List<SegmentLine2D>() { uniteLine };
            if (m_unitePanelIndex == null)
            {
                this.m_unitePanelIndex = new List<int[]>();
            }
            this.m_unitePanelIndex.Add(new int[2] { panel1.UIndex, panel1.VIndex });
            this.m_unitePanelIndex.Add(new int[2] { panel2.UIndex, panel2.VIndex });

            this.m_type = panel1.PanelType;

            this.IntializeRegion(panel1, panel2, uniteLine);
        }

        /// <summary>
        /// Appends to all three lists together, so panels, lines and index pairs stay aligned by
        /// position.
        /// </summary>
        public void AddPanel(Panel2D panel, SegmentLine2D uniteLine)
        {
            this.m_panels.Add(panel);
            this.m_uniteLines.Add(uniteLine);
            this.m_unitePanelIndex.Add(new int[2] { panel.UIndex, panel.VIndex });
            var layerRec = GetSpaceRecF(uniteLine);


            // The count already includes the new panel, so only the third panel widens the region;
            // a fourth or later panel is recorded without changing UniteRegion.
            if (this.m_panels.Count < 4)
            {
                this.m_region.Union(new System.Drawing.Region(layerRec));
            }
        }

        private void IntializeRegion(Panel2D panel1, Panel2D panel2, SegmentLine2D uniteLine)
        {
            var space = GetSpaceRecF(uniteLine);

            // Casting cuts the rectangle to whole numbers toward zero, e.g. X -0.01 becomes 0 and
            // width 11.5 becomes 11, unlike the float rectangle that AddPanel unions in.
            System.Drawing.Rectangle rect = new System.Drawing.Rectangle((int)space.X, (int)space.Y, (int)space.Width, (int)space.Height);

            System.Drawing.Region region = new System.Drawing.Region(rect);

            m_region = region;
        }


        /// <summary>
        /// 计算划线对应对象边距矩形
        /// </summary>
        private System.Drawing.RectangleF GetSpaceRecF(SegmentLine2D uniteLine)
        {
            // Padding is 0.01 along a direction the line runs in and 1.99 otherwise; P1 is pushed
            // back by u (0.75u in Y) and P2 forward by v (0.75v in Y).
            var u = uniteLine.UDirection ? 0.01 : 1.99;

            var v = uniteLine.VDirection ? 0.01 : 1.99;

            // Value needs both end points set; a null end point throws InvalidOperationException.
            var x1 = uniteLine.P1.Value.X - u;
            var y1 = uniteLine.P1.Value.Y - u * 0.75;

            var x2 = uniteLine.P2.Value.X + v;
            var y2 = uniteLine.P2.Value.Y + v * 0.75;

            var dx = Math.Abs(this.m_panels[0].RightDownPoint.X - this.m_panels[0].LeftDownPoint.X);
            var dy = Math.Abs(this.m_panels[0].RightDownPoint.Y - this.m_panels[0].LeftDownPoint.Y);

            // Example: a line with UDirection set and VDirection not, from (0,0) to (10,0), gives
            // u 0.01, v 1.99, x1 -0.01, y1 -0.0075, x2 11.99 and y2 1.4925; if the first panel's
            // corners are (0,0) and (10,5), then dx is 10 and dy is 5, and the rectangle starts at
            // (-0.01, -1.4925) with width 32 and height 11.5.
            var space = new System.Drawing.RectangleF(
               this.m_panels[0].LeftDownPoint.X + (float)Math.Min(x1, x2),
               this.m_panels[0].LeftDownPoint.Y - (float)Math.Max(y1, y2),
               (float)(2 * dx + Math.Abs(x1 - x2)),
               (float)(2 * dy + Math.Abs(y2 - y1)));
            return space;
        }
    }
}
