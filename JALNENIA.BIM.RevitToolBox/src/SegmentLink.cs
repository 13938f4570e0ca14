/*
 * Pairs two ramp segments and, given one of them, returns the other.
 */
namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 坡道两侧对应段落之间的连接
    /// </summary>
    public class SegmentLink
    {
        public SegmentLink(Segment first, Segment second)
        {
            First = first;
            Second = second;
        }

        public Segment First { get; private set; }

        public Segment Second { get; private set; }

        /// <summary>
        /// 连接中的另一个段落
        /// </summary>
        public Segment Other(Segment segment)
        {
            // Any segment that does not equal First gets First back, including one held in neither
            // slot.
            return segment == First ? Second : First;
        }
    }
}
