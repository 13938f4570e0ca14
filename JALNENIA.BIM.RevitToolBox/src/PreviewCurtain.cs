using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Color = System.Drawing.Color;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 幕墙的二维预览: 在 PictureBox 上画出墙的嵌板(按类型着色)、网格线和竖梃, 并判断鼠标所在的网格线和格子。
    /// 另存放预览编辑(OperateCurtainData)用的网格线、线段和嵌板。
    /// </summary>
    public class PreviewCurtain
    {
        public delegate void MouseInGridEventHandler();
        public delegate void MouseOutGridEventHandler();
        public delegate void MessageChangeedEventHandler();

        /// <summary>
        /// These events carry no data; handlers read the state from the curtain.
        /// </summary>
        public event MouseInGridEventHandler MouseInGridEvent;
        public event MouseOutGridEventHandler MouseOutGridEvent;
        public event MessageChangeedEventHandler MessageChangeed;

        /// <summary>
        /// 鼠标离网格线这么近(像素)时算悬停在线上
        /// </summary>
        private const double HoverPixels = 8;

        private readonly LzDocument m_lzDocument;
        private readonly PictureBox m_pictureBox;
        private readonly RevitCurtain m_revitCurtain;
        private readonly CurtainCanvas m_canvas;

        public PreviewCurtain(LzDocument lzDocument, PictureBox pictureBox, RevitCurtain revitCurtain)
        {
            m_lzDocument = lzDocument;
            m_pictureBox = pictureBox;
            m_revitCurtain = revitCurtain;
            // Sized once from the box; later resizes are not picked up. The curtain gets the same
            // canvas so its cell lookup uses the same mapping.
            m_canvas = new CurtainCanvas(pictureBox.Width, pictureBox.Height, revitCurtain.WallLength, revitCurtain.WallHeight);
            revitCurtain.Canvas = m_canvas;
        }

        #region 预览编辑的数据
        public List<GridLine2D> ULines { get; set; } = new List<GridLine2D>();
        public List<GridLine2D> VLines { get; set; } = new List<GridLine2D>();
        /// <summary>
        /// 全部网格线: 先横向后竖向
        /// </summary>
        public List<GridLine2D> AllGridLine { get { return ULines.Concat(VLines).ToList(); } }
        public List<Panel2D> Panels { get; set; } = new List<Panel2D>();
        public List<Panel2D> CreatUnitePanels { get; set; } = new List<Panel2D>();
        public Panel2D TempPanelSelect { get; set; }
        public CurtainTempSelect TempTypeSelect { get; set; } = new CurtainTempSelect();
        public double AllWidth { get; set; }
        /// <summary>
        /// Arrays start empty, not null.
        /// </summary>
        public double[] FirstSegment2dU { get; set; } = new double[0];
        public double[] FirstSegment2dV { get; set; } = new double[0];
        public double[] SecondSegment2dU { get; set; } = new double[0];
        public double[] SecondSegment2dV { get; set; } = new double[0];
        public double[] SecondSegment2dTempU { get; set; } = new double[0];
        public double[] SecondSegment2dTempV { get; set; } = new double[0];
        #endregion

        /// <summary>
        /// 当前格子
        /// </summary>
        public CurtainDesignCell Cell { get; set; }

        /// <summary>
        /// 画出幕墙: 嵌板按类型着色, 网格线为蓝色, 竖梃为粗灰线, 外框为黑色
        /// </summary>
        public void Draw()
        {
            if (m_pictureBox.Image == null)
            {
                // Bitmap rejects zero sizes, hence at least 1×1. The bitmap is created once, so
                // later resizes keep the old size.
                m_pictureBox.Image = new Bitmap(Math.Max(1, m_pictureBox.Width), Math.Max(1, m_pictureBox.Height));
            }
            var doc = m_lzDocument.Doc;
            var curtain = m_revitCurtain;
            List<double> us = curtain.UPositions, vs = curtain.VPositions;
            // Row bounds: us {3, 6} with WallHeight 10 gives {0, 3, 6, 10}, three rows. This
            // assumes us is ascending.
            var heights = new[] { 0.0 }.Concat(us).Concat(new[] { curtain.WallHeight }).ToList();
            var distances = new[] { 0.0 }.Concat(vs).Concat(new[] { curtain.WallLength }).ToList();
            // Panels are assumed to come in row order, bottom row first and each row left to
            // right, matching index.
            var panels = curtain.ActiveCurtainGrid.GetPanelIds().Select(id => doc.GetElement(id)).ToList();
            // Colours are indexed by first appearance of a type id, so one type keeps one colour
            // within a draw.
            var typeIds = panels.Select(p => p.GetTypeId().IntegerValue).Distinct().ToList();
            using (var graphics = Graphics.FromImage(m_pictureBox.Image))
            {
                graphics.Clear(Color.White);
                int index = 0;
                for (int i = 0; i + 1 < heights.Count; i++)
                {
                    for (int j = 0; j + 1 < distances.Count; j++, index++)
                    {
                        // Missing panels leave the cell white. index still advances in the loop
                        // header.
                        if (index >= panels.Count)
                        {
                            continue;
                        }
                        // Alpha 80 of 255 makes the colour a light tint over white.
                        var color = Color.FromArgb(80, PublicUtility.GetNewColor(typeIds.IndexOf(panels[index].GetTypeId().IntegerValue)));
                        using (var brush = new SolidBrush(color))
                        {
                            graphics.FillRectangle(brush, RectangleOf(distances[j], distances[j + 1], heights[i], heights[i + 1]));
                        }
                    }
                }
                using (var gridPen = new Pen(Color.Blue, 1))
                {
                    foreach (double h in us)
                    {
                        graphics.DrawLine(gridPen, m_canvas.ToX(0), m_canvas.ToY(h), m_canvas.ToX(curtain.WallLength), m_canvas.ToY(h));
                    }
                    foreach (double d in vs)
                    {
                        graphics.DrawLine(gridPen, m_canvas.ToX(d), m_canvas.ToY(0), m_canvas.ToX(d), m_canvas.ToY(curtain.WallHeight));
                    }
                }
                using (var mullionPen = new Pen(Color.DimGray, 3))
                {
                    // Mullion heights are taken relative to the wall base at its start, matching
                    // the 0-based panel heights.
                    XYZ origin = curtain.PointOnWall(0, 0);
                    foreach (var mullion in curtain.ActiveCurtainGrid.GetMullionIds().Select(id => doc.GetElement(id) as Mullion).Where(m => m?.LocationCurve != null))
                    {
                        XYZ a = mullion.LocationCurve.GetEndPoint(0), b = mullion.LocationCurve.GetEndPoint(1);
                        graphics.DrawLine(mullionPen, m_canvas.ToX(curtain.DistanceAlong(a)), m_canvas.ToY(a.Z - origin.Z),
                            m_canvas.ToX(curtain.DistanceAlong(b)), m_canvas.ToY(b.Z - origin.Z));
                    }
                }
                // Rounded because DrawRectangle takes a Rectangle, not a RectangleF.
                graphics.DrawRectangle(Pens.Black, System.Drawing.Rectangle.Round(RectangleOf(0, curtain.WallLength, 0, curtain.WallHeight)));
            }
            // Drawing into Image does not repaint the box by itself.
            m_pictureBox.Invalidate();
            if (!string.IsNullOrEmpty(curtain.Message))
            {
                MessageChangeed?.Invoke();
            }
        }

        /// <summary>
        /// 重画(菜单操作之后)
        /// </summary>
        public void DrawMenuItems()
        {
            Draw();
        }

        /// <summary>
        /// 鼠标在 (x, y): 点在墙上时返回 true, 并记下所在格子和悬停的网格线;
        /// vertex 为 1 表示离得最近的是竖线(墙端或竖向网格线), 为 0 表示横线
        /// </summary>
        public bool CurtainMouseMove(int x, int y, out int vertex)
        {
            var curtain = m_revitCurtain;
            List<double> us = curtain.UPositions, vs = curtain.VPositions;
            double d = m_canvas.ToDistance(x), h = m_canvas.ToHeight(y);
            // The wall edges count here, so vertex also reflects the outline. Only grid lines can
            // become gridNo.
            double toHorizontal = new[] { 0.0, curtain.WallHeight }.Concat(us).Min(u => Math.Abs(u - h));
            double toVertical = new[] { 0.0, curtain.WallLength }.Concat(vs).Min(v => Math.Abs(v - d));
            // A tie counts as horizontal (0).
            vertex = toVertical < toHorizontal ? 1 : 0;
            // Bounds are inclusive, so the outline itself is inside.
            bool inside = d >= 0 && d <= curtain.WallLength && h >= 0 && h <= curtain.WallHeight;
            if (!inside)
            {
                // Outside the wall, vertex is still set, but the cell and grid number keep their
                // previous values.
                MouseOutGridEvent?.Invoke();
                return false;
            }
            curtain.CurrentCloestCell = new CurtainDesignCell(curtain, curtain.CellIndexAt(x, y));
            int gridNo = 0;
            // A line must be within HoverPixels to count. Because of <=, the later line wins a
            // tie, so V beats U at equal distance. gridNo is 1-based, U first: with 2 U and 3 V
            // lines, the second V line is 4. 0 means none.
            double best = HoverPixels;
            for (int i = 0; i < us.Count; i++)
            {
                double pixels = m_canvas.ToPixels(Math.Abs(us[i] - h));
                if (pixels <= best) { best = pixels; gridNo = i + 1; }
            }
            for (int i = 0; i < vs.Count; i++)
            {
                double pixels = m_canvas.ToPixels(Math.Abs(vs[i] - d));
                if (pixels <= best) { best = pixels; gridNo = us.Count + i + 1; }
            }
            curtain.CurrentGridNo = gridNo;
            if (gridNo > 0)
            {
                MouseInGridEvent?.Invoke();
            }
            else
            {
                MouseOutGridEvent?.Invoke();
            }
            return true;
        }

        private RectangleF RectangleOf(double d0, double d1, double h0, double h1)
        {
            // Assumes ToY gives smaller pixel Y for greater heights, so the top edge comes from h1
            // and the height stays positive.
            float left = m_canvas.ToX(d0), right = m_canvas.ToX(d1), top = m_canvas.ToY(h1), bottom = m_canvas.ToY(h0);
            return new RectangleF(left, top, right - left, bottom - top);
        }
    }
}
