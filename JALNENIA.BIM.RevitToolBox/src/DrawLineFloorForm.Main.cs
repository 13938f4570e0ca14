/*
 * Dialog that collects the settings for making a floor from sketch lines. On load it fills the
 * type and level lists from the document, on OK it validates the chosen type and an integer
 * offset, and it disposes the validator when the form closes. Only names go into the combo boxes,
 * so the caller must look the Revit elements up by name.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using JALNENIA.BIM.RevitCommonLib;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 草图生成楼板：楼板类型、标高、相对标高、结构或建筑楼板、是否保留边界线
    /// </summary>
    public partial class DrawLineFloorForm
    {
        private Document m_doc;

        public DrawLineFloorForm(UIDocument uiDoc)
            : base("草图生成楼板")
        {
            InitializeComponent();
            // Created here and disposed in the FormClosed handler, so it lives exactly as long as
            // the form.
            m_validator = new ControlValidator();
            m_doc = uiDoc.Document;
        }

        /// <summary>
        /// 列出楼板类型和标高（按高程），相对标高默认 0
        /// </summary>
        private void DrawLineFloorForm_Load(object sender, EventArgs e)
        {
            // Types are sorted by name and levels by elevation, so levels at 3.0 and 0.0 list the
            // 0.0 level first.
            foreach (FloorType floorType in new FilteredElementCollector(m_doc).OfClass(typeof(FloorType)).Cast<FloorType>().OrderBy(t => t.Name))
            {
                this.cmbFloorType.Items.Add(floorType.Name);
            }
            foreach (Level level in new FilteredElementCollector(m_doc).OfClass(typeof(Level)).Cast<Level>().OrderBy(l => l.Elevation))
            {
                this.cmbFloorLevel.Items.Add(level.Name);
            }
            // Index 0 is selected only when items exist, which avoids an exception on a document
            // with no floor types or levels.
            if (this.cmbFloorType.Items.Count > 0)
                this.cmbFloorType.SelectedIndex = 0;
            if (this.cmbFloorLevel.Items.Count > 0)
                this.cmbFloorLevel.SelectedIndex = 0;
            this.radbuiltFloor.Checked = true;
            this.txtOffset.Text = "0";
        }

        /// <summary>
        /// 校验类型和相对标高，无误时以确定关闭
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            IRevitInputValidatableSource container = m_validator;
            // Each rule's condition is evaluated now, at the click, and passed in as a fixed bool.
            container.AddValidatedControl(this.cmbFloorType).AddCustomRule(this.cmbFloorType.SelectedItem != null, 0, "不能为空");
            ValidatedControlData floorOffset = container.AddValidatedControl(this.txtOffset);
            floorOffset.AddCustomRule(this.txtOffset.Text != "", 0, "不能为空");
            // Only whole numbers pass: "1.5" or "abc" fail, and an empty box fails both rules.
            floorOffset.AddCustomRule(int.TryParse(this.txtOffset.Text, out int offset), 1, "必须是整数！");
            m_validator.RevitPerformValidation();
            // On error DialogResult stays unset, so the form remains open for correction.
            if (!m_validator.HasError)
            {
                this.DialogResult = DialogResult.OK;
            }
        }

        private void LineToFloorForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            m_validator.Dispose();
        }
    }
}
