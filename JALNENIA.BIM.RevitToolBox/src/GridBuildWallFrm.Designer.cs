using JALNENIA.BIM.RevitCommonLib;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace JALNENIA.BIM.RevitToolBox
{
    partial class GridBuildWallFrm : RevitToolFormBase
    {
        private List<Autodesk.Revit.DB.WallType> wallTypeList;

        //创建一个验证对象
        private ControlValidator m_controlValidator;

        public bool IsStructuralWall
        {
            get { return radStructuralWall.Checked; }
        }

        public bool IsIneStructuralWall
        {
            get { return radIneStructuralWall.Checked; }
        }

        public ControlValidator ConValidator
        {
            get { return m_controlValidator; }
        }

        public object OutSideWallType
        {
            get { return cmbOutWall.SelectedItem; }
        }

        public object IneSideWallType
        {
            get { return cmbIneWall.SelectedItem; }
        }

        public double OutWallOutboardWidth
        {
            get { return Convert.ToDouble(this.txtOutWallWidth.Text); }
        }

        public bool IsSplitedByFloor { get { return chkSplitByFloor.Checked; } }

        public bool IsKeepBaseCurve { get { return chkBLJX.Checked; } }

        public Autodesk.Revit.DB.Level TopWallLevel
        {
            get { return this.cmbTopLevel.SelectedItem as Autodesk.Revit.DB.Level; }
        }

        public double TopOffset
        {
            get
            {
                return System.Convert.ToDouble(tbTopOffset.Text);
            }
            set
            {
                tbTopOffset.Text = value.ToString();
            }
        }

        public Autodesk.Revit.DB.Level BottomLevel
        {
            get { return this.cmbBottomLevel.SelectedItem as Autodesk.Revit.DB.Level; }
        }

        public double BottomOffset
        {
            get { return System.Convert.ToDouble(tbBottomOffset.Text); }
            set
            {
                tbBottomOffset.Text = value.ToString();
            }
        }

        private List<Autodesk.Revit.DB.Level> m_cmbBottomSource;

        private List<Autodesk.Revit.DB.Level> m_cmbTopSouce;

        private bool m_isBeyongLevelValue;

        private double m_lastBottomOffset;

        private double m_lastTopOffset;


        private int m_lastBottomIndex;

        private int m_lastTopIndex;

        public GridBuildWallFrm(List<Autodesk.Revit.DB.WallType> listWallType,
            int topLevelIndex, int bottomLevelIndex, string formName,
            List<Autodesk.Revit.DB.Level> levels)
            : base(formName)
        {
            InitializeComponent();
            wallTypeList = listWallType;
            m_cmbTopSouce = levels;
            m_cmbBottomSource = levels;
            m_cmbTopSouce.Sort(
                (level1, level2) => { return level1.Name.CompareTo(level2.Name); });
            m_cmbBottomSource.Sort(
                (level1, level2) => { return level1.Name.CompareTo(level2.Name); });
            m_lastTopIndex = topLevelIndex;
            m_lastBottomIndex = bottomLevelIndex;
            m_lastTopOffset = 0;
            m_lastBottomOffset = 0;
            m_controlValidator = new ControlValidator();
            this.MaximizeBox = false;
            this.MinimizeBox = false;
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            IntialOutWallTypeComBox();
            IntialIneWallTypeComBox();
            IntialTopLevelComBox();
            IntialBottomLevelComBox();
        }

        private void cmbOutWall_SelectedIndexChanged(object sender, EventArgs e)
        {
            var selectWalltype = cmbOutWall.SelectedItem as Autodesk.Revit.DB.WallType;
            if (selectWalltype == null)
            {
                return;
            }
            var widthParam = selectWalltype.get_Parameter(Autodesk.Revit.DB.BuiltInParameter.WALL_ATTR_WIDTH_PARAM);
            txtOutWallWidth.Text = (widthParam.AsDouble() * 304.8).ToString();
        }

        private void cmbIneWall_SelectedIndexChanged(object sender, EventArgs e)
        {
            var selectWalltype = cmbIneWall.SelectedItem as Autodesk.Revit.DB.WallType;
            if (selectWalltype == null)
            {
                return;
            }
        }

        private void cmbTopLevel_SelectedIndexChanged(object sender, EventArgs e)
        {
            var didChangeTypes = IsBeyondLeveValue();
            if (didChangeTypes)
            {
                MessageBox.Show("顶部墙标高大于底部墙标高，请重新定义顶部墙标高！", "错误",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.cmbTopLevel.SelectedIndex = m_lastTopIndex;
            }
            else
            {
                m_lastTopIndex = this.cmbTopLevel.SelectedIndex;
            }
        }

        private void cmbBottomLevel_SelectedIndexChanged(object sender, EventArgs e)
        {
            var didChangeTypes = IsBeyondLeveValue();
            if (didChangeTypes)
            {
                MessageBox.Show("顶部墙标高大于底部墙标高，请重新定义顶部墙标高！", "错误",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.cmbBottomLevel.SelectedIndex = m_lastBottomIndex;
            }
            else
            {
                m_lastBottomIndex = this.cmbBottomLevel.SelectedIndex;
            }
        }

        private void tbBottomOffset_Validated(object sender, EventArgs e)
        {
            //创建验证对象，并添加需要验证的控件
            IRevitInputValidatableSource container = m_controlValidator;
            ValidatedControlData unswallControlWidth = container.AddValidatedControl(this.tbBottomOffset);

            //添加测试规则
            unswallControlWidth.AddCustomRule(tbBottomOffset.Text != "", 0, "不能为空");
            unswallControlWidth.AddCustomRule(LZValidatePublicClass.IsText(tbBottomOffset.Text), 1, "只能为数字");

            //执行新的验证
            m_controlValidator.RevitPerformValidation();
            bool didChangeTypes = IsBeyondLeveValue();
            if (!didChangeTypes)
            {
                double bottomOffset;
                if (double.TryParse(tbBottomOffset.Text, out bottomOffset))
                {
                    m_lastBottomOffset = bottomOffset;
                }
                return;
            }
            MessageBox.Show("偏移量不能超过墙标高!", "错误",
                  MessageBoxButtons.OK, MessageBoxIcon.Error);
            tbBottomOffset.Text = m_lastBottomOffset.ToString();
            didChangeTypes = IsBeyondLeveValue();
            if (!didChangeTypes)
            {
                m_lastBottomOffset = Convert.ToDouble(tbBottomOffset.Text);
            }
        }

        private void tbTopOffset_Validated(object sender, EventArgs e)
        {
            //创建验证对象，并添加需要验证的控件
            IRevitInputValidatableSource container = m_controlValidator;
            ValidatedControlData unswallControlWidth = container.AddValidatedControl(this.tbTopOffset);

            //添加测试规则
            unswallControlWidth.AddCustomRule(tbTopOffset.Text != "", 0, "不能为空");
            unswallControlWidth.AddCustomRule(LZValidatePublicClass.IsText(tbTopOffset.Text), 1, "只能为数字");

            //执行新的验证
            m_controlValidator.RevitPerformValidation();

            bool didChangeTypes = IsBeyondLeveValue();
            if (!didChangeTypes)
            {
                double topOffset;
                if (double.TryParse(tbTopOffset.Text, out topOffset))
                {
                    m_lastTopOffset = topOffset;
                }
                return;
            }
            MessageBox.Show("墙顶部标高已超过对应墙标高，须重新设置!", "错误",
                  MessageBoxButtons.OK, MessageBoxIcon.Error);
            tbTopOffset.Text = m_lastTopOffset.ToString();
            didChangeTypes = IsBeyondLeveValue();
            if (!didChangeTypes)
            {
                m_lastTopOffset = Convert.ToDouble(tbTopOffset.Text);
            }
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        private void txtOutWallWidth_Validated(object sender, EventArgs e)
        {
            //创建验证对象，并添加需要验证的控件
            IRevitInputValidatableSource container = m_controlValidator;
            ValidatedControlData unswallControlWidth = container.AddValidatedControl(this.txtOutWallWidth);
            //添加测试规则
            unswallControlWidth.AddCustomRule(txtOutWallWidth.Text != "", 0, "外墙外侧宽度不能为空");
            unswallControlWidth.AddCustomRule(LZValidatePublicClass.IsText(txtOutWallWidth.Text), 1, "只能为数字");
            //执行新的验证
            m_controlValidator.RevitPerformValidation();
        }


        private void ComBoxLinkLab(ComboBox cmb, Label lab)
        {
            double x = System.Convert.ToDouble(lab.Size.Width);
            double y = System.Convert.ToDouble(cmb.Size.Width);

            if (cmb.Items.Count == 1)
            {
                cmb.SelectedIndex = 0;
            }
            else
            {
                double t = Math.Max(x, y);
                if (t == x)
                {
                    lab.Text = cmb.SelectedItem.ToString();
                }
                else
                {
                    cmb.SelectedItem = lab.Text;
                }
            }
        }

        private void IntialOutWallTypeComBox()
        {
            //外墙
            wallTypeList.Sort((wt1, wt2) =>
              {
                  return wt1.Name.CompareTo(wt2.Name);
              });
            foreach (Autodesk.Revit.DB.WallType w in wallTypeList)
            {
                cmbOutWall.Items.Add(w);
            }
            cmbOutWall.DisplayMember = "Name";
            cmbOutWall.SelectedIndex = 0;
        }

        private void IntialIneWallTypeComBox()
        {
            wallTypeList.Sort((wt1, wt2) =>
            {
                return wt1.Name.CompareTo(wt2.Name);
            });
            foreach (Autodesk.Revit.DB.WallType w in wallTypeList)
            {
                cmbIneWall.Items.Add(w);
            }
            cmbIneWall.DisplayMember = "Name";
            cmbIneWall.SelectedIndex = 0;
        }

        private void IntialTopLevelComBox()
        {
            cmbTopLevel.DisplayMember = "Name";
            foreach (Autodesk.Revit.DB.Level eleType in m_cmbTopSouce)
            {
                cmbTopLevel.Items.Add(eleType);
            }
            cmbTopLevel.SelectedIndex = m_lastTopIndex;
        }

        private void IntialBottomLevelComBox()
        {
            cmbBottomLevel.DisplayMember = "Name";
            foreach (Autodesk.Revit.DB.Level eleType in m_cmbBottomSource)
            {
                this.cmbBottomLevel.Items.Add(eleType);
            }
            cmbBottomLevel.SelectedIndex = m_lastBottomIndex;
        }

        private bool IsBeyondLeveValue()
        {
            var currentTopLevel = cmbTopLevel.SelectedItem as Autodesk.Revit.DB.Level;
            var currentBottomLevel = cmbBottomLevel.SelectedItem as Autodesk.Revit.DB.Level;
            if (currentTopLevel == null || currentBottomLevel == null)
            {
                return false;
            }
            double topOffset;
            double bottomOffset;
            if (!double.TryParse(tbTopOffset.Text, out topOffset) || !double.TryParse(tbBottomOffset.Text, out bottomOffset))
            {
                return false;
            }
            var topLevelValue = currentTopLevel.Elevation * 304.8;
            var toplevelOfffSetValue = (topLevelValue + topOffset);
            var bottomLevelValue = currentBottomLevel.Elevation * 304.8;
            var bottomLevelOffSetValue = bottomLevelValue + bottomOffset;
            return toplevelOfffSetValue <= bottomLevelOffSetValue;
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private IContainer components = null;

        private Label labIneWallWidth;

        private Label label8;

        private Label labOutWallWidth;

        private Label label7;

        private Button btnExit;

        private Label label2;

        private Label label3;

        private Label label1;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GridBuildWallFrm));
            this.cmbIneWall = new AutoSizeComboBox();
            this.cmbOutWall = new AutoSizeComboBox();
            this.chkBLJX = new System.Windows.Forms.CheckBox();
            this.txtOutWallWidth = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.chkSplitByFloor = new System.Windows.Forms.CheckBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.labUnitMM4 = new System.Windows.Forms.Label();
            this.labUnitMM3 = new System.Windows.Forms.Label();
            this.tbTopOffset = new System.Windows.Forms.TextBox();
            this.cmbTopLevel = new System.Windows.Forms.ComboBox();
            this.tbBottomOffset = new System.Windows.Forms.TextBox();
            this.cmbBottomLevel = new System.Windows.Forms.ComboBox();
            this.lbTopOffset = new System.Windows.Forms.Label();
            this.lbTopLevel = new System.Windows.Forms.Label();
            this.lbBottomOffset = new System.Windows.Forms.Label();
            this.lbBottomLevel = new System.Windows.Forms.Label();
            this.btnOk = new System.Windows.Forms.Button();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.labIneWallWidth = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.labOutWallWidth = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.btnExit = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.radIneStructuralWall = new System.Windows.Forms.RadioButton();
            this.radIneBuildWall = new System.Windows.Forms.RadioButton();
            this.radStructuralWall = new System.Windows.Forms.RadioButton();
            this.radBuildWall = new System.Windows.Forms.RadioButton();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.groupBox1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmbIneWall
            // 
            this.cmbIneWall.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbIneWall.FormattingEnabled = true;
            this.cmbIneWall.Location = new System.Drawing.Point(106, 50);
            this.cmbIneWall.Name = "cmbIneWall";
            this.cmbIneWall.Size = new System.Drawing.Size(210, 20);
            this.cmbIneWall.TabIndex = 13;
            this.cmbIneWall.Tag = "内墙";
            this.cmbIneWall.SelectedIndexChanged += new System.EventHandler(this.cmbIneWall_SelectedIndexChanged);
            // 
            // cmbOutWall
            // 
            this.cmbOutWall.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbOutWall.FormattingEnabled = true;
            this.cmbOutWall.Location = new System.Drawing.Point(106, 22);
            this.cmbOutWall.Name = "cmbOutWall";
            this.cmbOutWall.Size = new System.Drawing.Size(214, 20);
            this.cmbOutWall.TabIndex = 12;
            this.cmbOutWall.Tag = "外墙";
            this.cmbOutWall.SelectedIndexChanged += new System.EventHandler(this.cmbOutWall_SelectedIndexChanged);
            // 
            // chkBLJX
            // 
            this.chkBLJX.AutoSize = true;
            this.chkBLJX.Location = new System.Drawing.Point(28, 214);
            this.chkBLJX.Name = "chkBLJX";
            this.chkBLJX.Size = new System.Drawing.Size(192, 16);
            this.chkBLJX.TabIndex = 23;
            this.chkBLJX.Text = "保留网格线之下线(禁用利用网格)";
            this.chkBLJX.UseVisualStyleBackColor = true;
            // 
            // txtOutWallWidth
            // 
            this.txtOutWallWidth.Location = new System.Drawing.Point(106, 78);
            this.txtOutWallWidth.Name = "txtOutWallWidth";
            this.txtOutWallWidth.Size = new System.Drawing.Size(100, 21);
            this.txtOutWallWidth.TabIndex = 17;
            this.txtOutWallWidth.Text = "0";
            this.txtOutWallWidth.Validated += new System.EventHandler(this.txtOutWallWidth_Validated);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(35, 81);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(65, 12);
            this.label4.TabIndex = 18;
            this.label4.Text = "请填外径：";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.labIneWallWidth);
            this.groupBox1.Controls.Add(this.label8);
            this.groupBox1.Controls.Add(this.labOutWallWidth);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.txtOutWallWidth);
            this.groupBox1.Controls.Add(this.cmbIneWall);
            this.groupBox1.Controls.Add(this.cmbOutWall);
            this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.groupBox1.Location = new System.Drawing.Point(5, 214);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(332, 110);
            this.groupBox1.TabIndex = 24;
            this.groupBox1.TabStop = false;
            // 
            // chkSplitByFloor
            // 
            this.chkSplitByFloor.AutoSize = true;
            this.chkSplitByFloor.Location = new System.Drawing.Point(27, 331);
            this.chkSplitByFloor.Name = "chkSplitByFloor";
            this.chkSplitByFloor.Size = new System.Drawing.Size(96, 16);
            this.chkSplitByFloor.TabIndex = 25;
            this.chkSplitByFloor.Text = "按楼板边线剪切";
            this.chkSplitByFloor.UseVisualStyleBackColor = true;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.labUnitMM4);
            this.groupBox3.Controls.Add(this.labUnitMM3);
            this.groupBox3.Controls.Add(this.tbTopOffset);
            this.groupBox3.Controls.Add(this.cmbTopLevel);
            this.groupBox3.Controls.Add(this.tbBottomOffset);
            this.groupBox3.Controls.Add(this.cmbBottomLevel);
            this.groupBox3.Controls.Add(this.lbTopOffset);
            this.groupBox3.Controls.Add(this.lbTopLevel);
            this.groupBox3.Controls.Add(this.lbBottomOffset);
            this.groupBox3.Controls.Add(this.lbBottomLevel);
            this.groupBox3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.groupBox3.Location = new System.Drawing.Point(6, 8);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(331, 86);
            this.groupBox3.TabIndex = 26;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "底部和顶部参数";
            // 
            // labUnitMM4
            // 
            this.labUnitMM4.AutoSize = true;
            this.labUnitMM4.Location = new System.Drawing.Point(273, 54);
            this.labUnitMM4.Name = "labUnitMM4";
            this.labUnitMM4.Size = new System.Drawing.Size(29, 12);
            this.labUnitMM4.TabIndex = 25;
            this.labUnitMM4.Text = "mm";
            // 
            // labUnitMM3
            // 
            this.labUnitMM3.AutoSize = true;
            this.labUnitMM3.Location = new System.Drawing.Point(271, 23);
            this.labUnitMM3.Name = "labUnitMM3";
            this.labUnitMM3.Size = new System.Drawing.Size(29, 12);
            this.labUnitMM3.TabIndex = 24;
            this.labUnitMM3.Text = "mm";
            // 
            // tbTopOffset
            // 
            this.tbTopOffset.Location = new System.Drawing.Point(171, 50);
            this.tbTopOffset.Name = "tbTopOffset";
            this.tbTopOffset.Size = new System.Drawing.Size(100, 21);
            this.tbTopOffset.TabIndex = 21;
            this.tbTopOffset.Text = "0";
            this.tbTopOffset.Validated += new System.EventHandler(this.tbTopOffset_Validated);
            // 
            // cmbTopLevel
            // 
            this.cmbTopLevel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbTopLevel.FormattingEnabled = true;
            this.cmbTopLevel.Location = new System.Drawing.Point(171, 19);
            this.cmbTopLevel.Name = "cmbTopLevel";
            this.cmbTopLevel.Size = new System.Drawing.Size(92, 20);
            this.cmbTopLevel.TabIndex = 17;
            this.cmbTopLevel.Tag = "顶部标高：";
            this.cmbTopLevel.SelectedIndexChanged += new System.EventHandler(this.cmbTopLevel_SelectedIndexChanged);
            // 
            // tbBottomOffset
            // 
            this.tbBottomOffset.Location = new System.Drawing.Point(90, 50);
            this.tbBottomOffset.Name = "tbBottomOffset";
            this.tbBottomOffset.Size = new System.Drawing.Size(100, 21);
            this.tbBottomOffset.TabIndex = 20;
            this.tbBottomOffset.Text = "0";
            this.tbBottomOffset.Validated += new System.EventHandler(this.tbBottomOffset_Validated);
            // 
            // cmbBottomLevel
            // 
            this.cmbBottomLevel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBottomLevel.FormattingEnabled = true;
            this.cmbBottomLevel.Location = new System.Drawing.Point(90, 19);
            this.cmbBottomLevel.Name = "cmbBottomLevel";
            this.cmbBottomLevel.Size = new System.Drawing.Size(92, 20);
            this.cmbBottomLevel.TabIndex = 16;
            this.cmbBottomLevel.Tag = "底部标高：";
            this.cmbBottomLevel.SelectedIndexChanged += new System.EventHandler(this.cmbBottomLevel_SelectedIndexChanged);
            // 
            // lbTopOffset
            // 
            this.lbTopOffset.Location = new System.Drawing.Point(168, 54);
            this.lbTopOffset.Name = "lbTopOffset";
            this.lbTopOffset.Size = new System.Drawing.Size(102, 16);
            this.lbTopOffset.TabIndex = 18;
            this.lbTopOffset.Text = "偏移：";
            // 
            // lbTopLevel
            // 
            this.lbTopLevel.Location = new System.Drawing.Point(168, 24);
            this.lbTopLevel.Name = "lbTopLevel";
            this.lbTopLevel.Size = new System.Drawing.Size(64, 13);
            this.lbTopLevel.TabIndex = 15;
            this.lbTopLevel.Text = "顶部标高";
            // 
            // lbBottomOffset
            // 
            this.lbBottomOffset.Location = new System.Drawing.Point(74, 54);
            this.lbBottomOffset.Name = "lbBottomOffset";
            this.lbBottomOffset.Size = new System.Drawing.Size(116, 16);
            this.lbBottomOffset.TabIndex = 14;
            this.lbBottomOffset.Text = "偏移:";
            // 
            // lbBottomLevel
            // 
            this.lbBottomLevel.Location = new System.Drawing.Point(75, 26);
            this.lbBottomLevel.Name = "lbBottomLevel";
            this.lbBottomLevel.Size = new System.Drawing.Size(64, 15);
            this.lbBottomLevel.TabIndex = 13;
            this.lbBottomLevel.Text = "底部标高：";
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOk.Location = new System.Drawing.Point(76, 361);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(66, 23);
            this.btnOk.TabIndex = 27;
            this.btnOk.Text = "确定";
            this.btnOk.UseVisualStyleBackColor = true;
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            this.errorProvider1.Icon = ((System.Drawing.Icon)(resources.GetObject("errorProvider1.Icon")));
            // 
            // labIneWallWidth
            // 
            this.labIneWallWidth.AutoSize = true;
            this.labIneWallWidth.Location = new System.Drawing.Point(320, 54);
            this.labIneWallWidth.Name = "labIneWallWidth";
            this.labIneWallWidth.Size = new System.Drawing.Size(11, 12);
            this.labIneWallWidth.TabIndex = 15;
            this.labIneWallWidth.Text = "0";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(227, 54);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(71, 12);
            this.label8.TabIndex = 14;
            this.label8.Text = "内墙墙厚(mm)";
            // 
            // labOutWallWidth
            // 
            this.labOutWallWidth.AutoSize = true;
            this.labOutWallWidth.Location = new System.Drawing.Point(320, 26);
            this.labOutWallWidth.Name = "labOutWallWidth";
            this.labOutWallWidth.Size = new System.Drawing.Size(11, 12);
            this.labOutWallWidth.TabIndex = 13;
            this.labOutWallWidth.Text = "0";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(227, 26);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(71, 12);
            this.label7.TabIndex = 12;
            this.label7.Text = "外墙墙厚(mm)";
            // 
            // btnExit
            // 
            this.btnExit.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnExit.Location = new System.Drawing.Point(210, 361);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(66, 23);
            this.btnExit.TabIndex = 28;
            this.btnExit.Text = "退出";
            this.btnExit.UseVisualStyleBackColor = true;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(32, 54);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(65, 12);
            this.label2.TabIndex = 14;
            this.label2.Text = "内墙名称：";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(32, 26);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(65, 12);
            this.label3.TabIndex = 15;
            this.label3.Text = "外墙名称：";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(199, 214);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 12;
            this.label1.Text = "墙结构定义:";
            // 
            // radIneStructuralWall
            // 
            this.radIneStructuralWall.AutoSize = true;
            this.radIneStructuralWall.Location = new System.Drawing.Point(31, 46);
            this.radIneStructuralWall.Name = "radIneStructuralWall";
            this.radIneStructuralWall.Size = new System.Drawing.Size(71, 16);
            this.radIneStructuralWall.TabIndex = 16;
            this.radIneStructuralWall.Text = "为结构墙";
            this.radIneStructuralWall.UseVisualStyleBackColor = true;
            // 
            // radIneBuildWall
            // 
            this.radIneBuildWall.AutoSize = true;
            this.radIneBuildWall.Checked = true;
            this.radIneBuildWall.Location = new System.Drawing.Point(31, 25);
            this.radIneBuildWall.Name = "radIneBuildWall";
            this.radIneBuildWall.Size = new System.Drawing.Size(71, 16);
            this.radIneBuildWall.TabIndex = 15;
            this.radIneBuildWall.TabStop = true;
            this.radIneBuildWall.Text = "为非结构墙";
            this.radIneBuildWall.UseVisualStyleBackColor = true;
            // 
            // radStructuralWall
            // 
            this.radStructuralWall.AutoSize = true;
            this.radStructuralWall.Location = new System.Drawing.Point(117, 44);
            this.radStructuralWall.Name = "radStructuralWall";
            this.radStructuralWall.Size = new System.Drawing.Size(71, 16);
            this.radStructuralWall.TabIndex = 14;
            this.radStructuralWall.Text = "为结构墙";
            this.radStructuralWall.UseVisualStyleBackColor = true;
            // 
            // radBuildWall
            // 
            this.radBuildWall.AutoSize = true;
            this.radBuildWall.Checked = true;
            this.radBuildWall.Location = new System.Drawing.Point(117, 23);
            this.radBuildWall.Name = "radBuildWall";
            this.radBuildWall.Size = new System.Drawing.Size(71, 16);
            this.radBuildWall.TabIndex = 13;
            this.radBuildWall.TabStop = true;
            this.radBuildWall.Text = "为非结构墙";
            this.radBuildWall.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.radBuildWall);
            this.groupBox2.Controls.Add(this.radStructuralWall);
            this.groupBox2.Controls.Add(this.radIneBuildWall);
            this.groupBox2.Controls.Add(this.radIneStructuralWall);
            this.groupBox2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.groupBox2.Location = new System.Drawing.Point(5, 112);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(332, 102);
            this.groupBox2.TabIndex = 29;
            this.groupBox2.TabStop = false;
            // 
            // GridBuildWallFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(350, 400);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.chkSplitByFloor);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.chkBLJX);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.btnOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Name = "GridBuildWallFrm";
            this.Tag = "通过网格绘制墙";
            this.Text = "根据网格线生成墙体";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion Windows 窗体设计器生成的代码

        #endregion Windows 窗体设计器生成的代码

        private AutoSizeComboBox cmbIneWall;

        private AutoSizeComboBox cmbOutWall;

        private CheckBox chkBLJX;

        private TextBox txtOutWallWidth;

        private Label label4;

        private GroupBox groupBox1;

        private CheckBox chkSplitByFloor;

        private GroupBox groupBox3;

        private Label labUnitMM4;

        private Label labUnitMM3;

        private TextBox tbTopOffset;

        private ComboBox cmbTopLevel;

        private TextBox tbBottomOffset;

        private ComboBox cmbBottomLevel;

        private Label lbTopOffset;

        private Label lbTopLevel;

        private Label lbBottomOffset;

        private Label lbBottomLevel;

        private Button btnOk;

        private ErrorProvider errorProvider1;

        private RadioButton radIneStructuralWall;

        private RadioButton radIneBuildWall;

        private RadioButton radStructuralWall;

        private RadioButton radBuildWall;

        private GroupBox groupBox2;
    }
}
