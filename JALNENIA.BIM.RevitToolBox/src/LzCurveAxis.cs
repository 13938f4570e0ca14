using Autodesk.Revit.DB;
using System.Windows.Forms;
using Autodesk.Revit.UI.Selection;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// Settings for generating a sequence of axis labels from a start label to an end label.
    /// </summary>
    public struct LzLableStruct
    {
        public string LableStart;//轴号起始
        public string LableEndStr;//轴结束
        public int LableEndInt;
        /// <summary>
        /// IsNum and IsUpper are mutually exclusive: numeric labels versus an upper-case letter
        /// sequence.
        /// </summary>
        public bool IsNum;//是数字？//下面这两个有互斥
        public bool IsUpper;//大写字母序列
        public string AppendStr;//追加数组
        public string HostStr;//截取首字母
        public bool IsFirstAppend;


        public bool IsAppend;//是否有追加型
        public int CompareInt;//追加前的标识

    }
    public enum LzCurveAxisType
    {
        BeelineLevel = 0,//平水平线
        BeelineUpright,//平水垂直线
        CurveArc,//弧
        CurveLine,//水平直线
        All,//平 弧 线
    }
}
