/*
 * Holds one drawable item for a System.Drawing surface: a list of 2D lines, each with its own pen,
 * an optional text at a point, and an optional filled region. Draw paints these onto a Graphics in
 * a fixed order: lines, then text, then region. The text is drawn with the font of
 * RevitMgr.LzDocument and the brush of TextPen.
 */
using System.Collections.Generic;
using System.Drawing;

namespace JALNENIA.BIM.RevitToolBox
{
    public class DrawObject
    {

        /// <summary>
        /// 线
        /// </summary>
        private List<KeyValuePair<Line2D, Pen>> m_lines2D;
        private string m_text;
        private Point m_textPosition;
        private Pen m_textPen;

        private Region m_region;
        private SolidBrush m_brush;
        private bool m_displayPanel;

        public List<KeyValuePair<Line2D, Pen>> Lines2D
        {
            get { return m_lines2D; }
            set { m_lines2D = value; }
        }
        public string Text
        {
            get { return m_text; }
            set { m_text = value; }
        }
        public Point TextPosition
        {
            get { return m_textPosition; }
            set { m_textPosition = value; }
        }
        public Pen TextPen
        {
            get { return m_textPen; }
            set { m_textPen = value; }
        }

        public DrawObject()
        {
            m_lines2D = new List<KeyValuePair<Line2D, Pen>>();
        }

        public DrawObject(Line2D line, Pen pen)
            : this()
        {
            var kvp = new KeyValuePair<Line2D, Pen>(line, pen);
            m_lines2D.Add(kvp);
        }

        /// <summary>
        /// Does not chain to the parameterless constructor, so Lines2D stays null for region
        /// objects; Clear and Draw both check for that null before touching the list.
        /// </summary>
        public DrawObject(Region region, SolidBrush brush, bool displayPanel)
        {
            m_region = region;
            m_brush = brush;
            m_displayPanel = displayPanel;
        }

        public void Clear()
        {
            if (m_lines2D != null)
            {
                m_lines2D.Clear();
            }
        }

        /// <summary>
        /// The region is filled last, so where it overlaps the lines or text it paints over them.
        /// The region is filled only when a brush was given and displayPanel was true. Text is
        /// drawn whenever Text is not null.
        /// </summary>
        public void Draw(Graphics graphics)
        {
            if (m_lines2D != null)
            {
                int lineCount = m_lines2D.Count;
                for (int i = 0; i < lineCount; i++)
                {
                    // Line2D coordinates are cast to float, because Graphics.DrawLine takes
                    // single-precision values.
                    graphics.DrawLine(m_lines2D[i].Value, (float)m_lines2D[i].Key.StartPoint.X, (float)m_lines2D[i].Key.StartPoint.Y,
                        (float)m_lines2D[i].Key.EndPoint.X, (float)m_lines2D[i].Key.EndPoint.Y);
                }
            }
            if (m_text != null)
            {
                graphics.DrawString(m_text, RevitMgr.LzDocument.Font, m_textPen.Brush, m_textPosition);
            }
            if ((m_brush != null) && m_displayPanel)
            {
                graphics.FillRegion(m_brush, m_region);
            }
        }
    }
}
