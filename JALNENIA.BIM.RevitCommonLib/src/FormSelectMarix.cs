/*
 * Dialog that lists candidate fields as check boxes and prechecks those whose SourceType appears
 * in colSource. After OK it returns the checked fields through SelCols. The list keeps groupFields
 * order, which lets SelCols map checked positions straight back to the field objects.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 选择矩阵表格的行列字段：列出可作为行列的字段，勾选的（按列出的顺序）即 SelCols。
    /// </summary>
    public class FormSelectMarix : Form
    {
        private readonly List<LZColumnDefine> _groupFields;
        private readonly CheckedListBox checkedListBoxFields = new CheckedListBox();
        private readonly Button btnOK = new Button();
        private readonly Button btnCancel = new Button();

        /// <param name="groupFields">可作为矩阵行列的字段</param>
        /// <param name="colSource">预先勾选的字段（按 SourceType）</param>
        public FormSelectMarix(List<LZColumnDefine> groupFields, List<string> colSource)
        {
            _groupFields = groupFields;
            Text = "选择矩阵表格的字段";
            ClientSize = new System.Drawing.Size(300, 260);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;
            checkedListBoxFields.SetBounds(12, 12, 276, 200);
            checkedListBoxFields.CheckOnClick = true;
            // Item i is groupFields[i]. For example, fields A, B, C with colSource holding only
            // B's SourceType show just B checked.
            foreach (LZColumnDefine col in groupFields)
                checkedListBoxFields.Items.Add(col.ColumnName, colSource.Contains(col.SourceType));
            btnOK.SetBounds(132, 224, 75, 23);
            btnOK.Text = "确定";
            btnOK.Click += (s, e) => { DialogResult = DialogResult.OK; };
            btnCancel.SetBounds(213, 224, 75, 23);
            btnCancel.Text = "取消";
            btnCancel.DialogResult = DialogResult.Cancel;
            CancelButton = btnCancel;
            Controls.AddRange(new Control[] { checkedListBoxFields, btnOK, btnCancel });
        }

        public List<LZColumnDefine> SelCols
        {
            // CheckedIndices come back ascending, so the result follows list order, not click
            // order: checking C then A yields [A, C]. The result is read from the live control and
            // is empty when nothing is checked.
            get { return checkedListBoxFields.CheckedIndices.Cast<int>().Select(i => _groupFields[i]).ToList(); }
        }
    }
}
