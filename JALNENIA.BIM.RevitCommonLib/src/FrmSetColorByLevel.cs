/*
 * Settings form for colouring by storey. It only builds the controls and exposes them as public
 * fields for calling code to fill and read. It closes with OK or Cancel through the two buttons'
 * DialogResult.
 */
using System.Windows.Forms;

namespace LBase
{
    /// <summary>
    /// 按楼层设色的设置：当前楼层的底、顶，最小、最大颜色，参与设色的构件及其范围。
    /// </summary>
    public class FrmSetColorByLevel : Form
    {
        public readonly ComboBox _cmbCurStoreyBottm = new ComboBox();
        public readonly ComboBox _cmbCurStoreyTop = new ComboBox();
        public readonly ComboBox _cmbMinColor = new ComboBox();
        public readonly ComboBox _cmbMaxColor = new ComboBox();
        /// <summary>
        /// Items are shown through their ID member, so objects added here should expose one.
        /// </summary>
        public readonly ListBox _lbsrcCmpts = new ListBox { DisplayMember = "ID" };
        public readonly Label lblBoundingBox = new Label { AutoSize = true };
        public readonly Button btnOK = new Button { Text = "确定", DialogResult = DialogResult.OK };
        public readonly Button btnCancel = new Button { Text = "取消", DialogResult = DialogResult.Cancel };

        public FrmSetColorByLevel()
        {
            Text = "按楼层设色";
            Width = 380;
            Height = 360;
            // With two columns, each AddRow call fills one row, with the caption on the left and
            // the control on the right.
            var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2 };
            AddRow(layout, "当前楼层底：", _cmbCurStoreyBottm);
            AddRow(layout, "当前楼层顶：", _cmbCurStoreyTop);
            AddRow(layout, "最小颜色(B,G,R)：", _cmbMinColor);
            AddRow(layout, "最大颜色(B,G,R)：", _cmbMaxColor);
            AddRow(layout, "构件：", _lbsrcCmpts);
            AddRow(layout, "范围：", lblBoundingBox);
            // The empty captions keep each button in the right-hand column so the caption/control
            // pairing stays aligned.
            AddRow(layout, "", btnOK);
            AddRow(layout, "", btnCancel);
            Controls.Add(layout);
            // Enter accepts and Esc cancels, and both close the form because the buttons carry a
            // DialogResult.
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }

        static void AddRow(TableLayoutPanel layout, string caption, Control control)
        {
            layout.Controls.Add(new Label { Text = caption, AutoSize = true });
            layout.Controls.Add(control);
        }
    }
}
