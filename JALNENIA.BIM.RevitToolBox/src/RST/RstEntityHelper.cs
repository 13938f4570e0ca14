using System.Windows.Forms;
using JALNENIA.BIM.RevitCommonLib;

namespace JALNENIA.BIM.RevitToolBox.RST
{
    /// <summary>
    /// 界面数值的保存与读回：存于当前用户的 ControlMemory 文件，键为给定的名字或控件名
    /// </summary>
    public static class RstEntityHelper
    {
        private const string KeyPrefix = "RstEntityHelper.";

        public static void WriteValue(string key, Control control)
        {
            new ControlMemory().SaveKeyValue(KeyPrefix + key, control.Text);
        }

        public static void WriteValue(Control control)
        {
            WriteValue(control.Name, control);
        }

        /// <summary>
        /// 记下一个值（如用户名、文档名），键为值本身
        /// </summary>
        public static void WriteValue(string value)
        {
            new ControlMemory().SaveKeyValue(KeyPrefix + value, value);
        }

        /// <summary>
        /// 读回保存的值填入控件；没有保存过时控件不变
        /// </summary>
        public static void ReadValue(string key, Control control)
        {
            string saved = new ControlMemory().LoadValueByKey(KeyPrefix + key);
            if (saved != null)
            {
                control.Text = saved;
            }
        }

        public static void ReadValue(Control control)
        {
            ReadValue(control.Name, control);
        }

        /// <summary>
        /// 该值记下过时返回它，否则为null
        /// </summary>
        public static string ReadValue(string value)
        {
            return new ControlMemory().LoadValueByKey(KeyPrefix + value);
        }
    }
}
