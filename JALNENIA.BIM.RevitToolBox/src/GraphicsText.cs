using System.Drawing;
using System.Drawing.Drawing2D;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// Draws text rotated by an angle onto the Graphics surface held by this wrapper.
    /// </summary>
    public class GraphicsText
    {
        Graphics m_graphics = null;
        /// <summary>
        /// 图像设计器;
        /// </summary> 
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public GraphicsText(Graphics graphics)
        {
        }

        /// <summary>
        /// 图像设计器;
        /// </summary> 
        public Graphics Graphics
        {
            // Returns the same Graphics object that was assigned, not a copy.
            get
            {
                return m_graphics;
            }
            // The setter retargets the wrapper, so one instance can draw onto several surfaces in
            // turn.
            set
            {
                m_graphics = value;
            }
        }

        /// <summary>
        /// 倾斜文本
        /// </summary> 
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void DrawString(string s, System.Drawing.Font font, System.Drawing.Brush brush, System.Drawing.RectangleF layoutRectangle, StringFormat format, float angle)
        {
        }

        /// <summary>
        /// 倾斜文本
        /// </summary> 
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void DrawString(string s, System.Drawing.Font font, System.Drawing.Brush brush, System.Drawing.PointF point, StringFormat format, float angle)
        {
        }

        /// <summary>
        /// 根据文本大小和偏移角度计算新的文本大小;
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private SizeF ConvertSize(SizeF size, float angle)
        {
            return SizeF.Empty;
        }

        /// <summary>
        /// 根据文本大小和偏移角度计算新的文本大小;
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private PointF GetRotatePoint(SizeF size, RectangleF layoutRectangle, StringFormat format)
        {
            return PointF.Empty;
        }
    }
}
