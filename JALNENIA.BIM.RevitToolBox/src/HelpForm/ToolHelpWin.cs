/*
 * Help window that shows Help\ToolboxHelp.html as plain text. The file sits beside Revit's shared
 * parameter file. The constructor reads it, and HtmlToText strips its markup with regular
 * expressions.
 */
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using JALNENIA.BIM.RevitCommonLib;

namespace JALNENIA.BIM.RevitToolBox.HelpForm
{
    /// <summary>
    /// 工具箱帮助：显示共享参数文件旁 Help\ToolboxHelp.html 的内容
    /// </summary>
    public class ToolHelpWin : RevitToolFormBase
    {
        private TextBox txtHelp;

        public ToolHelpWin()
        {
            txtHelp = new TextBox
            {
                Multiline = true,
                ReadOnly = true,
                ScrollBars = ScrollBars.Vertical,
                Dock = DockStyle.Fill
            };
            Controls.Add(txtHelp);
            Text = "工具箱帮助";
            ClientSize = new System.Drawing.Size(640, 480);
            StartPosition = FormStartPosition.CenterScreen;

            string strPath = RevitCommonLib.Tool.SingletonToolForAddIn.ModExFunc.SgtUiapp.Application.SharedParametersFilename;
            strPath = Path.Combine(Path.GetDirectoryName(strPath), "Help\\ToolboxHelp.html");
            // Read in the constructor, so a missing file throws there and the window is never
            // built.
            txtHelp.Text = HtmlToText(File.ReadAllText(strPath));
        }

        /// <summary>
        /// 帮助页的文字：段落与换行成为行，去掉标记
        /// </summary>
        public static string HtmlToText(string html)
        {
            // Removes script and style blocks with their content first, or their code would
            // survive tag stripping as text.
            string text = Regex.Replace(html, @"<(script|style)[^>]*>.*?</\1>", "", RegexOptions.Singleline | RegexOptions.IgnoreCase);
            text = Regex.Replace(text, @"<br\s*/?>|</(p|div|h\d|li|tr|title)>", "\r\n", RegexOptions.IgnoreCase);
            // Entities are decoded only after tags are gone, so an encoded "<" in the text is not
            // taken for a tag.
            text = Regex.Replace(text, @"<[^>]*>", "");
            text = WebUtility.HtmlDecode(text);
            // E.g. "a \n\n  b" becomes "a\r\nb".
            return Regex.Replace(text, @"[ \t]*(\r?\n[ \t]*)+", "\r\n").Trim();
        }
    }
}
