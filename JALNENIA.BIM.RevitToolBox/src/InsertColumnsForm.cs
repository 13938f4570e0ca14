/*
 * Dialog that collects the settings for placing columns: point or zone mode, architectural or
 * structural type, column type, section sizes, rotation angle, and bottom and top levels with
 * offsets. The constructor gives each level combo box its own copy of the level list and adjusts
 * the starting bottom index. It also fills the size and angle inputs from application settings,
 * seeding and saving defaults when a list is empty, and picks the type filter from the
 * architecture radio button. The two level handlers keep the bottom and top selections off the
 * same index. The offset handlers convert millimetre text to feet and record parse failures with
 * the control validator, and settings are saved again when the form is disposed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using JALNENIA.BIM.RevitCommonLib;
using JALNENIA.BIM.RevitApplication.CommonFunction;

namespace JALNENIA.BIM.RevitToolBox
{
    public partial class InsertColumnsForm : RevitToolFormBase
    {
        #region 字段
        private const string COLUMNGUID = "A2C1B605-0D1A-43AA-BE3D-98CB67342C91";
        private int m_currentIndex;
        public bool SelfEsc { get; set; }
        private ControlValidator m_controlValidator;
        public ControlValidator ConValidator
        {
            get { return this.m_controlValidator; }
        }
        private int m_lastBottomIndex;
        private int m_lastTopIndex;
        /// <summary>
        /// Copied into the offset boxes on load; nothing in this class assigns these fields, so the
        /// boxes start at "0".
        /// </summary>
        private double m_lastBottomOffset;
        private double m_lastTopOffset;
        /// <summary>
        /// When true, the load and bottom-level handlers hide both offset boxes together with their
        /// labels and unit labels.
        /// </summary>
        private bool m_isBeyongLevelValue;
        /// <summary>
        /// Separate copies for each combo box, kept so the architecture radio handler can rebind
        /// them after the structural option has cleared them.
        /// </summary>
        private List<Level> m_cmbBottomSource;
        private List<Level> m_cmbTopSouce;
        /// <summary>
        /// Stored from the constructor arguments.
        /// </summary>
        private bool m_haveArcSymbol;
        private bool m_haveStruSymbol;
        #endregion
        #region 属性
        /// <summary>
        /// Set only by the insert-mode click handler.
        /// </summary>
        public InsertColumunMode InsertColMode { get; private set; }
        /// <summary>
        /// True selects architectural columns; false selects structural ones and disables the level
        /// group.
        /// </summary>
        public bool IsArcitecture { get { return this.radArchitecture.Checked; } }
        public FamilySymbol ColumnSymbol { get { return this.itlcColumnType.SelectedType as FamilySymbol; } }
        public bool IsSplitedByFloor { get { return this.chkSplitByFloor.Checked; } }
        /// <summary>
        /// double.Parse throws FormatException when the box does not hold a number, for example
        /// when it is empty.
        /// </summary>
        public double HorizontalAxis
        {
            get
            {
                return double.Parse(this.tbHorizontalAxis.Text);
            }
        }
        public double VerticalAxis
        {
            get
            {
                return double.Parse(this.tbVerticalAxis.Text);
            }
        }
        /// <summary>
        /// Parses the combo text; InitializeCmb adds the angle items without selecting one, so the
        /// text is empty until the user picks or types a value, and Parse throws on empty text.
        /// </summary>
        public double Angle
        {
            get
            {
                return double.Parse(this.cmbRotateAngle.Text);
            }
        }
        /// <summary>
        /// Null when nothing is selected or when the structural option has cleared the data source.
        /// </summary>
        public Level TopColLevel
        {
            get
            {
                return (this.cmbTopLevel.SelectedItem as Level);
            }
        }
        /// <summary>
        /// Set in feet by the top-offset validation handler; stays 0 until that handler runs.
        /// </summary>
        public double TopOffset { get; set; }
        public Level BottomLevel
        {
            get
            {
                return (this.cmbBottomLevel.SelectedItem as Level);
            }
        }
        public double BottomOffset { get; set; }
        #endregion
        #region 构造
        /// <summary>
        /// Designer constructor: the level sources stay null and the combo boxes stay unbound.
        /// </summary>
        public InsertColumnsForm()
        {
            InitializeComponent();
        }

        public InsertColumnsForm(int bottomLevelIndex, int topLevelIndex, List<Level> levels,
            Autodesk.Revit.UI.UIApplication uiApplication, bool haveArcSymbol, bool haveStruSymbol)
        {
            InitializeComponent();
            // Two separate lists, because WinForms combo boxes bound to the same list in one
            // binding context share a position and would always show the same level.
            this.m_cmbTopSouce = new List<Level>(levels);
            this.m_cmbBottomSource = new List<Level>(levels);
            // Only an index exactly equal to levels.Count is pulled back by one: with 5 levels, 5
            // becomes 4, while 4 stays 4 and larger values are left unchanged.
            if (bottomLevelIndex >= levels.Count - 1)
            {
                if (bottomLevelIndex - levels.Count == 0)
                {
                    bottomLevelIndex = bottomLevelIndex - 1;
                }
            }
            // A top index equal to the bottom one is moved one above it.
            if (topLevelIndex == bottomLevelIndex)
            {
                topLevelIndex += 1;
            }
            this.cmbBottomLevel.DataSource = this.m_cmbBottomSource;
            this.cmbTopLevel.DataSource = this.m_cmbTopSouce;
            // Setting SelectedIndex raises the bottom handler, which shows or hides the offset
            // controls and may move the top selection up.
            this.cmbBottomLevel.SelectedIndex = bottomLevelIndex;
            this.InitializeRadio();
            this.InitializeCmb();
            this.m_haveArcSymbol = haveArcSymbol;
            this.m_haveStruSymbol = haveStruSymbol;
        }
        #endregion
        #region 方法
        /// <summary>
        /// checkbox controlbox
        /// </summary>
        private void InitializeRadio()
        {
            // Architectural columns use AssemblyFilter and structural ones use ColumnsFilter; the
            // checked-changed handler repeats the same choice later.
            if (this.radArchitecture.Checked)
            {
                this.itlcColumnType.ImageTypeParameterFilter = new AssemblyFilter();
            }
            else
            {
                this.itlcColumnType.ImageTypeParameterFilter = new ColumnsFilter();
            }
        }
        private void InitializeCmb()
        {
            // An empty size list is seeded with six values from 500 to 1000 and saved, so the [0]
            // reads below find an entry.
            if (Settings.Default.ColumnHrozontalVertical.Count == 0)
            {
                Settings.Default.ColumnHrozontalVertical = new System.Collections.Specialized.StringCollection
                {
                    "500",
                    "600",
                    "700",
                    "800",
                    "900",
                    "1000"
                };
                Settings.Default.Save();
            }
            // Both section boxes start at the first stored size, which is "500" with the defaults.
            this.tbHorizontalAxis.Text = Settings.Default.ColumnHrozontalVertical[0];
            this.tbVerticalAxis.Text = Settings.Default.ColumnHrozontalVertical[0];
            if (Settings.Default.ColumnRotateAngle.Count == 0)
            {
                Settings.Default.ColumnRotateAngle = new System.Collections.Specialized.StringCollection
                {
                    "0",
                    "30",
                    "45",
                    "60",
                    "90",
                    "120"
                };
                Settings.Default.Save();
            }

            // Angles are added as strings and none is selected.
            for (int i = 0; i < Settings.Default.ColumnRotateAngle.Count; i++)
            {
                this.cmbRotateAngle.Items.Add(Settings.Default.ColumnRotateAngle[i]);
            }
        }
        /// <summary>
        /// Returns true when no bottom level is selected, or when the selected level's elevation
        /// exactly equals either of the two values compared below.
        /// </summary>
        private bool IsBeyondLeveValue()
        {
            bool result;
            if (this.cmbBottomLevel.SelectedValue == null)
            {
                result = true;
            }
            else
            {
                Level level = cmbBottomLevel.SelectedItem as Level;
                result = level.Elevation == -1000000.0 || level.Elevation == -3000000.0;
            }
            return result;
        }
        #region 加载
        /// <summary>
        /// 窗口加载事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void InsertColumnsForm_Load(object sender, EventArgs e)
        {
            // The last offsets are shown as plain double text, so values of 0 show as "0".
            this.tbBottomOffset.Text = this.m_lastBottomOffset.ToString();
            this.tbTopOffset.Text = this.m_lastTopOffset.ToString();
            if (this.m_isBeyongLevelValue == true)
            {
                this.lbBottomOffset.Visible = false;
                this.lbTopOffset.Visible = false;
                this.tbBottomOffset.Visible = false;
                this.tbTopOffset.Visible = false;
                this.labUnitMM3.Visible = false;
                this.labUnitMM4.Visible = false;
            }
        }
        #endregion
        #region 下拉菜单

        /// <summary>
        /// 设置底部标高和顶部标高 当顶部标高等底部标高时，将顶部标高加1。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbBottomLevel_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Visibility of the six offset controls is reapplied on every bottom change, following
            // m_isBeyongLevelValue.
            if (this.m_isBeyongLevelValue == true)
            {
                this.lbBottomOffset.Visible = false;
                this.lbTopOffset.Visible = false;
                this.tbBottomOffset.Visible = false;
                this.tbTopOffset.Visible = false;
                this.labUnitMM3.Visible = false;
                this.labUnitMM4.Visible = false;
            }
            else
            {
                this.lbBottomOffset.Visible = true;
                this.lbTopOffset.Visible = true;
                this.tbBottomOffset.Visible = true;
                this.tbTopOffset.Visible = true;
                this.labUnitMM3.Visible = true;
                this.labUnitMM4.Visible = true;
            }
            // When the top box shows the same index and is not on its last item, it moves up by
            // one. For example, with 4 levels, bottom 2 and top 2 make the top 3, but bottom 3 and
            // top 3 stay equal.
            if (this.cmbTopLevel.SelectedIndex == this.cmbBottomLevel.SelectedIndex
                && this.cmbTopLevel.SelectedIndex < this.cmbTopLevel.Items.Count - 1)
            {
                this.cmbTopLevel.SelectedIndex++;
            }
        }
        /// <summary>
        /// 验证文本框
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbTopLevel_SelectedIndexChanged(object sender, EventArgs e)
        {
            // An equal pair pushes the bottom selection down by one instead. That change raises
            // the bottom handler, which finds the indexes different and stops. With both at 0, the
            // bottom goes to -1 and is left with no selection.
            if (this.cmbBottomLevel.SelectedIndex == this.cmbTopLevel.SelectedIndex
                && this.cmbBottomLevel.SelectedIndex >= 0)
            {
                this.cmbBottomLevel.SelectedIndex--;
            }
        }
        /// <summary>
        /// 下层轴偏移改变时
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tbBottomOffset_Validated(object sender, EventArgs e)
        {
            double num;
            // The millimetre text is converted to feet; for example, 1000 gives about 3.281 ft.
            if (double.TryParse(this.tbBottomOffset.Text, out num))
            {
                this.BottomOffset = Tools.UnitConverter.Instance.ConvertToSystemUnit(num, UnitConveterEnum.MillimeterToFoot);
                // A corrected value clears this box's error.
                this.ConValidator.RemoveControlError(this.tbBottomOffset);
            }
            else
            {
                // Unparsable text leaves BottomOffset unchanged and records the box with both the
                // error provider and the validator.
                this.errorProviderTip.SetError(this.tbBottomOffset, Resource.RESX.Message.EmptyMessage);
                this.ConValidator.AddControlError(this.tbBottomOffset);
            }
        }
        /// <summary>
        /// 顶层轴偏移改变时
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tbTopOffset_Validated(object sender, EventArgs e)
        {
            double num;
            // Mirrors the bottom-offset handler for the top offset box and TopOffset.
            if (double.TryParse(this.tbTopOffset.Text,out num))
            {            
                this.TopOffset = Tools.UnitConverter.Instance.ConvertToSystemUnit(num, UnitConveterEnum.MillimeterToFoot);
                this.ConValidator.RemoveControlError(this.tbTopOffset);
            }
            else
            {
                this.errorProviderTip.SetError(this.tbTopOffset, Resource.RESX.Message.EmptyMessage);
                this.ConValidator.AddControlError(this.tbTopOffset);
            }   
        }
        #endregion
        /// <summary>
        /// 模式转换
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ilbInsertMode_Click(object sender, ImageListButtonEventArgs e)
        {
            // Any string other than the point button's selects zone mode, and both modes reset the
            // two section sizes to the first stored value.
            if (this.ilbInsertMode.CheckedString == "iglPoint")
            {
                this.InsertColMode = InsertColumunMode.Point;
                this.errorProviderTip.SetError(this.ilbInsertMode, Message.InsertColByPointTip);
                
            }
            else
            {
                this.InsertColMode = InsertColumunMode.Zone;
                this.errorProviderTip.SetError(this.ilbInsertMode, Message.InsertColByZonehTip);
            }
            this.tbVerticalAxis.Text = Settings.Default.ColumnHrozontalVertical[0];
            this.tbHorizontalAxis.Text = Settings.Default.ColumnHrozontalVertical[0];
        }
        private void radArchitecture_CheckedChanged(object sender, EventArgs e)
        {
            // Architectural mode rebinds both level boxes to their saved copies and enables the
            // level group. Structural mode unbinds them, so BottomLevel and TopColLevel return
            // null.
            if (radArchitecture.Checked)
            {
                this.itlcColumnType.ImageTypeParameterFilter = new AssemblyFilter();
                this.cmbBottomLevel.DataSource = this.m_cmbBottomSource;
                this.cmbTopLevel.DataSource = this.m_cmbTopSouce;
                this.grpLevel.Enabled = true;
            }
            else
            {
                this.itlcColumnType.ImageTypeParameterFilter = new ColumnsFilter();
                this.cmbBottomLevel.DataSource = null;
                this.cmbTopLevel.DataSource = null;
                this.grpLevel.Enabled = false;
            }
        }
        #endregion
        #region Dispose
        /// <summary>
        /// Settings are saved after the base disposal, so the application settings are written each
        /// time the form is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
            Settings.Default.Save();
        }
        #endregion
    }
}
