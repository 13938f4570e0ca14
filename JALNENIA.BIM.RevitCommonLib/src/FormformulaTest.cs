/*
 * Dialog that evaluates a formula set by the caller with NCalc and shows the result in the single
 * cell of its grid. When CalcFieldsList is set, each formula parameter is looked up by FieldName
 * in that list, and numeric fields are rounded to their PointNumber first. The name "value", in
 * any case, gets 123. CalcType only picks the wording of the unknown-field message.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using NCalc;
using System.Threading;
using System.Globalization;
using System.Runtime.CompilerServices;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 公式测试窗口
    /// </summary>
    public class FormformulaTest : Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button btntest;
        private System.Windows.Forms.Button btnCalcle;
        private LZSourceGrid lzgrid;

        /// <summary>
        /// Backs CalcFieldsList; the parameter handler reads this field directly.
        /// </summary>
        List<LZColumnDefine> gridColumnList;

        /// <summary>
        /// The getter is private, so callers can set the value but not read it back.
        /// </summary>
        public List<LZColumnDefine> CalcFieldsList
        {
            private get { return gridColumnList; }
            set { gridColumnList = value; }
        }

        string strFormulaInner;
        public string CalcFormula
        {
            private get { return strFormulaInner; }
            set { strFormulaInner = value; }
        }

        FieldType strCalcMethod;
        public FieldType CalcType
        {
            private get { return strCalcMethod; }
            set { strCalcMethod = value; }
        }

        int iSelDataType = 0;
        public int DataType
        {
            get { return iSelDataType; }
            set { iSelDataType = value; }
        }

        /// <summary>
        /// 默认构造函数
        /// </summary>
        public FormformulaTest()
        {
            InitializeComponent();
            System.Threading.Thread.CurrentThread.CurrentCulture = new CultureInfo("zh-Hans");
        }

        #region EVENT

        private void FormformulaTest_Load(object sender, EventArgs e)
        {
            // Builds cell [0, 0] before any test can write into it.
            InitSourceGridHead(lzgrid);
        }

        /// <summary>
        /// 保留小数点数
        /// </summary>
        private double GetValueByPointNum(double dvalue, int pointNum)
        {
            // A pointNum below 1 leaves the value unrounded. Math.Round rounds halves to even:
            // 0.125 with 2 digits gives 0.12. More than 15 digits throws.
            if (pointNum >= 1)
            {
                dvalue = Math.Round(dvalue, pointNum);
            }
            return dvalue;
        }

        /// <summary>
        /// 初始化表头样式定义:设置只读，标题蓝色显示
        /// </summary>
        private void InitSourceGridHead(LZSourceGrid grid)
        {
            // Creates the single column and row whose cell [0, 0] receives every test result.
            LZColoun col = grid.Columns.Add();
            col.ColumnName = "Text";
            col.DisplayName = "测试结果";
            grid.Rows.Insert(0);
            // The cell starts with no value, and each successful test replaces it.
            grid[0, 0] = new SourceGrid.Cells.Cell(null);
        }

        private void btntest_Click(object sender, EventArgs e)
        {
            TestCalcExpress();
        }

        /// <summary>
        /// 检查测试公式是否有问题
        /// </summary>
        public void TestCalcExpress()
        {
            // CalcFormula must be set by the caller, because there is no input box on this form.
            if (CalcFormula == null || CalcFormula.Trim() == "")
            {
                MessageBox.Show("请输入测试公式");
                return;
            }

            string strExpressTest = this.CalcFormula.Trim();
            Expression expr;

            // A null list means the formula is evaluated without a parameter handler.
            if (CalcFieldsList == null)
            {
                expr = new Expression(strExpressTest);

                try
                {
                    object o = expr.Evaluate();

                    lzgrid[0, 0].Value = o;
                }
                catch (Exception ex)
                {
                    // Parse and evaluation errors only show their message; the cell keeps the
                    // previous result.
                    MessageBox.Show(ex.Message);
                }
                return;
            }

            expr = new Expression(strExpressTest);

            expr.EvaluateParameter += delegate(string p_name, ParameterArgs p_args)
            {

                if (p_name.ToLower() == "value")
                {
                    p_args.Result = 123;
                    return;
                }
                // The match is exact and case-sensitive, and the first column with that FieldName
                // wins.
                LZColumnDefine colcalc = gridColumnList.Find(_col => _col.FieldName == p_name);
                if (colcalc != null)
                {
                    if (colcalc.ColumnDataType == FieldDataType.数字类型 || colcalc.ColumnDataType == FieldDataType.浮点类型)
                    {
                        // Numeric fields are rounded to the column's PointNum before they enter
                        // the expression.
                        p_args.Result = GetValueByPointNum(Convert.ToDouble(colcalc.FieldValue), colcalc.PointNumber);
                    }
                    else
                    {
                        // Non-numeric fields go in without rounding or conversion.
                        p_args.Result = colcalc.FieldValue;
                    }
                    return;
                }
                else
                {
                    // An unknown name only shows a message; no Result is set for it.
                    MessageBox.Show(CalcType == FieldType.CalcStatistics_Simple ? "简单计算，参与计算的字段名必须为“已选字段”名！" : "运算表达式中含不在候选字段中的字段名，请检查！");
                }
            };

            try
            {
                object oExpr = expr.Evaluate();

                lzgrid[0, 0].Value = oExpr;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void btnCalcle_Click(object sender, EventArgs e)
        {
            // Under ShowDialog, setting DialogResult closes the form.
            this.DialogResult = DialogResult.Cancel;
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.btntest = new System.Windows.Forms.Button();
            this.btnCalcle = new System.Windows.Forms.Button();
            this.lzgrid = new LZSourceGrid();
            this.SuspendLayout();
            // 
            // lzgrid
            // 
            this.lzgrid.Location = new System.Drawing.Point(12, 12);
            this.lzgrid.Name = "lzgrid";
            this.lzgrid.Size = new System.Drawing.Size(360, 120);
            // 
            // btntest
            // 
            this.btntest.Location = new System.Drawing.Point(216, 145);
            this.btntest.Name = "btntest";
            this.btntest.Size = new System.Drawing.Size(75, 23);
            this.btntest.Text = "测试";
            this.btntest.Click += new System.EventHandler(this.btntest_Click);
            // 
            // btnCalcle
            // 
            this.btnCalcle.Location = new System.Drawing.Point(297, 145);
            this.btnCalcle.Name = "btnCalcle";
            this.btnCalcle.Size = new System.Drawing.Size(75, 23);
            this.btnCalcle.Text = "取消";
            this.btnCalcle.Click += new System.EventHandler(this.btnCalcle_Click);
            // 
            // FormformulaTest
            // 
            this.ClientSize = new System.Drawing.Size(384, 180);
            this.Controls.Add(this.lzgrid);
            this.Controls.Add(this.btntest);
            this.Controls.Add(this.btnCalcle);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormformulaTest";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "公式测试";
            this.Load += new System.EventHandler(this.FormformulaTest_Load);
            this.ResumeLayout(false);
        }
    }
}
