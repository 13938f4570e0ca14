/*
 * Collects the inputs for drawing a stepped platform: top and bottom elevations in millimetres, a
 * floor type, two widths, and a layout picked by radio button. Each elevation has a combo bound to
 * level names and a text box. Picking a level writes its elevation into the text box, and leaving
 * the text box looks for a level with exactly that elevation. Every elevation edit and layout
 * switch recomputes the step-count and step-height labels. The layout handlers store the chosen
 * style in GlobalPara.DrawStepStyle. OK closes with DialogResult.OK only when IsRightValue passes
 * and the two level names differ; callers then read the public properties.
 */
using Autodesk.Revit.DB;
using System;
using System.Linq;
using System.Windows.Forms;
using JALNENIA.BIM.RevitCommonLib;
using System.Collections.Generic;
using JALNENIA.BIMPLAT.Core;

namespace JALNENIA.BIM.RevitToolBox
{
    public partial class DrawTJForm : RevitToolFormBase
    {
        /// <summary>
        /// Feet-to-metres ratio (1 ft = 0.3048 m); no line in this class reads it.
        /// </summary>
        private const double INCHRATIORM = 0.3048;

        /// <summary>
        /// Built in the constructor on the designer's component container. All six layout handlers
        /// validate text boxes through it via the CV property.
        /// </summary>
        private ControlValidator cv;

        /// <summary>
        /// The caller's level list, kept by reference. It feeds both level combos and every name or
        /// elevation lookup, and filtering keeps its order, so a combo's first item is the first
        /// qualifying level in this list.
        /// </summary>
        private List<Level> levelList;

        /// <summary>
        /// The caller's floor types. They fill cmbFloorType and are searched again by display
        /// string when the selection changes.
        /// </summary>
        private List<FloorType> floorTypeList;

        /// <summary>
        /// Starts as the level passed to the constructor. ComBoxLinkText replaces it with the level
        /// named by whichever level combo last changed, and both candidate filters compare against
        /// it.
        /// </summary>
        private Level m_curLevel;

        /// <summary>
        /// Holds the step-width text saved when the arbitrary layout is checked, so it can be put
        /// back when that layout is unchecked.
        /// </summary>
        private string m_taBuWidthText;

        #region 所选择的属性

        /// <summary>
        /// The level combo boxes are bound to name strings, so this yields the level name, not a
        /// Level.
        /// </summary>
        public object SelectTopLevel
        {
            get { return cmbTJTopLevel.SelectedItem; }
        }

        /// <summary>
        /// Like SelectTopLevel, this is a name string, or null after TextLinkComBox clears the
        /// combo.
        /// </summary>
        public object SelectBottomLevel
        {
            get { return cmbTJBottomLevel.SelectedItem; }
        }

        /// <summary>
        /// Parsed from the text box, which holds the elevation in millimetres as shown by the
        /// linked combo box or typed by the user.
        /// </summary>
        public double TopLevelValue
        {
            // This is the same text IsRightValue tests with double.TryParse, so when DataIsRight
            // is true it is known to parse as a double.
            get { return TypeNoBaseUtil.Parse<double>(txtTJTopLevel.Text); }
        }

        public double BottomLevelValue
        {
            get { return TypeNoBaseUtil.Parse<double>(txtTJBottomLevel.Text); }
        }

        public object SelectFloorType
        {
            // Returns the "FamilyName - Name" display string, not a FloorType; match it against
            // the floor type list the same way the combo's handler does.
            get { return cmbFloorType.SelectedItem; }
        }

        public double FlatWidth
        {
            // Reads the read-only text box placed beside the thickness label (平台厚度).
            // cmbFloorType_SelectedIndexChanged fills it from the floor type's default thickness
            // parameter.
            get { return TypeNoBaseUtil.Parse<double>(txtFlatWidth.Text); }
        }

        public double TaBuWidth
        {
            // Reads the text box placed beside the platform-width label (平台宽). It is read-only
            // except while the arbitrary layout is checked. In fixed-step mode it starts from
            // GlobalPara.StepBackStep.
            get { return TypeNoBaseUtil.Parse<double>(txtTaBuWidth.Text); }
        }

        /// <summary>
        /// Evaluated on every read, so it reflects whatever the text boxes hold at that moment.
        /// </summary>
        public bool DataIsRight
        {
            get { return IsRightValue(); }
        }

        /// <summary>
        /// Recomputed from scratch by CalculateTaBuNum on every level edit or layout switch; stays
        /// 0 when either level text fails to parse.
        /// </summary>
        private double dTaBuNum = 0;
        public double TaBuNum
        {
            get { return dTaBuNum; }
        }

        /// <summary>
        /// Only updated when both level texts parse; on a parse failure the label shows 0 but this
        /// keeps its previous value.
        /// </summary>
        private double dTaBuHeight = 0;
        public double TaBuHeight
        {
            get { return dTaBuHeight; }
        }

        public StepStyle CurStepStyle
        {
            // The constructor resets the global to RectSingleStep, which matches the radio button
            // the designer checks by default.
            get { return GlobalPara.DrawStepStyle; }
        }

        public ControlValidator CV
        {
            get
            {
                return cv;
            }
        }

        /// <summary>
        /// No line in this class reads or sets it.
        /// </summary>
        public RevitModalLessEvent ModalLessEvent { get; set; }

        #endregion

        #region 窗体加载

        /// <summary>
        /// 绑定平台顶标高下拉框
        /// </summary>
        private void IntialTopLevelComBox()
        {
            // Levels at or above the current level; with no current level every level is offered.
            // Names are bound, so later lookups match by name.
            this.cmbTJTopLevel.DataSource = levelList.Where(IsTopLevelCandidate).Select(l => l.Name).ToList();
        }

        /// <summary>
        /// 绑定平台底标高下拉框
        /// </summary>
        private void IntialBottomLevelComBox()
        {
            // Filtered against m_curLevel as it stands when this runs. In the constructor that is
            // already the level picked by the top combo's binding.
            this.cmbTJBottomLevel.DataSource = levelList.Where(IsBottomLevelCandidate).Select(l => l.Name).ToList();
        }

        /// <summary>
        /// 绑定楼板类型下拉框
        /// </summary>
        private void IntialFloorTypeComBox()
        {
            // The display string "FamilyName - Name" is also the key
            // cmbFloorType_SelectedIndexChanged uses to find the type again, so both must be built
            // the same way.
            this.cmbFloorType.DataSource = floorTypeList.Select(ft => ft.FamilyName + " - " + ft.Name).ToList();
        }

        /// <summary>
        /// 可作为平台顶标高的标高
        /// </summary>
        private bool IsTopLevelCandidate(Level l)
        {
            // Inclusive, so the current level itself appears in both the top and bottom lists.
            return m_curLevel == null || l.Elevation >= m_curLevel.Elevation;
        }

        /// <summary>
        /// 可作为平台底标高的标高
        /// </summary>
        private bool IsBottomLevelCandidate(Level l)
        {
            // Also inclusive: with a current level at 3000, levels at 0 and 3000 qualify and 6000
            // does not.
            return m_curLevel == null || l.Elevation <= m_curLevel.Elevation;
        }

        /// <summary>
        /// 初始化踏步高度
        /// </summary>
        private void IntialTaBuHeight()
        {
            // Skips the update entirely while either level combo is cleared, e.g. after
            // TextLinkComBox finds no level matching a typed elevation.
            if (this.cmbTJBottomLevel.SelectedItem == null || this.cmbTJTopLevel.SelectedItem == null)
            {
                return;
            }
            if (double.TryParse(this.txtTJTopLevel.Text, out double topLevelValue))
            {
                if (double.TryParse(this.txtTJBottomLevel.Text, out double bottomLevelValue))
                {
                    // Arc layout keeps the full rise; right-angle double divides it by 2 and every
                    // other layout by 3. For 3000 and -500: 3500, 1750 or about 1166.6667.
                    double dHeight = topLevelValue - bottomLevelValue;
                    if (radArcTJ.Checked)
                    {

                    }
                    else if (radRectYJTJ.Checked)
                    {
                        dHeight=dHeight / 2;
                    }
                    else
                    {
                        dHeight = dHeight / 3;
                    }
                    // Rounded to four decimals for display, so 3500 / 3 shows as 1166.6667.
                    dTaBuHeight = Math.Round(dHeight, 4);
                    // This reads the radio buttons' Checked states directly, not
                    // GlobalPara.DrawStepStyle.
                    labTaBuHeight.Text = dTaBuHeight.ToString();
                }
                else
                {
                    labTaBuHeight.Text = "0";
                }
            }
            else
            {
                labTaBuHeight.Text = "0";
            }
        }

        /// <summary>
        /// 计算台阶步数
        /// </summary>
        private void CalculateTaBuNum()
        {
            // Reset first so a parse failure or an unmatched layout leaves the count, and the label, at 0.
            dTaBuNum = 0;
            labTaBuNum.Text = "0";

            double dBottomLevelValue;

            if (!double.TryParse(this.txtTJBottomLevel.Text, out dBottomLevelValue))
            {
                labTaBuNum.Text = "0";
                return;
            }
            double dTopLevelValue;

            if (!double.TryParse(this.txtTJTopLevel.Text, out dTopLevelValue))
            {
                labTaBuNum.Text = "0";
                return;
            }

            // The text boxes hold millimetres, so dividing by 1000 gives metres: 3000 and -500
            // give 3.5.
            double dDistance = (dTopLevelValue - dBottomLevelValue) / 1000;
            // These three layouts use the formula whether or not GlobalPara.DynamicStepUse is set.
            if (radArcTJ.Checked || radDrawTJByPath.Checked || radArbitraryDrawTJ.Checked)
            {
                // Dynamic formula: sqrt(7 * d^2) / 0.28. With d = 3.5, sqrt(85.75) / 0.28 ≈ 33.07,
                // which rounds to 33.
                dTaBuNum = Math.Sqrt(dDistance * dDistance * 7) / 0.28;
                // Squaring inside the root drops the sign, so a top below the bottom (d = -3.5)
                // also gives 33.
                dTaBuNum = Math.Round(dTaBuNum, 0);
                labTaBuNum.Text = dTaBuNum.ToString();
            }
            else if (radRecSinTJ.Checked)
            {
                // This flag picks between the square-root formula and dividing the rise by a fixed
                // step value.
                if (GlobalPara.DynamicStepUse)
                {
                    // Same form with factor 2 for the straight single run: d = 3.5 gives
                    // sqrt(24.5) / 0.28 ≈ 17.68, which rounds to 18.
                    dTaBuNum = Math.Sqrt(dDistance * dDistance * 2) / 0.28;
                    dTaBuNum = Math.Round(dTaBuNum, 0);
                    labTaBuNum.Text = dTaBuNum.ToString();
                }
                else
                {
                    // Fixed-step mode divides the rise by the configured step value converted to
                    // metres and rounds up; a zero rise gives 0, which the next check raises to 1.
                    dTaBuNum = (float)Math.Ceiling(dDistance / GlobalPara.StepBackStep.toMeter());

                    // Only an exact 0 is raised. A top below the bottom gives a negative count:
                    // with a 0.3 m step, -3.5 / 0.3 = -11.67, which ceils to -11. A zero step
                    // value gives +Infinity, or NaN when the rise is also 0.
                    if (dTaBuNum == 0)
                        dTaBuNum = 1;

                    labTaBuNum.Text = dTaBuNum.ToString();
                }
            }
            else if (radRecThreeTJ.Checked)
            {
                if (GlobalPara.DynamicStepUse)
                {
                    // Factor 5 for the straight three-run layout: d = 3.5 gives sqrt(61.25) / 0.28
                    // ≈ 27.95, which rounds to 28.
                    dTaBuNum = Math.Sqrt(dDistance * dDistance * 5) / 0.28;
                    dTaBuNum = Math.Round(dTaBuNum, 0);
                    labTaBuNum.Text = dTaBuNum.ToString();
                }
                else
                {
                    // This is identical to the single-run fixed-step branch, so the two straight
                    // layouts differ only in the dynamic factor (2 or 5).
                    dTaBuNum = (float)Math.Ceiling(dDistance / GlobalPara.StepBackStep.toMeter());

                    if (dTaBuNum == 0)
                        dTaBuNum = 1;

                    labTaBuNum.Text = dTaBuNum.ToString();
                }
            }
        }

        /// <summary>
        /// 联动comboBox和TextBox
        /// </summary>
        /// <param name="cmb"></param>
        /// <param name="txtBox"></param>
        private void ComBoxLinkText(ComboBox cmb, TextBox txtBox)
        {
            // The current level is replaced by whichever level the combo now names, which narrows
            // later top/bottom candidate lists to it.
            m_curLevel = null;
            // cmb.Text is the selected level name because the combos are bound to name strings.
            m_curLevel = levelList.FirstOrDefault(level => level.Name == cmb.Text);
            // FirstOrDefault returns null when no level has the combo's text, and this line then
            // throws.
            txtBox.Text = m_curLevel.Elevation.toMM().ToString();
        }

        /// <summary>
        /// 联动TextBox和comboBox
        /// </summary>
        /// <param name="textbox"></param>
        /// <param name="cmb"></param>
        private void TextLinkComBox(TextBox textbox, ComboBox cmb)
        {

            double dbTopLevel = 0.0;

            // Text that doesn't parse goes straight to clearing the combo below.
            if (double.TryParse(textbox.Text, out dbTopLevel))
            {
                // Exact double equality against the elevation in mm, so a typed value matches only
                // if it equals the converted elevation exactly.
                Level level = levelList.FirstOrDefault(l => l.Elevation.toMM() == dbTopLevel);
                if (level != null)
                {
                    // If the name is in this combo's filtered list, the item becomes selected and
                    // SelectedIndexChanged runs ComBoxLinkText, which writes the elevation back
                    // into the text box. A level outside the list, such as one below the current
                    // level in the top combo, only sets the text.
                    cmb.Text = level.Name;
                    return;
                }
            }

            // No matching level clears the combo, which in turn makes IntialTaBuHeight skip its
            // update.
            cmb.SelectedItem = null;
            cmb.Text = "";

        }

        /// <summary>
        /// 判断用户输入的参数是否有效
        /// </summary>
        /// <returns>是否有效</returns>
        private bool IsRightValue()
        {
            // Valid only when both levels parse with top strictly above bottom, the platform width
            // parses, and the step width parses and is greater than 0.
            bool right = false;

            double topLevel = 0.0;
            double bottomLevel = 0.0;
            double flatWith = 0.0;
            double taBuWith = 0.0;

            if (double.TryParse(this.txtTJTopLevel.Text, out topLevel))
            {
                if (double.TryParse(this.txtTJBottomLevel.Text, out bottomLevel))
                {
                    // Strict, so equal elevations such as 3000 and 3000 are rejected here.
                    if (topLevel > bottomLevel)
                    {
                        // Every layout needs a parsable platform width; an empty text fails here.
                        if (double.TryParse(this.txtFlatWidth.Text, out flatWith))
                        {
                            // 平台宽度有可能是0
                            if (radArcTJ.Checked)
                            {
                                // Both arc branches run the same step-width test, so for the arc
                                // layout any parsed platform width passes, even a negative one
                                // such as -10.
                                if (flatWith > 0)
                                {
                                    if (double.TryParse(this.txtTaBuWidth.Text, out taBuWith))
                                    {
                                        if (taBuWith > 0)
                                        {
                                            right = true;
                                        }
                                    }
                                }
                                else
                                {
                                    if (double.TryParse(this.txtTaBuWidth.Text, out taBuWith))
                                    {
                                        if (taBuWith > 0)
                                        {
                                            right = true;
                                        }
                                    }
                                }
                            }
                            else if (flatWith >= 0)
                            {
                                // Non-arc layouts reach this only with a platform width of 0 or
                                // more; -10 is rejected.
                                if (double.TryParse(this.txtTaBuWidth.Text, out taBuWith))
                                {
                                    if (taBuWith > 0)
                                    {
                                        right = true;
                                    }
                                }
                            }

                        }
                    }
                }
            }

            return right;
        }

        /// <summary>
        /// 设置圆弧双跑平台选项是否可用
        /// </summary>
        /// <param name="state"></param>
        public void SetRadBtnEnabled(bool state)
        {
            // Only the arc button is affected. Disabling it does not uncheck it, so an arc layout
            // already checked stays in force.
            radArcTJ.Enabled = state;
        }

        #endregion

        #region 窗体建造

        /// <summary>
        /// 窗体的构造函数
        /// </summary>
        public DrawTJForm(List<Level> listLevel, List<FloorType> listFloorType, Level level)
        {
            // Fields are assigned before InitializeComponent because the handlers it wires can
            // fire while the designer sets initial text and checked state.
            m_curLevel = level;
            levelList = listLevel;
            floorTypeList = listFloorType;
            InitializeComponent();
            // This must follow InitializeComponent, which creates this.components.
            cv = new ControlValidator(this.components);
            GlobalPara.DrawStepStyle = StepStyle.RectSingleStep;
            this.Icon = ResourceUtil.GetIcon("houseTaBu_Icon.ico");

            // The path-based layout cannot be chosen from this dialog; its handler only runs if
            // something enables the button.
            radDrawTJByPath.Enabled = false;

            // In fixed-step mode the global platform and step widths replace the designer defaults
            // of 300.
            if (!GlobalPara.DynamicStepUse)
            {
                // The global widths are converted with ToString, so whatever they hold becomes the
                // text that the Width properties later parse.
                txtFlatWidth.Text = GlobalPara.StepPlatWidth.ToString();
                txtTaBuWidth.Text = GlobalPara.StepBackStep.ToString();
            }

            // Binding a DataSource selects the first item and raises SelectedIndexChanged, which
            // overwrites the level text boxes with that level's elevation.
            IntialTopLevelComBox();
            // By now the top combo's binding has replaced m_curLevel with the first top candidate.
            // For levels 0, 3000 and 6000 with the current level at 3000, top binds 3000 and 6000,
            // and the bottom list is filtered against 3000, giving 0 and 3000.
            IntialBottomLevelComBox();
            // This runs last, so a floor type that has the thickness parameter replaces the
            // StepPlatWidth text just placed in txtFlatWidth.
            IntialFloorTypeComBox();
        }

        /// <summary>
        /// Recomputes both labels once the form loads, replacing the designer placeholders "3步数"
        /// and "label11". The height placeholder stays if either level combo has no selection.
        /// </summary>
        private void DrawTJForm_Load(object sender, EventArgs e)
        {
            //计算台阶步数
            CalculateTaBuNum();
            IntialTaBuHeight();
        }

        /// <summary>
        /// Runs on every keystroke and on every write by ComBoxLinkText, so the labels track the
        /// text, while level lookup waits for Leave.
        /// </summary>
        private void txtTJTopLevel_TextChanged(object sender, EventArgs e)
        {
            //计算台阶步数
            CalculateTaBuNum();
            IntialTaBuHeight();
        }

        private void txtTJBottomLevel_TextChanged(object sender, EventArgs e)
        {
            //计算台阶步数
            CalculateTaBuNum();
            IntialTaBuHeight();
        }

        /// <summary>
        /// The lookup runs only on Leave, so a partly typed elevation doesn't clear the combo
        /// mid-entry.
        /// </summary>
        private void txtTJTopLevel_Leave(object sender, EventArgs e)
        {
            TextLinkComBox(this.txtTJTopLevel, this.cmbTJTopLevel);
        }

        private void txtTJBottomLevel_Leave(object sender, EventArgs e)
        {
            TextLinkComBox(this.txtTJBottomLevel, this.cmbTJBottomLevel);
        }

        /// <summary>
        /// This also fires when the constructor binds the data source, which is how the text boxes
        /// first receive level elevations.
        /// </summary>
        private void cmbTJTopLevel_SelectedIndexChanged(object sender, EventArgs e)
        {
            //联动标高下拉列表和标高文本框
            ComBoxLinkText(this.cmbTJTopLevel, this.txtTJTopLevel);
        }

        private void cmbTJBottomLevel_SelectedIndexChanged(object sender, EventArgs e)
        {
            //联动标高下拉列表和标高文本框
            ComBoxLinkText(this.cmbTJBottomLevel, this.txtTJBottomLevel);
        }

        private void cmbFloorType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The floor type is found by the same "FamilyName - Name" string used to fill the
            // combo box.
            FloorType tempFt = floorTypeList.FirstOrDefault(ft => ft.FamilyName + " - " + ft.Name == this.cmbFloorType.Text);
            if (tempFt != null)
            {
                // Takes the first match of the parameter lookup; a type without that parameter
                // keeps the current text. The displayed value string is then reparsed.
                this.txtFlatWidth.Text = tempFt.GetParameters("默认的厚度").FirstOrDefault()?.AsValueString() ?? this.txtFlatWidth.Text;
                double ft = 0;
                if (double.TryParse(txtFlatWidth.Text, out ft))
                {
                    int d = 0;
                    // The rounding precision comes from the "Flat_Width_Accuracy" system setting;
                    // if it doesn't parse as an int, the unrounded text stays.
                    if ((int.TryParse(SystemParamHelper.GetParamByKey("Flat_Width_Accuracy"), out d)))
                    {
                        // Math.Round defaults to rounding halves to even: with accuracy 1,
                        // "250.46" becomes 250.5 and "2.25" becomes 2.2.
                        ft = Math.Round(ft, d);
                        txtFlatWidth.Text = ft.ToString();
                    }
                }
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // The log entry is written before validation, so it records every press, including
            // rejected ones.
            LogRecord.AddRecord("确认键：");
            if (IsRightValue())
            {
                // Compares the selected level names, not combo positions, since the two combos are
                // bound to different filtered lists.
                if (!Equals(cmbTJBottomLevel.SelectedItem, cmbTJTopLevel.SelectedItem))
                {
                    // DialogResult is OK before Close, so DrawTJForm_FormClosed skips
                    // SetDialogOK(false).
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                }
                else
                {
                    // Two cleared combos (both null) also compare equal and reach this message,
                    // with an empty level name.
                    MessageBox.Show("平台顶标高与底标高不能同为" + cmbTJBottomLevel.Text + "标高！", "平台生成错误提示");
                }
            }
            else
            {
                double topValue, bottomValue;
                // Error messages are checked in this order: top below bottom first, then a literal
                // "0" step width, otherwise a generic top-level message.
                if (double.TryParse(txtTJTopLevel.Text, out topValue) && double.TryParse(txtTJBottomLevel.Text, out bottomValue) && topValue < bottomValue)
                {
                    MessageBox.Show("平台顶标高：" + txtTJTopLevel.Text + "小于平台底标高：" + txtTJBottomLevel.Text + "！", "平台生成错误提示");
                }
                else if (txtTaBuWidth.Text == "0")
                {
                    MessageBox.Show("登高踏步宽设置为0时，无法生成楼板，请重新设置！", "平台生成错误提示");
                }
                else
                {
                    // Reached for every other failure, e.g. equal top and bottom, an unparsable
                    // width or a negative step width.
                    MessageBox.Show("平台顶标高填写错误，请重新填写！", "平台生成错误提示");
                }
            }
        }

        /// <summary>
        /// CheckedChanged is raised on unchecking as well, so this also stores RectSingleStep while
        /// another layout is being chosen. GlobalPara.DrawStepStyle ends as whichever layout
        /// handler ran last.
        /// </summary>
        private void radRecSinTJ_CheckedChanged(object sender, EventArgs e)
        {
            //切换按钮

            GlobalPara.DrawStepStyle = StepStyle.RectSingleStep;

            //计算台阶步数
            CalculateTaBuNum();

            //设置参数
            CV.IsValidAll(this.txtTaBuWidth);
            // The height label, its caption and its unit label start disabled in the designer.
            // Every layout handler enables them, and none disables them again.
            this.labTaBuHeight.Enabled = true;
            this.labTaBuHeight.AutoSize = true;
            this.label10.Enabled = true;
            this.label10.AutoSize = true;
            this.label11.Enabled = true;
            this.label11.AutoSize = true;
            CV.IsValidAll(this.txtFlatWidth);
            CV.IsValidAll(this.txtTaBuWidth);
            // This runs after the style is stored, but the height is chosen from the radio
            // buttons' Checked states.
            this.IntialTaBuHeight();
            // Each layout handler resets the cursor to the default.
            this.Cursor = Cursors.Default;
            CV.IsValidAll(txtTJBottomLevel);
            CV.IsValidAll(txtTJTopLevel);
        }

        private void radRecThreeTJ_CheckedChanged(object sender, EventArgs e)
        {

            // Each layout handler stores the style globally before recomputing, so CurStepStyle
            // reads the last layout chosen.
            GlobalPara.DrawStepStyle = StepStyle.Rect3Step;
            //计算台阶步数
            CalculateTaBuNum();

            //设置参数
            CV.IsValidAll(this.txtTaBuWidth);
            this.labTaBuHeight.Enabled = true;
            this.labTaBuHeight.AutoSize = true;
            this.label10.Enabled = true;
            this.label10.AutoSize = true;
            this.label11.Enabled = true;
            this.label11.AutoSize = true;
            CV.IsValidAll(this.txtFlatWidth);
            CV.IsValidAll(this.txtTaBuWidth);
            this.IntialTaBuHeight();
            this.Cursor = Cursors.Default;
            CV.IsValidAll(txtTJBottomLevel);
            CV.IsValidAll(txtTJTopLevel);
        }

        private void radRectYJTJ_CheckedChanged(object sender, EventArgs e)
        {
            // Of the two recomputations, only IntialTaBuHeight has a case for this layout: 3000
            // and -500 give a step height of 1750.
            GlobalPara.DrawStepStyle = StepStyle.RectDoubleStep;
            //计算台阶步数
            CalculateTaBuNum();

            //设置参数
            CV.IsValidAll(this.txtTaBuWidth);
            this.labTaBuHeight.Enabled = true;
            this.labTaBuHeight.AutoSize = true;
            this.label10.Enabled = true;
            this.label10.AutoSize = true;
            this.label11.Enabled = true;
            this.label11.AutoSize = true;
            CV.IsValidAll(this.txtFlatWidth);
            CV.IsValidAll(this.txtTaBuWidth);
            this.IntialTaBuHeight();
            this.Cursor = Cursors.Default;
            CV.IsValidAll(txtTJBottomLevel);
            CV.IsValidAll(txtTJTopLevel);
        }

        private void radArcTJ_CheckedChanged(object sender, EventArgs e)
        {
            // Unlike the straight layouts, this calls CV.IsValid on the step width and does not
            // validate txtFlatWidth.
            GlobalPara.DrawStepStyle = StepStyle.ArcDoubleStep;
            //计算台阶步数
            CalculateTaBuNum();

            //设置参数
            CV.IsValid(this.txtTaBuWidth);
            this.labTaBuHeight.Enabled = true;
            this.labTaBuHeight.AutoSize = true;
            this.label10.Enabled = true;
            this.label10.AutoSize = true;
            this.label11.Enabled = true;
            this.label11.AutoSize = true;
            this.IntialTaBuHeight();
            this.Cursor = Cursors.Default;
            CV.IsValidAll(txtTJBottomLevel);
            CV.IsValidAll(txtTJTopLevel);
        }

        private void radDrawTJByPath_CheckedChanged(object sender, EventArgs e)
        {
            // The constructor disables this button, so the handler runs only if other code enables
            // and checks it.
            GlobalPara.DrawStepStyle = StepStyle.PathStep;
            //计算台阶步数
            CalculateTaBuNum();


            //设置参数
            CV.IsValid(this.txtTaBuWidth);
            this.labTaBuHeight.Enabled = true;
            this.labTaBuHeight.AutoSize = true;
            this.label10.Enabled = true;
            this.label10.AutoSize = true;
            this.label11.Enabled = true;
            this.label11.AutoSize = true;
            this.IntialTaBuHeight();
            this.Cursor = Cursors.Default;
            CV.IsValidAll(txtTJBottomLevel);
            CV.IsValidAll(txtTJTopLevel);
        }

        private void radArbitraryDrawTJ_CheckedChanged(object sender, EventArgs e)
        {
            GlobalPara.DrawStepStyle = StepStyle.ArbitraryStep;

            //计算台阶步数
            CalculateTaBuNum();


            //设置参数
            if (radArbitraryDrawTJ.Checked)
            {
                // The width is saved before it is overwritten, so unchecking can put it back.
                m_taBuWidthText = this.txtTaBuWidth.Text;
                this.txtTaBuWidth.ReadOnly = false;
                // Until the user types a positive width, IsRightValue fails and OK shows the
                // zero-width message.
                this.txtTaBuWidth.Text = "0";
            }
            else
            {
                // The designer's read-only state and the saved text both return, so widths typed
                // while arbitrary was checked are dropped.
                this.txtTaBuWidth.ReadOnly = true;
                this.txtTaBuWidth.Text = m_taBuWidthText;
            }
            CV.IsValid(this.txtTaBuWidth);
            this.labTaBuHeight.Enabled = true;
            this.labTaBuHeight.AutoSize = true;
            this.label10.Enabled = true;
            this.label10.AutoSize = true;
            this.label11.Enabled = true;
            this.label11.AutoSize = true;
            this.IntialTaBuHeight();
            this.Cursor = Cursors.Default;
            CV.IsValidAll(txtTJBottomLevel);
            CV.IsValidAll(txtTJTopLevel);
        }

        private void DrawTJForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Anything but an OK result (value 1) is recorded through SetDialogOK(false).
            if (1 == this.DialogResult.ToInt())
            {

            }
            else
            {
                // The Cancel button, a title-bar close and any other close without OK all land
                // here.
                this.SetDialogOK(false);
            }
        }
        #endregion

        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                // The container holds errorProvider1 and is the one cv was built on.
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.label1 = new System.Windows.Forms.Label();
            this.cmbTJBottomLevel = new JALNENIA.BIM.RevitCommonLib.AutoSizeComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cmbTJTopLevel = new JALNENIA.BIM.RevitCommonLib.AutoSizeComboBox();
            this.txtTJBottomLevel = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.cmbFloorType = new JALNENIA.BIM.RevitCommonLib.AutoSizeComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.txtFlatWidth = new System.Windows.Forms.TextBox();
            this.txtTaBuWidth = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.radRecSinTJ = new System.Windows.Forms.RadioButton();
            this.radRecThreeTJ = new System.Windows.Forms.RadioButton();
            this.label11 = new System.Windows.Forms.Label();
            this.labTaBuHeight = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.labTaBuNum = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.txtTJTopLevel = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.radArbitraryDrawTJ = new System.Windows.Forms.RadioButton();
            this.radRectYJTJ = new System.Windows.Forms.RadioButton();
            this.radDrawTJByPath = new System.Windows.Forms.RadioButton();
            this.radArcTJ = new System.Windows.Forms.RadioButton();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(16, 47);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(83, 12);
            this.label1.TabIndex = 1;
            this.label1.Text = "平台底标高(mm):";
            // 
            // cmbTJBottomLevel
            // 
            this.cmbTJBottomLevel.FormattingEnabled = true;
            this.cmbTJBottomLevel.Location = new System.Drawing.Point(226, 41);
            this.cmbTJBottomLevel.Name = "cmbTJBottomLevel";
            this.cmbTJBottomLevel.Size = new System.Drawing.Size(76, 20);
            this.cmbTJBottomLevel.TabIndex = 5;
            this.cmbTJBottomLevel.SelectedIndexChanged += new System.EventHandler(this.cmbTJBottomLevel_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(16, 21);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(83, 12);
            this.label2.TabIndex = 1;
            this.label2.Text = "平台顶标高(mm):";
            // 
            // cmbTJTopLevel
            // 
            this.cmbTJTopLevel.FormattingEnabled = true;
            this.cmbTJTopLevel.Location = new System.Drawing.Point(226, 18);
            this.cmbTJTopLevel.Name = "cmbTJTopLevel";
            this.cmbTJTopLevel.Size = new System.Drawing.Size(76, 20);
            this.cmbTJTopLevel.TabIndex = 3;
            this.cmbTJTopLevel.SelectedIndexChanged += new System.EventHandler(this.cmbTJTopLevel_SelectedIndexChanged);
            // 
            // txtTJBottomLevel
            // 
            this.txtTJBottomLevel.Location = new System.Drawing.Point(99, 41);
            this.txtTJBottomLevel.Name = "txtTJBottomLevel";
            this.txtTJBottomLevel.Size = new System.Drawing.Size(121, 21);
            this.txtTJBottomLevel.TabIndex = 4;
            this.txtTJBottomLevel.Text = "-500";
            this.txtTJBottomLevel.TextChanged += new System.EventHandler(this.txtTJBottomLevel_TextChanged);
            this.txtTJBottomLevel.Leave += new System.EventHandler(this.txtTJBottomLevel_Leave);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(16, 71);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(89, 12);
            this.label3.TabIndex = 1;
            this.label3.Text = "平台厚度(mm)：";
            // 
            // cmbFloorType
            // 
            this.cmbFloorType.FormattingEnabled = true;
            this.cmbFloorType.Location = new System.Drawing.Point(99, 94);
            this.cmbFloorType.Name = "cmbFloorType";
            this.cmbFloorType.Size = new System.Drawing.Size(203, 20);
            this.cmbFloorType.TabIndex = 9;
            this.cmbFloorType.SelectedIndexChanged += new System.EventHandler(this.cmbFloorType_SelectedIndexChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(17, 147);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(71, 12);
            this.label4.TabIndex = 1;
            this.label4.Text = "平台宽(mm)：";
            // 
            // txtFlatWidth
            // 
            this.txtFlatWidth.Location = new System.Drawing.Point(99, 68);
            this.txtFlatWidth.Name = "txtFlatWidth";
            this.txtFlatWidth.ReadOnly = true;
            this.txtFlatWidth.Size = new System.Drawing.Size(203, 21);
            this.txtFlatWidth.TabIndex = 8;
            this.txtFlatWidth.Text = "300";
            // 
            // txtTaBuWidth
            // 
            this.txtTaBuWidth.Location = new System.Drawing.Point(99, 144);
            this.txtTaBuWidth.Name = "txtTaBuWidth";
            this.txtTaBuWidth.ReadOnly = true;
            this.txtTaBuWidth.Size = new System.Drawing.Size(203, 21);
            this.txtTaBuWidth.TabIndex = 10;
            this.txtTaBuWidth.Text = "300";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(16, 203);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(71, 12);
            this.label5.TabIndex = 0;
            this.label5.Text = "台阶步数为：";
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(79, 275);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(102, 23);
            this.btnOK.TabIndex = 13;
            this.btnOK.Text = "确定[&O]";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(200, 275);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(102, 23);
            this.btnCancel.TabIndex = 14;
            this.btnCancel.Text = "取消[&C]";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // radRecSinTJ
            // 
            this.radRecSinTJ.AutoSize = true;
            this.radRecSinTJ.Checked = true;
            this.radRecSinTJ.Location = new System.Drawing.Point(31, 63);
            this.radRecSinTJ.Name = "radRecSinTJ";
            this.radRecSinTJ.Size = new System.Drawing.Size(95, 16);
            this.radRecSinTJ.TabIndex = 1;
            this.radRecSinTJ.TabStop = true;
            this.radRecSinTJ.Text = "直线单跑平台";
            this.radRecSinTJ.UseVisualStyleBackColor = true;
            this.radRecSinTJ.CheckedChanged += new System.EventHandler(this.radRecSinTJ_CheckedChanged);
            // 
            // radRecThreeTJ
            // 
            this.radRecThreeTJ.AutoSize = true;
            this.radRecThreeTJ.Location = new System.Drawing.Point(31, 18);
            this.radRecThreeTJ.Name = "radRecThreeTJ";
            this.radRecThreeTJ.Size = new System.Drawing.Size(95, 16);
            this.radRecThreeTJ.TabIndex = 0;
            this.radRecThreeTJ.TabStop = true;
            this.radRecThreeTJ.Text = "直线三跑平台";
            this.radRecThreeTJ.UseVisualStyleBackColor = true;
            this.radRecThreeTJ.CheckedChanged += new System.EventHandler(this.radRecThreeTJ_CheckedChanged);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Enabled = false;
            this.label11.Location = new System.Drawing.Point(114, 121);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(17, 12);
            this.label11.TabIndex = 31;
            this.label11.Text = "cm";
            // 
            // labTaBuHeight
            // 
            this.labTaBuHeight.AutoSize = true;
            this.labTaBuHeight.Enabled = false;
            this.labTaBuHeight.Location = new System.Drawing.Point(65, 121);
            this.labTaBuHeight.Name = "labTaBuHeight";
            this.labTaBuHeight.Size = new System.Drawing.Size(41, 12);
            this.labTaBuHeight.TabIndex = 30;
            this.labTaBuHeight.Text = "label11";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Enabled = false;
            this.label10.Location = new System.Drawing.Point(16, 121);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(53, 12);
            this.label10.TabIndex = 29;
            this.label10.Text = "踏步高度";
            // 
            // labTaBuNum
            // 
            this.labTaBuNum.AutoSize = true;
            this.labTaBuNum.Location = new System.Drawing.Point(98, 203);
            this.labTaBuNum.Name = "labTaBuNum";
            this.labTaBuNum.Size = new System.Drawing.Size(33, 12);
            this.labTaBuNum.TabIndex = 0;
            this.labTaBuNum.Text = "3步数";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(309, 251);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(11, 12);
            this.label6.TabIndex = 1;
            this.label6.Text = "L";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(309, 226);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(71, 12);
            this.label7.TabIndex = 1;
            this.label7.Text = "踏步总宽(mm)";
            // 
            // txtTJTopLevel
            // 
            this.txtTJTopLevel.Location = new System.Drawing.Point(99, 18);
            this.txtTJTopLevel.Name = "txtTJTopLevel";
            this.txtTJTopLevel.Size = new System.Drawing.Size(121, 21);
            this.txtTJTopLevel.TabIndex = 2;
            this.txtTJTopLevel.Text = "3000";
            this.txtTJTopLevel.TextChanged += new System.EventHandler(this.txtTJTopLevel_TextChanged);
            this.txtTJTopLevel.Leave += new System.EventHandler(this.txtTJTopLevel_Leave);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(118, 226);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(0, 12);
            this.label8.TabIndex = 1;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(89, 226);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(0, 12);
            this.label9.TabIndex = 1;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.radArbitraryDrawTJ);
            this.groupBox1.Controls.Add(this.radRectYJTJ);
            this.groupBox1.Controls.Add(this.radDrawTJByPath);
            this.groupBox1.Controls.Add(this.radArcTJ);
            this.groupBox1.Controls.Add(this.txtTaBuWidth);
            this.groupBox1.Controls.Add(this.radRecSinTJ);
            this.groupBox1.Controls.Add(this.labTaBuHeight);
            this.groupBox1.Controls.Add(this.label10);
            this.groupBox1.Controls.Add(this.radRecThreeTJ);
            this.groupBox1.Controls.Add(this.label11);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.cmbFloorType);
            this.groupBox1.Controls.Add(this.txtFlatWidth);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Location = new System.Drawing.Point(12, 91);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(310, 175);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "平台参数";
            // 
            // radArbitraryDrawTJ
            // 
            this.radArbitraryDrawTJ.AutoSize = true;
            this.radArbitraryDrawTJ.Location = new System.Drawing.Point(31, 108);
            this.radArbitraryDrawTJ.Name = "radArbitraryDrawTJ";
            this.radArbitraryDrawTJ.Size = new System.Drawing.Size(95, 16);
            this.radArbitraryDrawTJ.TabIndex = 4;
            this.radArbitraryDrawTJ.TabStop = true;
            this.radArbitraryDrawTJ.Text = "任意平台踏步";
            this.radArbitraryDrawTJ.UseVisualStyleBackColor = true;
            this.radArbitraryDrawTJ.CheckedChanged += new System.EventHandler(this.radArbitraryDrawTJ_CheckedChanged);
            // 
            // radRectYJTJ
            // 
            this.radRectYJTJ.AutoSize = true;
            this.radRectYJTJ.Location = new System.Drawing.Point(160, 18);
            this.radRectYJTJ.Name = "radRectYJTJ";
            this.radRectYJTJ.Size = new System.Drawing.Size(95, 16);
            this.radRectYJTJ.TabIndex = 2;
            this.radRectYJTJ.TabStop = true;
            this.radRectYJTJ.Text = "直角双跑平台";
            this.radRectYJTJ.UseVisualStyleBackColor = true;
            this.radRectYJTJ.CheckedChanged += new System.EventHandler(this.radRectYJTJ_CheckedChanged);
            // 
            // radDrawTJByPath
            // 
            this.radDrawTJByPath.AutoSize = true;
            this.radDrawTJByPath.Location = new System.Drawing.Point(160, 108);
            this.radDrawTJByPath.Name = "radDrawTJByPath";
            this.radDrawTJByPath.Size = new System.Drawing.Size(95, 16);
            this.radDrawTJByPath.TabIndex = 4;
            this.radDrawTJByPath.TabStop = true;
            this.radDrawTJByPath.Text = "基于路径台阶";
            this.radDrawTJByPath.UseVisualStyleBackColor = true;
            this.radDrawTJByPath.CheckedChanged += new System.EventHandler(this.radDrawTJByPath_CheckedChanged);
            // 
            // radArcTJ
            // 
            this.radArcTJ.AutoSize = true;
            this.radArcTJ.Location = new System.Drawing.Point(160, 63);
            this.radArcTJ.Name = "radArcTJ";
            this.radArcTJ.Size = new System.Drawing.Size(95, 16);
            this.radArcTJ.TabIndex = 3;
            this.radArcTJ.TabStop = true;
            this.radArcTJ.Text = "圆弧双跑平台";
            this.radArcTJ.UseVisualStyleBackColor = true;
            this.radArcTJ.CheckedChanged += new System.EventHandler(this.radArcTJ_CheckedChanged);
            // 
            // DrawTJForm
            // 
            this.ClientSize = new System.Drawing.Size(333, 305);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.txtTJBottomLevel);
            this.Controls.Add(this.txtTJTopLevel);
            this.Controls.Add(this.cmbTJTopLevel);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.cmbTJBottomLevel);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.labTaBuNum);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label6);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(349, 343);
            this.Name = "DrawTJForm";
            this.ShowIcon = false;
            this.Text = "绘制平台";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.DrawTJForm_FormClosed);
            this.Load += new System.EventHandler(this.DrawTJForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        /// <summary>
        /// The level combos are bound to lists of level-name strings, not Level objects.
        /// </summary>
        private AutoSizeComboBox cmbTJTopLevel;
        private System.Windows.Forms.Label label2;
        private AutoSizeComboBox cmbTJBottomLevel;
        private System.Windows.Forms.TextBox txtTJBottomLevel;
        private System.Windows.Forms.Label label3;
        private AutoSizeComboBox cmbFloorType;
        private System.Windows.Forms.Label label4;
        /// <summary>
        /// Read-only in the designer, so only code writes it: the constructor, the floor-type
        /// handler and the rounding step.
        /// </summary>
        private System.Windows.Forms.TextBox txtFlatWidth;
        /// <summary>
        /// Read-only in the designer. Only the arbitrary layout handler toggles ReadOnly and swaps
        /// its text.
        /// </summary>
        private System.Windows.Forms.TextBox txtTaBuWidth;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private System.Windows.Forms.RadioButton radRecSinTJ;
        private System.Windows.Forms.RadioButton radRecThreeTJ;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox txtTJTopLevel;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.GroupBox groupBox1;
        /// <summary>
        /// Written only by CalculateTaBuNum, always together with dTaBuNum or as "0".
        /// </summary>
        private System.Windows.Forms.Label labTaBuNum;
        private System.Windows.Forms.Label label11;
        /// <summary>
        /// Written only by IntialTaBuHeight: the rounded height, or "0" on a parse failure.
        /// </summary>
        private System.Windows.Forms.Label labTaBuHeight;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.RadioButton radArbitraryDrawTJ;
        private System.Windows.Forms.RadioButton radRectYJTJ;
        /// <summary>
        /// Disabled by the constructor after InitializeComponent.
        /// </summary>
        private System.Windows.Forms.RadioButton radDrawTJByPath;
        private System.Windows.Forms.RadioButton radArcTJ;
    }
}
