using System.Windows.Forms;

namespace JALNENIA.BIM.RevitToolBox
{
    public partial class DrawTJForm
    {
        /// <summary>
        /// 对话框是否以“确定”结束
        /// </summary>
        public bool DialogOK { get; private set; } = true;

        /// <summary>
        /// 记录对话框的结果
        /// </summary>
        public void SetDialogOK(bool ok)
        {
            DialogOK = ok;
        }
    }

    /// <summary>
    /// 对话框结果的扩展方法
    /// </summary>
    public static class DialogResultExtension
    {
        /// <summary>
        /// 对话框结果的整数值（OK 为 1）
        /// </summary>
        public static int ToInt(this DialogResult result)
        {
            return (int)result;
        }
    }
}
