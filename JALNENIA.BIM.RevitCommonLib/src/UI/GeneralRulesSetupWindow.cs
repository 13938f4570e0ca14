/*
 * A fixed-size dialog with only OK and Cancel buttons; ShowForm shows it modally and records in
 * IsCancel whether the user left without OK.
 */
using System.Windows.Forms;
using Autodesk.Revit.UI;

namespace JALNENIA.BIM.UI
{
    /// <summary>
    /// 通用规则设置窗口
    /// </summary>
    public class GeneralRulesSetupWindow : Form
    {
        /// <summary>
        /// 用户取消时为true，确定时为false，未显示时为null
        /// </summary>
        public bool? IsCancel { get; private set; }

        public GeneralRulesSetupWindow()
        {
            Text = "通用规则设置";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new System.Drawing.Size(260, 60);
            var ok = new Button { Text = "确定", DialogResult = DialogResult.OK, Location = new System.Drawing.Point(90, 18) };
            var cancel = new Button { Text = "取消", DialogResult = DialogResult.Cancel, Location = new System.Drawing.Point(175, 18) };
            Controls.Add(ok);
            Controls.Add(cancel);
            // Enter triggers OK and Esc triggers Cancel, each closing the dialog through its
            // DialogResult.
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>
        /// 模态显示
        /// </summary>
        public void ShowForm(UIApplication uiapp)
        {
            // Every result other than OK, including closing by the title bar, counts as cancel.
            IsCancel = ShowDialog() != DialogResult.OK;
        }
    }
}
