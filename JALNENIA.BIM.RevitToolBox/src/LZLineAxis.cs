/*
 * Holds one straight axis line for numbering: its label, its length as a float and the axis
 * direction it belongs to, as a value type with plain get and set properties.
 */
namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// Excel中的自绘制轴线数据
    /// </summary>
    public struct LZLineAxis
    {
        private string lable;
        /// <summary>
        /// As a struct, an item read from a List&lt;LZLineAxis&gt; is a copy. Change a field by
        /// reading the item, setting the field and writing the item back.
        /// </summary>
        private float length;

        private ControlAxisType controlAxisType;
        /// <summary>
        /// 轴线的轴号
        /// </summary>
        public string axisLable
        {
            get
            {
                return lable;
            }
            set
            {
                lable = value;
            }
        }
        /// <summary>
        /// revit文档的单位是ELTU
        /// </summary>
        public float axisLength
        {
            get
            {
                return length;
            }
            set
            {
                length = value;
            }
        }
        /// <summary>
        /// 轴线所在的方向
        /// </summary>
        public ControlAxisType ControlAxisType
        {
            get
            {
                return controlAxisType;
            }
            set
            {
                controlAxisType = value;
            }
        }
    }
}
