namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 坡道调节：持有坡道及其折点微调类（双板坡道与单板坡道各一个）
    /// </summary>
    public class RampForm
    {
        /// <summary>
        /// 被调节的坡道
        /// </summary>
        public Ramp Ramp { get; set; }

        /// <summary>
        /// 双板坡道的折点微调类
        /// </summary>
        public CreaseAdjuster Adjuster { get; set; }

        /// <summary>
        /// 单板坡道的折点微调类
        /// </summary>
        public CreaseAdjuster AloneFloorCreaseAdjuster { get; set; }
    }
}
