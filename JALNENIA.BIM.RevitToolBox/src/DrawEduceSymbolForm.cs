/*
 * Collects settings for placing a symbol: prefix and symbol text, a text note type from the active
 * document, a leader head name, a lead form and an attribute switch. The constructor fills the
 * lists and sets default selections, and each choice is read back through a read-only property.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace RevitToolBox
{
    /// <summary>
    /// 特性编排符号的引线形式
    /// </summary>
    public enum DrawEduceSymbolLeadType
    {
        ShowLeadLineAndSymbol,
        ShowSymbolOnly,
        ShowLeadLineOnly
    }

    /// <summary>
    /// 特性编排符号的属性形式
    /// </summary>
    public enum DrawEduceSymbolAttrType
    {
        ShowAttributeOnly,
        ShowNone
    }

    /// <summary>
    /// 特性编排符号的设置窗体：前缀、符号、文字类型、引线头、引线与属性形式
    /// </summary>
    public class DrawEduceSymbolForm : Form
    {
        private TextBox txtPreFix = new TextBox { Name = "txtPreFix", Dock = DockStyle.Top };
        private TextBox txtSymbols = new TextBox { Name = "txtSymbols", Dock = DockStyle.Top };
        private ComboBox cmbTextType = new ComboBox { Name = "cmbTextType", Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList };
        private ComboBox cmbArrowHead = new ComboBox { Name = "cmbArrowHead", Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList };
        private ComboBox cmbLeadType = new ComboBox { Name = "cmbLeadType", Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList };
        private CheckBox chkAttribute = new CheckBox { Name = "chkAttribute", Dock = DockStyle.Top, Text = "属性" };
        private Button btnOK = new Button { Name = "btnOK", Dock = DockStyle.Bottom, Text = "确定", DialogResult = DialogResult.OK };
        private List<TextNoteType> m_TextNoteTypes;

        public DrawEduceSymbolForm(UIApplication uiApp)
        {
            Text = "特性编排符号";
            // All text note types of the active document are loaded once here, and
            // TextNoteTypeChoice maps the combo's selected name back to one of them.
            m_TextNoteTypes = new FilteredElementCollector(uiApp.ActiveUIDocument.Document).OfClass(typeof(TextNoteType)).Cast<TextNoteType>().ToList();
            cmbTextType.Items.AddRange(m_TextNoteTypes.Select(t => (object)t.Name).ToArray());
            cmbArrowHead.Items.AddRange(new object[] { "实心箭头30度", "开口30度", "非闭合斜记号 3/32" });
            cmbLeadType.Items.AddRange(new object[] { "标记与符号", "只有符号", "只有标记" });
            // A document with no text note types leaves the combo unselected, so
            // TextNoteTypeChoice then returns null.
            cmbTextType.SelectedIndex = cmbTextType.Items.Count > 0 ? 0 : -1;
            cmbArrowHead.SelectedIndex = 0;
            cmbLeadType.SelectedIndex = 0;
            // Docked controls are laid out from the end of the collection. This reversed order
            // therefore shows the prefix box at the top, down to the check box, with OK docked at
            // the bottom.
            Controls.AddRange(new Control[] { chkAttribute, cmbLeadType, cmbArrowHead, cmbTextType, txtSymbols, txtPreFix, btnOK });
            // Enter presses OK, whose DialogResult closes the dialog with OK.
            AcceptButton = btnOK;
        }

        public string PreFix { get { return txtPreFix.Text; } }

        public string Symbols { get { return txtSymbols.Text; } }

        /// <summary>
        /// The type is matched by name, and when names repeat the first match wins.
        /// </summary>
        public TextNoteType TextNoteTypeChoice { get { return m_TextNoteTypes.FirstOrDefault(t => t.Name == (string)cmbTextType.SelectedItem); } }

        public string CombArrowHeadChoice { get { return (string)cmbArrowHead.SelectedItem; } }

        /// <summary>
        /// The selected index is cast directly, so the items added in the constructor must stay in
        /// the enum's order: 0 is lead line and symbol, 1 is symbol only, 2 is lead line only.
        /// </summary>
        public DrawEduceSymbolLeadType LeadType { get { return (DrawEduceSymbolLeadType)cmbLeadType.SelectedIndex; } }

        public DrawEduceSymbolAttrType AttributeType { get { return chkAttribute.Checked ? DrawEduceSymbolAttrType.ShowAttributeOnly : DrawEduceSymbolAttrType.ShowNone; } }
    }
}
