/*
 * Settings dialog for drawing a drawing-frame name symbol, built entirely in code. The constructor
 * fills the layout, height and text-type lists. The OK button closes the form with
 * DialogResult.OK, and the caller then reads the raw choices through read-only properties. No
 * value is parsed or checked here.
 */
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace RevitToolBox
{
    /// <summary>
    /// 图框名称符号的设置窗体：是否绘制、布局形式、字高、比例与文字类型
    /// </summary>
    public class DrawPictureNameSymbolForm : Form
    {
        private CheckBox chkEnabled = new CheckBox { Name = "chkEnabled", Dock = DockStyle.Top, Text = "绘制平面名称符号", Checked = true };
        private ComboBox cmbLayoutType = new ComboBox { Name = "cmbLayoutType", Dock = DockStyle.Top };
        /// <summary>
        /// This combo box is editable, so the user may type a height that is not in the list and
        /// the text can be anything.
        /// </summary>
        private ComboBox cmbHeight = new ComboBox { Name = "cmbHeight", Dock = DockStyle.Top, Text = "5" };
        private TextBox txtProportion = new TextBox { Name = "txtProportion", Dock = DockStyle.Top, Text = "100" };
        private ComboBox cmbTextType = new ComboBox { Name = "cmbTextType", Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList };
        private Button btnOK = new Button { Name = "btnOK", Dock = DockStyle.Bottom, Text = "确定", DialogResult = DialogResult.OK };

        public DrawPictureNameSymbolForm(UIApplication uiApp)
        {
            Text = "图框名称符号";
            cmbLayoutType.Items.AddRange(new object[] { "单列式", "满幅式" });
            cmbLayoutType.SelectedIndex = 0;
            cmbHeight.Items.AddRange(new object[] { "3", "5", "7" });
            // Text note type names come from the active document, so an open document is required.
            cmbTextType.Items.AddRange(new FilteredElementCollector(uiApp.ActiveUIDocument.Document).OfClass(typeof(TextNoteType)).Select(t => (object)t.Name).ToArray());
            // With no text note types nothing is selected, and TextNoteTypeChoice then returns
            // null.
            cmbTextType.SelectedIndex = cmbTextType.Items.Count > 0 ? 0 : -1;
            // Top-docked controls are laid out starting from the last one added, so this reversed
            // order shows the check box first and the text type last.
            Controls.AddRange(new Control[] { cmbTextType, txtProportion, cmbHeight, cmbLayoutType, chkEnabled, btnOK });
            AcceptButton = btnOK;
        }

        public bool CBEnabled { get { return chkEnabled.Checked; } }

        public string TextBoxLayoutTypeText { get { return cmbLayoutType.Text; } }

        public string ComBoxHeightText { get { return cmbHeight.Text; } }

        public string TextBoxProTB { get { return txtProportion.Text; } }

        public string TextNoteTypeChoice { get { return (string)cmbTextType.SelectedItem; } }
    }
}
