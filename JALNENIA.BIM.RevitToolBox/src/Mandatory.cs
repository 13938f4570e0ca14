namespace JALNENIA.BIM.RevitApplication.CommonFunction
{
    /// <summary>
    /// 强制调用的图元方法名（经反射调用）
    /// </summary>
    public enum Mandatory
    {
        /// <summary>
        /// 释放图元
        /// </summary>
        Dispose
    }
}
