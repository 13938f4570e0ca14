namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 段落折点的标高参数
    /// </summary>
    public class CreasePara
    {
        /// <summary>
        /// 顶侧板的总高度
        /// </summary>
        public double AllparTopHeight { get; set; }

        /// <summary>
        /// 底侧板的总高度
        /// </summary>
        public double AllparBottomHeight { get; set; }

        /// <summary>
        /// 段落面标高
        /// </summary>
        public double SurfaceElevation { get; set; }

        /// <summary>
        /// 折点高度
        /// </summary>
        public double Height { get; set; }
    }
}
