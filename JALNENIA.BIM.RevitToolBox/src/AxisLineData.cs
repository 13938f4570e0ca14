/*
 * Carries the inputs for drawing a straight grid as one value: per-side label builders and float
 * lists, the area's two extents, two angles, start numbers and axis-number lists. Each property is
 * a plain pass-through to its private field, with no checks or conversion. Because it is a struct,
 * copying it copies only the references to the builders and lists, so every copy reads and changes
 * the same collections.
 */
using System.Collections.Generic;
using System.Text;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 绘制直线轴网所需数据结构
    /// </summary>
    public struct AxisLineData
    {
        #region 字段
        /// <summary>
        /// All four builders are null in a default-constructed value and must be assigned before
        /// anything is appended to them.
        /// </summary>
        private StringBuilder upStrBuilder;
        private StringBuilder leftStrBuilder;
        private StringBuilder rightStrBuilder;
        private StringBuilder downStrBuilder;
        /// <summary>
        /// udLen and lrLen back UpDownLen and LeftRightLen. No unit conversion is applied when they
        /// are stored or read.
        /// </summary>
        private double udLen;
        private double lrLen;
        /// <summary>
        /// insertAng and angV are independent: setting one does not update the other, and only
        /// angle is documented as radians.
        /// </summary>
        private float insertAng;
        private float angV;
        /// <summary>
        /// The start numbers are kept as strings, with no parsing or validation on set.
        /// </summary>
        private string startRow;
        private string startColumn;
        /// <summary>
        /// The four per-side lists are null by default. Nothing in the struct keeps them in step
        /// with the combined lists below.
        /// </summary>
        private List<float> upLineData;
        private List<float> rightLineData;
        private List<float> leftLineData;
        private List<float> downLineData;

        /// <summary>
        /// updownList and leftrightList are separate from the per-side lists, so filling one set
        /// does not fill the other.
        /// </summary>
        private List<float> updownList;
        private List<float> leftrightList;
        /// <summary>
        /// LZLineAxis is a struct, so list items come back as copies. To change an entry, read it,
        /// modify it and write it back by index.
        /// </summary>
        private List<LZLineAxis> updownAxisNumList;
        private List<LZLineAxis> leftrightAxisNumList;
        #endregion
        /// <summary>
        /// 上部轴线的绘制线要相对应的轴线
        /// </summary>
        public StringBuilder UpStrBuilder
        {
            get
            {
                return this.upStrBuilder;
            }
            // The setter stores the builder reference itself, so text appended later through the
            // caller's builder also appears here.
            set
            {
                this.upStrBuilder = value;
            }
        }
        /// <summary>
        /// 左边边轴线的绘制线要相对应的轴线
        /// </summary>
        public StringBuilder LeftStrBuilder
        {
            get
            {
                return this.leftStrBuilder;
            }
            set
            {
                this.leftStrBuilder = value;
            }
        }
        /// <summary>
        /// 下部轴线的绘制线要相对应的轴线
        /// </summary>
        public StringBuilder DownStrBuilder
        {
            get
            {
                return this.downStrBuilder;
            }
            set
            {
                this.downStrBuilder = value;
            }
        }
        /// <summary>
        /// 右部轴线的绘制线要相对应的轴线
        /// </summary>
        public StringBuilder RightStrBuilder
        {
            get
            {
                return this.rightStrBuilder;
            }
            set
            {
                this.rightStrBuilder = value;
            }
        }
        /// <summary>
        /// 平面布置的直轴网区域的垂直方向长度
        /// </summary>
        public double UpDownLen
        {
            get
            {
                return this.udLen;
            }
            set
            {
                this.udLen = value;
            }
        }
        /// <summary>
        /// 平面布置的直轴网区域的水平方向长度
        /// </summary>
        public double LeftRightLen
        {
            get
            {
                return this.lrLen;
            }
            set
            {
                this.lrLen = value;
            }
        }
        /// <summary>
        /// 插入的角度
        /// </summary>
        public float insertAngel
        {
            get
            {
                return this.insertAng;
            }
            // Any float is accepted. No range or unit check is made.
            set
            {
                this.insertAng = value;
            }

        }
        /// <summary>
        /// 角度为弧度制
        /// </summary>
        public float angle
        {
            get
            {
                return this.angV;
            }
            // Like insertAngel, the value is stored as given, with no normalization to a range
            // such as 0 to 2π.
            set
            {
                this.angV = value;
            }

        }
        /// <summary>
        /// 起始行编号
        /// </summary>
        public string startRowNum
        {
            get
            {
                return this.startRow;
            }
            set
            {
                this.startRow = value;
            }

        }
        /// <summary>
        /// 起始列编号
        /// </summary>
        public string startColumnNum
        {
            get
            {
                return this.startColumn;
            }
            set
            {
                this.startColumn = value;
            }

        }
        /// <summary>
        /// 上部轴线数据
        /// </summary>
        public List<float> upAxisLineData
        {
            get
            {
                return this.upLineData;
            }
            // The setter stores the caller's list reference, so later additions to that list show
            // up through this property too.
            set
            {
                this.upLineData = value;
            }
        }
        /// <summary>
        /// 下部轴线数据
        /// </summary>
        public List<float> downAxisLineData
        {
            get
            {
                return this.downLineData;
            }
            set
            {
                this.downLineData = value;
            }
        }
        /// <summary>
        /// 左部轴线数据
        /// </summary>
        public List<float> leftAxisLineData
        {
            get
            {
                return this.leftLineData;
            }
            set
            {
                this.leftLineData = value;
            }
        }
        /// <summary>
        /// 右部轴线数据
        /// </summary>
        public List<float> rightAxisLineData
        {
            get
            {
                return this.rightLineData;
            }
            set
            {
                this.rightLineData = value;
            }
        }
        /// <summary>
        /// 上下轴线数据
        /// </summary>
        public List<float> updownData
        {
            get
            {
                return updownList;
            }
            set
            {
                updownList = value;
            }
        }
        /// <summary>
        /// 左右轴线数据
        /// </summary>
        public List<float> leftrightData
        {
            get
            {
                return leftrightList;
            }
            set
            {
                leftrightList = value;
            }
        }
        /// <summary>
        /// 上下轴线编号-罗马数字
        /// </summary>
        public List<LZLineAxis> updownDataAxisNum
        {
            get
            {
                return updownAxisNumList;
            }
            set
            {
                updownAxisNumList = value;
            }
        }
        /// <summary>
        /// 左右轴线编号-阿拉伯数字
        /// </summary>
        public List<LZLineAxis> leftrightAxisNum
        {
            get
            {
                return leftrightAxisNumList;
            }
            set
            {
                leftrightAxisNumList = value;
            }
        }
    }
}
