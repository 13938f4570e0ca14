using System.IO;
using System.Windows.Forms;

namespace JALNENIA.RevitLib_LZ.RevitLib_LZ
{
    /// <summary>
    /// 帮助说明窗体: shows the help document DocHelper.txt that ships beside this assembly.
    /// </summary>
    public class frmDocHelper : Form
    {
        public const string HELP_FILE = "DocHelper.txt";

        public frmDocHelper()
        {
            string strFile = Path.Combine(Path.GetDirectoryName(typeof(frmDocHelper).Assembly.Location), HELP_FILE);
            TextBox txtHelp = new TextBox();
            txtHelp.Multiline = true;
            txtHelp.ReadOnly = true;
            txtHelp.ScrollBars = ScrollBars.Vertical;
            txtHelp.Dock = DockStyle.Fill;
            txtHelp.Text = File.Exists(strFile) ? File.ReadAllText(strFile) : "没有找到帮助文件: " + strFile;
            Text = "帮助";
            Width = 600;
            Height = 480;
            StartPosition = FormStartPosition.CenterScreen;
            Controls.Add(txtHelp);
        }
    }
}
