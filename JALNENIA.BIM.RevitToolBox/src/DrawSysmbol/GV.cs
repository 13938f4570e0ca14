namespace JALNENIA.BIM.RevitToolBox.DrawSysmbol
{
    /// <summary>
    /// 全局值
    /// </summary>
    public static class GV
    {
        //指北针指向角度
        public static double Flip_Angle = 0;
    }
}
