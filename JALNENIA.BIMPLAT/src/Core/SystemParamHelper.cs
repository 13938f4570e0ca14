using System.IO;
using JALNENIA.BIMPLAT.Config;

namespace JALNENIA.BIMPLAT.Core
{
    /// <summary>
    /// 系统参数：SystemParam.xml（平台程序集旁）中按键名取值
    /// </summary>
    public static class SystemParamHelper
    {
        /// <summary>
        /// 参数值；文件不存在或没有该键时为空字符串
        /// </summary>
        public static string GetParamByKey(string key)
        {
            string file = Path.Combine(Path.GetDirectoryName(typeof(SystemParamHelper).Assembly.Location), "SystemParam.xml");
            return File.Exists(file) ? new ConfigXML(file).GetElementValue(key) : string.Empty;
        }
    }
}
