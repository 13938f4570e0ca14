/*
 * Asks the user to choose a folder.
 */
using System.Windows.Forms;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 文件与目录的选择。
    /// </summary>
    public static class LzStreamFile
    {
        /// <summary>
        /// 弹出目录选择对话框，返回所选目录；取消时返回空字符串。
        /// </summary>
        public static string GetFolder()
        {
            // The using block disposes the dialog after it returns.
            using (var dialog = new FolderBrowserDialog())
            {
                // Cancel or close returns an empty string, never null.
                return dialog.ShowDialog() == DialogResult.OK ? dialog.SelectedPath : string.Empty;
            }
        }
    }
}
