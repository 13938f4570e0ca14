/*
 * A Windows Forms dialog for entering arc grid data, built on RevitToolFormBase. Its constructors
 * differ in what they wire up. The two that take angle and direction labels subscribe the list,
 * input box and clear button handlers, hand over the caller's transaction through TransToControl
 * and fill the grid type combo. The constructor that takes LastAxisArcData only stores that data
 * and wires nothing. The parameterless one only builds the controls.
 */
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using AxLzAutoDxfLib;
using JALNENIA.BIM.RevitCommonLib;

namespace JALNENIA.BIM.RevitToolBox
{
    //ToolBox 画弧线轴网
    public partial class FormDrawArcAxis : RevitToolFormBase
    {
        #region Public Constructors

        /// <summary>
        /// Leaves commandData null, because that readonly field is assigned only in the other
        /// constructors.
        /// </summary>
        public FormDrawArcAxis()
        {
            InitializeComponent();
        }

        // 传入多个变量
        public FormDrawArcAxis(ExternalCommandData comData, string angelLable, string directLable, Transaction trans)
        {
            // Must come first, because the event subscriptions below need tbInPut, listCommanData
            // and btnClear, which InitializeComponent creates.
            InitializeComponent();
            commandData = comData;
            this.angelLable = angelLable;
            this.directLable = directLable;

            // These handlers are attached in code, after the controls exist, so each of the two
            // full constructors has to repeat them.
            listCommanData.Click += listCommanData_Click;
            tbInPut.TextChanged += tbInPut_TextChanged;

            btnClear.Click += btnClear_Click;

            // The transaction comes from the caller and is only passed on here; this form neither
            // starts nor creates it.
            TransToControl = trans;
            SetCmbGridTypes();
        }

        /// <summary>
        /// Identical to the previous constructor, except that it also keeps existing arc data for
        /// the dialog.
        /// </summary>
        public FormDrawArcAxis(ExternalCommandData comData, AxisArcData axisArcData, string angelLable, string directLable,
            Transaction trans)
        {
            InitializeComponent();
            commandData = comData;
            this.axisArcData = axisArcData;
            this.angelLable = angelLable;
            this.directLable = directLable;

            listCommanData.Click += listCommanData_Click;
            tbInPut.TextChanged += tbInPut_TextChanged;

            btnClear.Click += btnClear_Click;

            TransToControl = trans;
            SetCmbGridTypes();
        }

        /// <summary>
        /// Does not attach the input handlers, set a transaction or fill the grid type combo, so
        /// those features stay inactive on forms built this way.
        /// </summary>
        public FormDrawArcAxis(ExternalCommandData comData, LastAxisArcData lastArcData)
        {
            InitializeComponent();
            commandData = comData;
            LastArcData = lastArcData;
        }

        #endregion Public Constructors

        #region Private合成资料

        private Transaction m_transToControl;

        private AxLzAutoDxf axLzArcAxisContronl;

        private const float StartX = 5.0f;
        private const float StartY = 5.0f;
        private const float startAngel = 0f;
        private const float insideRadiu = 3300f;
        private const float controlGeen = 80.0f;

        /// <summary>
        /// Unlike the constants above, this is not fixed and starts at zero until code assigns it.
        /// </summary>
        private float radioControl;

        private string angelLable;
        private string directLable;

        private readonly ExternalCommandData commandData;

        /// <summary>
        /// Created at declaration, so both builders exist whichever constructor runs, including the
        /// parameterless one.
        /// </summary>
        private StringBuilder directCommandData = new StringBuilder(), angelCommandData = new StringBuilder();
        private string lastCommandData;
        private LastAxisArcData lastArcData;

        /// <summary>
        /// Both label lists and axisArcData stay null until something assigns them; the second
        /// constructor is the only one that sets axisArcData.
        /// </summary>
        private List<string> directLableList;
        private List<string> angelLableList;
        private AxisArcData axisArcData;


        private DataTable circleAngelTable;
        private DataTable directLengthTable;
        /// <summary>
        /// All of these flags start as false.
        /// </summary>
        private bool isAngelListBox;
        private bool isAngelSister;
        private bool isOperateDgv;
        private bool isValidating;
        private bool isShareGridBtn;
        private bool rollback;

        /// <summary>
        /// These control fields are filled by InitializeComponent, which every constructor calls
        /// first.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox grbALL;
        private LzDataGridView lzDgvAngel;
        private System.Windows.Forms.TextBox tbInPut;
        private System.Windows.Forms.Label lbInPut;
        private System.Windows.Forms.ListBox listCommanData;
        private System.Windows.Forms.Panel pnlDirection;
        private System.Windows.Forms.Panel pnlData;
        private System.Windows.Forms.Label lbStartAngel;
        private System.Windows.Forms.RadioButton radClockwise;
        private System.Windows.Forms.RadioButton radCounterClockwise;
        private System.Windows.Forms.RadioButton radDirectLength;
        private System.Windows.Forms.RadioButton radCircleAngle;
        private System.Windows.Forms.TextBox tbStartAngel;
        private System.Windows.Forms.TextBox tbDirectlength;
        private System.Windows.Forms.Label lbStartLable;
        private System.Windows.Forms.TextBox tbCircle;
        private System.Windows.Forms.Button btnClear;
        private System.Windows.Forms.Label lbCircle;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnRenewLast;
        private System.Windows.Forms.Button btnShareAxis;
        private System.Windows.Forms.Label lbAllSizeShow;
        private System.Windows.Forms.Label lbAngelShowData;
        private System.Windows.Forms.Label lbDirectshowLable;
        private System.Windows.Forms.Label lbDirectShowData;
        private LzDataGridView lzDgvDirecte;
        private LzDataGridView lzDgvAngelSister;
        private System.Windows.Forms.TextBox tbRadius;
        private System.Windows.Forms.Label lbRadius;
        private System.Windows.Forms.Label lbTypeGrid;
        private AutoSizeComboBox autoCmbGridType;
        private System.Windows.Forms.Panel panelOCX;

        #endregion 合成资料
    }
}
