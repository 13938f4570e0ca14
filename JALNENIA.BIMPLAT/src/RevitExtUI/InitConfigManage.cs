namespace JALNENIA.BIMPLAT.RevitExtUI
{
    /// <summary>
    /// 初始化配置管理: holds the configurations read at start-up.
    /// </summary>
    public class InitConfigManage
    {
        /// <summary>
        /// 注册服务配置
        /// </summary>
        public RegInitConfig RegInitConfig { get; set; }
    }
}
