namespace JALNENIA.BIM.RevitCommonLib.Mep
{
    /// <summary>
    /// 标记样式：标记族名、方向、内容与族类型的对应关系。按样式类型（TS_*）参与 switch 判断。
    /// </summary>
    public class TagStyleWrap
    {
        /// <summary>
        /// 文字标记
        /// </summary>
        public const int TS_TEXT = 0;
        /// <summary>
        /// 图片标记
        /// </summary>
        public const int TS_PICTURE = 1;
        /// <summary>
        /// 图片加文字标记
        /// </summary>
        public const int TS_PICTURE_AND_TEXT = 2;

        /// <summary>
        /// 样式类型，取 TS_* 之一。
        /// </summary>
        public int TagStyleType { get; set; }

        /// <summary>
        /// 标记内容（如 PointTagContent 的值）与族类型名的对应。
        /// </summary>
        public StyleDynalinks StyleDynalinks { get; } = new StyleDynalinks();

        /// <summary>
        /// 标记族名
        /// </summary>
        public string FamilyName { get; set; }

        /// <summary>
        /// 是否带方向；带方向时 DirectionStyle 1 为左、2 为右。
        /// </summary>
        public bool IsDirectional { get; set; }

        public int DirectionStyle { get; set; }

        /// <summary>
        /// 仿制族名的后缀。
        /// </summary>
        public string Transforms { get; set; } = "";

        /// <summary>
        /// 最近一次仿制得到的族名。
        /// </summary>
        public string CurrentFamilyName { get; set; }

        public static implicit operator int(TagStyleWrap tagStyle)
        {
            return tagStyle.TagStyleType;
        }
    }
}
