/*
 * Collects the settings for placing doors or windows in Revit: whether a door or a window is
 * placed, the placement mode, a count, a distance, a bottom height, and the chosen family and tag
 * symbols. The constructor hands the Revit application to the type picker and starts the picker on
 * the door category. The door/window radio buttons switch the picker's category, and the
 * placement-mode buttons adjust the count box, the tip text and the picker's load flag. Callers
 * read the choices through the public properties once the form has loaded, because the validator
 * behind DataValidate, UserInputHeight and UserInputDist is only created in the Load handler.
 */
using System;

using System.ComponentModel;

using System.Windows.Forms;

using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.Exceptions;
using Autodesk.Revit.UI;


using JALNENIA.BIM.RevitCommonLib;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// Description of DrawDoorWindowForm.
    /// </summary>
    public partial class DrawDoorWindowForm : RevitToolFormBase
    {
        private const string DWGUID = "0BBA5048-1834-4E9B-9B24-EA633AF86C38";
        private System.ComponentModel.IContainer components;
        private CommandDrawDoorWindows m_cmdobject;
        private ControlValidator m_cv;
        private System.Windows.Forms.RadioButton radioDoor;
        private System.Windows.Forms.RadioButton radioWin;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lbldist;
        private System.Windows.Forms.GroupBox grpSel;
        private System.Windows.Forms.RadioButton radioBtnMidWall;
        private System.Windows.Forms.RadioButton radioBtnWallFen;
        private System.Windows.Forms.GroupBox grpType;
        private System.Windows.Forms.RadioButton radioGridFen;
        private System.Windows.Forms.RadioButton radioBtnDuoKuan;
        private System.Windows.Forms.RadioButton radioBtnGridKuan;
        private System.Windows.Forms.RadioButton radioBtnShunxuWall;
        public System.Windows.Forms.Label lblTip;
        private System.Windows.Forms.Label lblNum;
        private System.Windows.Forms.TextBox txtNum;
        private System.Windows.Forms.TextBox txtDist;
        private System.Windows.Forms.TextBox textBoxBotHeight;
        private System.Windows.Forms.Label labTag;
        private GroupCombo comboBox_TagSysmol;
        private System.Windows.Forms.RadioButton radioBtnFreeWall;
        private System.Windows.Forms.ErrorProvider errorProviderTishi;
        private System.Windows.Forms.GroupBox grpStandard;

        private JALNENIA.BIM.RevitCommonLib.ImageTypeLoadControl itlcDoorWinType;
        private Autodesk.Revit.UI.UIApplication m_uiApp;

        public DrawDoorWindowForm(Autodesk.Revit.UI.UIApplication uiApp)
        {
            InitializeComponent();

            // FillFrom reads m_uiApp, so the assignment has to come before that call.
            m_uiApp = uiApp;
            FillFrom();


        }
        public CommandDrawDoorWindows Cmdobject { get => m_cmdobject; set => m_cmdobject = value; }
        /// <summary>
        /// Runs every rule of the validator and returns it. A SystemException from ValidAll is
        /// shown in a message box and turns into a null result, so callers must test for null.
        /// Before the Load handler has created m_cv, the resulting NullReferenceException is also a
        /// SystemException, so it too ends in a message box and null.
        /// </summary>
        public ControlValidator DataValidate
        {
            get
            {
                try
                {
                    m_cv.ValidAll();
                    return m_cv;

                }
                catch (SystemException ex)
                {

                    System.Windows.Forms.MessageBox.Show(ex.Message);
                    return null;
                }
            }
        }

        void DrawDoorWindowForm_Load(object sender, EventArgs e)
        {
            // The validator reports through errorProviderTishi, and every member that reads m_cv
            // depends on this handler having run.
            m_cv = new ControlValidator(errorProviderTishi);
        }
        void FillFrom()
        {
            // Sets up the type picker: it gets the Revit application and the build tag, starts on
            // the door category, and has bIsProjResFile switched off.
            this.itlcDoorWinType.mUiApp = m_uiApp;
            this.itlcDoorWinType.buildtag = "门窗";
            itlcDoorWinType.familyCategory = BuiltInCategory.OST_Doors;
            itlcDoorWinType.bIsProjResFile = false;
        }

        //选择门窗族变化的触发
        void ImageComboBoxEle_SelectedIndexChanged(object sender, EventArgs e)
        {
            // DataValidate returns null after a validation failure, so the result is only used
            // when it is not null.
            DataValidate?.ValidAll();
        }

        //选择门窗选项变化
        void radioDoor_CheckedChanged(object sender, EventArgs e)
        {
            // Both branches raise familyLoadFlag by 100, reload the picker with a null symbol for
            // the new category and relabel the tag caption. With neither option checked the method
            // returns early, and the context menu text is left as it was.
            if (radioDoor.Checked)
            {
                itlcDoorWinType.familyLoadFlag += 100;
                itlcDoorWinType.UpdateBySymbol(null, BuiltInCategory.OST_Doors);
                labTag.Text = "门编号标记:";
            }
            else if (radioWin.Checked)
            {
                itlcDoorWinType.familyLoadFlag += 100; //强制刷新
                itlcDoorWinType.UpdateBySymbol(null, BuiltInCategory.OST_Windows);
                labTag.Text = "窗编号标记:";
            }
            else
                return;

            itlcDoorWinType.ChangeContextMenuText(this.grpStandard.Text);
        }

        /// <summary>
        /// Shared handler for the placement-mode radio buttons. Every handled mode resets
        /// familyLoadFlag to 1, rewrites lblTip and sets an error on it. txtNum is editable only
        /// for radioBtnGridKuan, radioGridFen and radioBtnDuoKuan. The free-wall mode also forces
        /// txtNum to "0", so Number reads 0 there. radioBtnMidWall and radioBtnWallFen have no
        /// branch and leave the controls unchanged.
        /// </summary>
        void WinDoorDinWeiChecked(object sender, EventArgs e)
        {
            if (radioBtnShunxuWall.Checked)
            {
                txtNum.ReadOnly = true;
                lblTip.Text = "提示：请点击墙！";

                itlcDoorWinType.familyLoadFlag = 1;
                //重置ErrorProvider标志位
                errorProviderTishi.SetError(lblTip, "光标应在类型选择栏");
            }
            else if (radioBtnGridKuan.Checked || radioGridFen.Checked)
            {
                txtNum.ReadOnly = false;
                lblTip.Text = "提示：请点击通缝轴线！";

                itlcDoorWinType.familyLoadFlag = 1;
                //重置ErrorProvider标志位
                errorProviderTishi.SetError(lblTip, "光标应在类型选择栏");
            }
            else if (radioBtnFreeWall.Checked)
            {
                txtNum.ReadOnly = true;
                txtNum.Text = "0";
                lblTip.Text = "提示：请先单击/反选通缝的多个轴线/墙！";

                itlcDoorWinType.familyLoadFlag = 1;
                //重置ErrorProvider标志位
                errorProviderTishi.SetError(lblTip, "光标应在类型选择栏");
            }
            else if (radioBtnDuoKuan.Checked)
            {
                txtNum.ReadOnly = false;
                lblTip.Text = "提示：请单击/反选通墙的多个轴线/墙！";

                itlcDoorWinType.familyLoadFlag = 1;
                //重置ErrorProvider标志位
                errorProviderTishi.SetError(lblTip, "光标应在类型选择栏");
            }
        }

        /// <summary>
        /// 是否是门
        /// </summary>
        public bool IsDoor { get { return radioDoor.Checked; } }


        /// <summary>
        /// 门窗定位方式
        /// </summary>
        public int Dingwei
        {
            get
            {
                // The buttons are tested in this order, so the earliest checked one decides the
                // result. radioBtnMidWall, radioBtnWallFen or no selection give -1. For example,
                // radioBtnFreeWall checked gives 2.
                return this.radioBtnGridKuan.Checked ? 0 :
                     this.radioGridFen.Checked ? 1 :
                     this.radioBtnFreeWall.Checked ? 2 :
                     this.radioBtnDuoKuan.Checked ? 3 :
                     this.radioBtnShunxuWall.Checked ? 4 :
                                                    -1;
            }
        }

        /// <summary>
        /// 不定门窗数量
        /// </summary>
        public int Number
        {
            get
            {
                // Any parse failure gives 0: an empty box, "abc" or a number outside the int range
                // all return 0, while "12" returns 12.
                try
                {
                    return int.Parse(txtNum.Text);
                }
                catch
                {

                    return 0;
                }
            }
        }

        public FamilySymbol UserSelSymbol
        {
            get
            {
                return itlcDoorWinType.MObjSymbol;
            }
        }

        public FamilySymbol UserSelTagSymbol
        {
            get
            {
                // The as-cast yields null when the combo's selection is null or is not a
                // FamilySymbol.
                return comboBox_TagSysmol.ImageComboBoxSelected as FamilySymbol;
            }
        }

        /// <summary>
        /// Both conversions go through m_cv, so these properties need the Load handler to have run
        /// first.
        /// </summary>
        public double UserInputHeight { get { return m_cv.xsccls_ValidatorTransfunction.ConvertToDouble(textBoxBotHeight); } }
        public double UserInputDist { get { return m_cv.xsccls_ValidatorTransfunction.ConvertToDouble(txtDist); } }
        #region 关闭/控制控件可用性

        /// <summary>
        /// 使某些排他性控件失效--对应到通出线等不定墙排他性按钮
        /// </summary>
        /// <param name="benable">是否有效</param>
        public void ChangeControlsState(bool benable)
        {
            // All seven placement-mode radio buttons are switched together to the given state. The
            // door/window options and the input boxes are not touched.
            if (benable)
            {

                radioBtnMidWall.Enabled = true;
                radioBtnWallFen.Enabled = true;
                radioBtnGridKuan.Enabled = true;
                radioGridFen.Enabled = true;
                radioBtnDuoKuan.Enabled = true;
                radioBtnShunxuWall.Enabled = true;
                radioBtnFreeWall.Enabled = true;

            }
            else
            {

                radioBtnMidWall.Enabled = false;
                radioBtnWallFen.Enabled = false;
                radioBtnGridKuan.Enabled = false;
                radioGridFen.Enabled = false;
                radioBtnDuoKuan.Enabled = false;
                radioBtnShunxuWall.Enabled = false;
                radioBtnFreeWall.Enabled = false;

            }
        }

        #endregion
    }

}
