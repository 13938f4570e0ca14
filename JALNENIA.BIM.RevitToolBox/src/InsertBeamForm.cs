/*
 * Dialog that collects the settings for placing beams: an insert mode, a beam type, an outboard
 * width picked from a list kept in application settings, a Z offset derived from millimetres, and
 * the levels to place on. The constructor takes the level list, an optional preselected level and
 * the Revit UI application. The Load handler then binds the levels to a checked list and fills the
 * width combo box. The width and offset handlers keep ZOffset in feet divided by three, and report
 * unparsable text through the error provider and the control validator. Callers read the
 * properties after the dialog closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using JALNENIA.BIM.RevitCommonLib;
using JALNENIA.BIM.RevitApplication.CommonFunction;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB.Events;

namespace JALNENIA.BIM.RevitToolBox
{
    public partial class InsertBeamForm : RevitToolFormBase
    {
        private const string GUID1 = "{07F011EE-3104-4F20-BD90-836C125A0CCC}";
        private const string GUID2 = "{D9E4C8C7-0E33-4BFF-BCC5-8F4FA37D149F}";
        ControlValidator m_controlValidator;
        private List<Level> m_levels;
        private Level m_level;
        private UIApplication m_uiApp;
        private int m_currentIndex;
        /// <summary>
        /// Set to true by the cancel button handler; nothing else in this form sets it.
        /// </summary>
        public bool SelfEsc { get; set; }
        public ControlValidator ConValidator {
            get { return this.m_controlValidator; }
        }
        #region 属性
        /// <summary>
        /// Set only by the insert-mode click handler, so it keeps the enum's default value until
        /// the user clicks a mode button.
        /// </summary>
        public InsertBeamMode InsertBeaMode { get; private set; }
        /// <summary>
        /// 横梁族
        /// </summary>
        public FamilySymbol BeamSymbol {
            // Null when the selected type is not a FamilySymbol, because of the as-cast.
            get { return this.itlcBeamType.SelectedType as FamilySymbol; }
        }
        /// <summary>
        /// 反梁族
        /// </summary>
        public FamilySymbol IneBeamSymbol {
            get { return this.itlcIneBeamType.SelectedType as FamilySymbol; } 
        }
        /// <summary>
        /// Z值偏移
        /// </summary>
        public double ZOffset { get; set; }
        /// <summary>
        /// 反梁外伸宽
        /// </summary>
        public double OutBeamOutboardWidth { get { return double.Parse(this.cmbOutBeamWidth.Text); } }

        public double BeamWidth { get; }
        /// <summary>
        /// 当前的标高列表
        /// </summary>
        public List<Level> Levels { get { return this.m_levels; } }
        #endregion
        #region 构造
        /// <summary>
        /// Designer constructor: the level fields and the UI application stay null, so the Load
        /// handler and InitializeCmb need the three-argument constructor.
        /// </summary>
        public InsertBeamForm()
        {
            InitializeComponent();
            
        }
        /// <summary>
        /// levels becomes the checked list's data source in the Load handler; level, when not null,
        /// is the only level left checked there.
        /// </summary>
        public InsertBeamForm(List<Level> levels, Level level, UIApplication uiApp)
        {
            InitializeComponent();
            this.m_levels = levels;
            this.m_level = level;
            this.m_uiApp = uiApp;
            this.ilbInsertMode.DefaultCheck();
        }
        #endregion
        #region 方法 事件
        /// <summary>
        /// 加载事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void InsertBeamForm_Load(object sender, EventArgs e)
        {
            // ValueMember and DisplayMember both use the Level's Name, so the list shows level
            // names while each item stays the Level object that the loops below cast back.
            this.lstLevel.DataSource = this.m_levels;
            this.lstLevel.ValueMember = "Name";
            this.lstLevel.DisplayMember = "Name";
            this.InitializeCmb();
            // With a preselected level, only the item whose element id matches it stays checked;
            // for example, ids 311, 694 and 9946 with a level id of 694 leave only the second
            // checked. With no preselected level, every level is checked.
            if (this.m_level != null)
            {
                for (int i = 0; i < this.lstLevel.Items.Count; i++)
                {
                    this.lstLevel.SetItemChecked(i, false);
                    // Matching is by element id value rather than by reference, because the listed
                    // Level objects and the preselected one can be different instances.
                    if ((this.lstLevel.Items[i] as Level).Id.IntegerValue == this.m_level.Id.IntegerValue)
                    {
                        this.lstLevel.SetItemChecked(i, true);
                    }
                }
            }
            else
            {
                for (int i = 0; i < this.lstLevel.Items.Count; i++)
                {
                    this.lstLevel.SetItemChecked(i, true);
                }
            }
        }
        /// <summary>
        /// 初始化combobox
        /// </summary>
        private void InitializeCmb()
        {
            
            // The stored width list is seeded with five defaults and saved only when it is empty;
            // either way its entries become the combo box items as strings.
            if (Settings.Default.BeamWidth.Count == 0)
            {
                Settings.Default.BeamWidth = new System.Collections.Specialized.StringCollection
                {
                    "200",
                    "250",
                    "300",
                    "350",
                    "400"
                };
                Settings.Default.Save();
                this.cmbOutBeamWidth.Items.AddRange(Settings.Default.BeamWidth.Cast<object>().ToArray());
            }
            else
            {
                this.cmbOutBeamWidth.Items.AddRange(Settings.Default.BeamWidth.Cast<object>().ToArray());
            }
            // The fifth entry is selected, or the last one when the list is shorter; with the
            // seeded defaults it selects "400".
            this.cmbOutBeamWidth.SelectedIndex = Math.Min(4, this.cmbOutBeamWidth.Items.Count - 1);
            // The tip is attached to the width combo box, so the error provider shows it beside
            // that box.
            this.errorProviderTip.SetError(this.cmbOutBeamWidth, Settings.Default.OutBeamWidthTip);
            // The label gets the name of the beam type currently selected in the type control;
            // this reads m_uiApp, so it needs the three-argument constructor.
            this.ComBoxLinkLab(this.itlcBeamType, this.labOutBeamWidth);
            // The Z offset box starts with the same text as the selected width, for example "400"
            // with the seeded list.
            this.txtBeamZOffset.Text = this.cmbOutBeamWidth.Items[this.cmbOutBeamWidth.SelectedIndex] as string;
        }
        /// <summary>
        /// 插入模式切换事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ilbInsertMode_Click(object sender, ImageListButtonEventArgs e)
        {
            // Only these two strings change the mode; any other string leaves InsertBeaMode as it
            // was, while the tip is refreshed in every case.
            if (this.ilbInsertMode.CheckedString == "iglBeam")
            {
                this.InsertBeaMode = InsertBeamMode.Line;
            }
            else if (this.ilbInsertMode.CheckedString == "iglZone")
            {
                this.InsertBeaMode = InsertBeamMode.Zone;
            }
            this.ChangeTip();
        }
        /// <summary>
        /// 当外伸变动时 检查是否超过误差允许范围
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbOutBeamWidth_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            double num;
            // An empty Z offset box is refilled from the selected width before parsing, so the
            // offset follows the width until the user types a value.
            if (string.IsNullOrEmpty(txtBeamZOffset.Text))
            {
                this.txtBeamZOffset.Text = this.cmbOutBeamWidth.Items[this.cmbOutBeamWidth.SelectedIndex] as string;
            }
            if (double.TryParse(this.txtBeamZOffset.Text, out num))
            {
                // The millimetre text becomes feet and is then divided by three: 300 gives about
                // 0.984 ft and a ZOffset of about 0.328 ft.
                this.ZOffset = Tools.UnitConverter.Instance.ConvertToSystemUnit(num, UnitConveterEnum.MillimeterToFoot) / 3.0;
            }
            else
            {
                // Unparsable text leaves ZOffset at its last value and marks the Z offset box in
                // both the error provider and the validator.
                this.errorProviderTip.SetError(this.txtBeamZOffset, Settings.Default.OutBeamWidthIllegalTip);
                this.ConValidator.AddControlError(this.txtBeamZOffset);
            }
        }
        /// <summary>
        /// 当列表加载时 加载错误
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbOutBeamWidth_DropDown(object sender, EventArgs e)
        {
            double num;
            // Same parse and conversion as the selection handler, but an empty box is not refilled
            // first, so empty text is reported as an error here.
            if (double.TryParse(this.txtBeamZOffset.Text, out num))
            {
                this.ZOffset = Tools.UnitConverter.Instance.ConvertToSystemUnit(num, UnitConveterEnum.MillimeterToFoot) / 3.0;
            }
            else
            {
                this.errorProviderTip.SetError(this.txtBeamZOffset, Settings.Default.OutBeamWidthIllegalTip);
                this.ConValidator.AddControlError(this.txtBeamZOffset);
            }
        }
        /// <summary>
        /// 当选择梁类型时
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void itlcBeamType_SelectedTypeChanged(object sender, SelectedTypeChangedEventArgs e)
        {
        }
        /// <summary>
        /// 当外伸变动时 验证错误
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbOutBeamWidth_Validated(object sender, EventArgs e)
        {
            double num;
            // Unlike the two handlers above, this one parses the combo box's own text, yet a
            // failure is still flagged on the Z offset box.
            if (double.TryParse(this.cmbOutBeamWidth.Text, out num))
            {
                this.ZOffset = Tools.UnitConverter.Instance.ConvertToSystemUnit(num, UnitConveterEnum.MillimeterToFoot) / 3.0;
            }
            else
            {
                this.errorProviderTip.SetError(this.txtBeamZOffset, Settings.Default.OutBeamWidthIllegalTip);
                this.ConValidator.AddControlError(this.txtBeamZOffset);
            }
        }
        /// <summary>
        /// 当选择所有楼层时
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnAllSelect_Click(object sender, EventArgs e)
        {
            // BeginUpdate and EndUpdate hold off repainting until every item is checked.
            this.lstLevel.BeginUpdate();
            for (int i = 0; i < this.lstLevel.Items.Count; i++)
            {
                this.lstLevel.SetItemChecked(i, true);
            }
            this.lstLevel.EndUpdate();
        }
        /// <summary>
        /// 当取消 暂停
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCabcel_Click(object sender, EventArgs e)
        {
            // Only raises the flag; this handler does not close the form itself.
            this.SelfEsc = true;
        }
        /// <summary>
        /// 联系按钮和文字
        /// </summary>
        /// <param name="itlc"></param>
        /// <param name="lable"></param>
        private void ComBoxLinkLab(ImageTypeLoadControl itlc, Label lable)
        {
            // The type id is resolved in the active document, and the cast to ElementType supplies
            // the Name shown on the label.
            lable.Text = (this.m_uiApp.ActiveUIDocument.Document.GetElement(itlc.SelectedTypeId) as ElementType).Name;
        }
        #endregion
        #region 切换时改变Tip
        /// <summary>
        /// 切换时改变Tip
        /// </summary>
        public void ChangeTip()
        {
            // A mode other than Line or Zone leaves the current tip unchanged.
            if (InsertBeaMode == InsertBeamMode.Line)
            {
                this.errorProviderTip.SetError(this.ilbInsertMode, Settings.Default.Tip_InsertBeam);
            }
            else if (InsertBeaMode == InsertBeamMode.Zone)
            {
                this.errorProviderTip.SetError(this.ilbInsertMode, Settings.Default.Tip_ZoneInsertBeam);
            }
        }
        #endregion
        /// <summary>
        /// Pairs a numeric value with its display text.
        /// </summary>
        private struct ComboBoxData
        {
            public double Value { get; set; }
            public string Text { get; set; }
        }
    }
}
