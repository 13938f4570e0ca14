/*
 * Lets the user define a calculated column: a display name, a data type, a calc type, and a
 * formula written as text that ends in '#'. The three combo handlers rewrite a formula template
 * from the current data type, calc type and candidate field. CheckData cuts the expression before
 * the last '#' and collects the field definitions it names through GetCalcFiledsList. It then
 * evaluates the expression with NCalc, feeding field values through EvaluateParameter, and shows
 * the result as a sample. btnOK builds a new LZColumnDefine from the controls, publishes it
 * through CalcColumn and closes with DialogResult OK. The two constructors differ only in how the
 * two type combos are filled.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

using NCalc;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 自定义列公式添加窗口
    /// </summary>
    public class FormCalc : Form
    {
        /// <summary>
        /// Load copies CalcColumn into the controls and locks the candidate combo only when this is
        /// true; every constructor here sets it to false.
        /// </summary>
        private bool _bEdit;
        /// <summary>
        /// Stays false until Load has filled the candidate list, so SelectionChangeCommitted
        /// ignores changes before then.
        /// </summary>
        private bool _bCanUsedFieldSelectByUser;
        /// <summary>
        /// Set by CheckData: true only when the last check passed and the sample was evaluated.
        /// </summary>
        private bool _bDataChecked;

        /// <summary>
        /// Container for the tooltip, so Dispose releases the tooltip along with the form.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCalcle;
        private System.Windows.Forms.TextBox txtFieldName;
        private System.Windows.Forms.ComboBox comboBoxDataType;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox comboBoxCalcTypes;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox textBox_Formula;
        private System.Windows.Forms.Button btntest;
        private System.Windows.Forms.ComboBox comboBoxCanUsedField;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox textBoxSample;
        private System.Windows.Forms.ToolTip toolTipCalc;

        /// <summary>
        /// 默认构造函数
        /// </summary>
        public FormCalc()
        {
            // Must come first: it creates the combos filled below and attaches their
            // SelectedIndexChanged handlers, so the SelectedIndex assignments further down already
            // run those handlers.
            InitializeComponent();
            // SelectedIndex is later cast straight to FieldType and FieldDataType. GetNames lists
            // names in value order, so the index equals the value only while the values run 0, 1,
            // 2… without gaps.
            this.comboBoxDataType.Items.AddRange(Enum.GetNames(typeof(FieldDataType)));

            this.comboBoxCalcTypes.Items.AddRange(Enum.GetNames(typeof(FieldType)));
            // The data type is set first. Its handler then sees calc-type index -1, hits the
            // default case and writes nothing. The next line's calc-type handler writes the first
            // template.
            this.comboBoxDataType.SelectedIndex = 0;
            this.comboBoxCalcTypes.SelectedIndex = 0;

            _bEdit = false;

            _bCanUsedFieldSelectByUser = false;
        }
        /// <summary>
        /// 表格定义窗口调用：候选字段为该表格已定义的列。
        /// </summary>
        public FormCalc(LZTableDefine tableDefine) : this()
        {
            // Candidates include every column of the table. Load shows only those with ColumnType
            // value 0, but GetCalcFiledsList matches formula names against the whole list.
            SelColumnList = tableDefine.lzColDefineList;
        }
        /// <summary>
        /// Read by Load to fill the candidate combo and by GetCalcFiledsList to resolve names, so a
        /// null value can make either of them throw.
        /// </summary>
        public List<LZColumnDefine> SelColumnList { get; set; }
        /// <summary>
        /// 文本框初始字符串
        /// </summary>
        public LZColumnDefine CalcColumn { get; set; }

        /// <summary>
        /// The item order of dataTypes and calcTypes must match the enum values, because the same
        /// index casts apply.
        /// </summary>
        public FormCalc(string[] dataTypes, string[] calcTypes)
        {
            // Does not chain to the parameterless constructor, so the combos get the caller's
            // strings instead of enum names; everything else is the same.
            InitializeComponent();


            this.comboBoxDataType.Items.AddRange(dataTypes);
            this.comboBoxCalcTypes.Items.AddRange(calcTypes);

            // Index 0 needs both arrays to be non-empty, otherwise the assignment throws
            // ArgumentOutOfRangeException.
            this.comboBoxDataType.SelectedIndex = 0;
            this.comboBoxCalcTypes.SelectedIndex = 0;



            _bEdit = false;

            _bCanUsedFieldSelectByUser = false;
        }

        #region EVENT

        /// <summary>
        /// SelColumnList must be set before the form is shown, since it is enumerated here. Only
        /// columns whose ColumnType has value 0 become candidates.
        /// </summary>
        private void FormCalc_Load(object sender, EventArgs e)
        {
            // Cleared first so the combo holds only the current candidates, whatever it held
            // before.
            this.comboBoxCanUsedField.Items.Clear();
            foreach (LZColumnDefine col in SelColumnList)
            {
                if (col.ColumnType != 0) continue;
                // The combo shows DisplayName, and the template handlers put this text between the
                // brackets of the formula.
                this.comboBoxCanUsedField.Items.Add(col.DisplayName);
            }

            if (_bEdit)
            {
                // Edit mode needs CalcColumn to be set before the form is shown.
                this.txtFieldName.Text = CalcColumn.DisplayName;
                // On a drop-down list, setting Text selects the item with the same text, so the
                // member name from ToString only matches items filled from Enum.GetNames. Each
                // match also runs that combo's SelectedIndexChanged handler, which rewrites the
                // formula template.
                this.comboBoxDataType.Text = CalcColumn.ColumnDataType.ToString();
                this.comboBoxCalcTypes.Text = CalcColumn.ColumnType.ToString();
                // Written after both combos, since their handlers would otherwise replace the
                // stored formula with a template.
                this.textBox_Formula.Text = CalcColumn.Formula;

                // Locked so that no pick can rebuild the formula being edited.
                this.comboBoxCanUsedField.Enabled = false;
            }


            // From here on, a user pick in the candidate combo rebuilds the formula.
            _bCanUsedFieldSelectByUser = true;
        }

        private void btntest_Click(object sender, EventArgs e)
        {
            // false skips the duplicate-name check, so a test also runs for a name that already
            // exists; OK passes true.
            CheckData(false);
        }

        /// <summary>
        /// The expression is the text before the last '#'; anything after it is dropped. For
        /// "[长度]*2#" the expression is "[长度]*2". No '#' at all, or nothing before it, stops with a
        /// message.
        /// </summary>
        private void CheckData(bool fieldNameChecked)
        {
            // Cleared first so that every early return below leaves the form marked unchecked,
            // which btnOK reads.
            _bDataChecked = false;
            if (this.txtFieldName.Text.Trim() == "")
            {
                MessageBox.Show("新建的计算字段名字不可为空,请输入一个名称!");
                return;
            }
            // The name is looked up trimmed, the same form btnOK stores.
            if (fieldNameChecked && FormMain.IsFieldNameExist(this.txtFieldName.Text.Trim()))
            {
                MessageBox.Show("该字段名称已存在,请输入其他名称!");
                return;
            }

            int n = textBox_Formula.Text.LastIndexOf("#");
            if (n < 0)
            {
                MessageBox.Show("表达式的格式不正确，请检查！");
                return;
            }

            string strFormula = "";
            // n is 0 when '#' is the first character, as in the simple template "#", and that case
            // ends in the empty-input message.
            if (n > 0)
            {
                if ((FieldType)comboBoxCalcTypes.SelectedIndex == FieldType.CalcStatistics_Statistics)
                {
                    strFormula = textBox_Formula.Text.Substring(0, n).Trim();
                    // Replace is case-sensitive, so only all-capital SUM and AVG are rewritten,
                    // including where they sit inside longer names.
                    strFormula = strFormula.Replace("SUM", "Sum").Replace("AVG", "Avg");
                }
                else
                {
                    strFormula = textBox_Formula.Text.Substring(0, n).Trim();
                }
            }
            else
            {
                MessageBox.Show("表达式输入不能为空!");
                return;
            }

            // A null result sends evaluation down the first branch below; an empty but non-null
            // list still attaches the parameter handler.
            List<LZColumnDefine> calcFiledsList = GetCalcFiledsList(strFormula,
                (FieldType)comboBoxCalcTypes.SelectedIndex,
                SelColumnList);

            // A null list means the expression is evaluated with no parameter handler attached.
            Expression expr;

            if (calcFiledsList == null)
            {
                expr = new Expression(strFormula);

                object o;
                try
                {
                    // No parameter handler is attached on this path, so any [name] in the formula
                    // has no value and NCalc raises an error, which the catch shows.
                    o = expr.Evaluate();
                }
                catch (Exception ex)
                {
                    MessageBox.Show("表达式计算出错:" + ex.Message);
                    return;
                }

                // Convert.ToString turns a null result into an empty string.
                textBoxSample.Text = Convert.ToString(o);
                _bDataChecked = true;
                return;
            };

            expr = new Expression(strFormula);

            // A parameter named "value" in any case gets the sample number 123. Other names are
            // looked up by exact FieldName in the extracted list.
            expr.EvaluateParameter += delegate(string p_name, ParameterArgs p_args)
            {

                if (p_name.ToLower() == "value")
                {
                    p_args.Result = 123;
                    return;
                }

                // The match is exact and case-sensitive, and the first definition with that
                // FieldName wins.
                LZColumnDefine colcalc = calcFiledsList.Find(item => item.FieldName == p_name);
                if (colcalc == null)
                {
                    // When the name is not found, a message is shown and no Result is set for that
                    // parameter.
                    MessageBox.Show(((FieldType)comboBoxCalcTypes.SelectedIndex == FieldType.CalcStatistics_Simple) ?
                        "简单计算，参与计算的字段名必须为“已选字段”名！" : "运算表达式中含不在候选字段中的字段名，请检查！");
                    return;
                }
                else
                {
                    // Numeric types go in as double. A FieldValue that cannot be converted throws
                    // inside Evaluate and is reported by the catch below.
                    if (colcalc.ColumnDataType == FieldDataType.数字类型 || colcalc.ColumnDataType == FieldDataType.浮点类型)
                    {
                        p_args.Result = Convert.ToDouble(colcalc.FieldValue);
                    }
                    else
                    {
                        // Other types pass FieldValue through unchanged.
                        p_args.Result = colcalc.FieldValue;
                    }
                }
            };

            object oExpr;
            try
            {
                oExpr = expr.Evaluate();
            }
            catch (Exception ex)
            {
                MessageBox.Show("表达式计算出错:" + ex.Message);
                return;
            }

            // This text is what btnOK later checks for NaN and, for simple columns, stores as the
            // formula.
            textBoxSample.Text = Convert.ToString(oExpr);
            _bDataChecked = true;
        }

        /// <summary>
        /// 从列字段名中按文本框的字符串提取出候选字段定义集合
        /// </summary>
        private List<LZColumnDefine> GetCalcFiledsList(string strFormula, FieldType fieldtype, List<LZColumnDefine> canuseFieldList)
        {
            // Example: a statistics formula "求和#[长度]" with a field named 长度 becomes "求和#[（长度）]",
            // then "[（长度）]". Stripping the outer characters leaves "（长度）", which splits into "",
            // "长度", "". Simple-type or empty formulas return null straight away.
            string[] strFilterKeyWord = { "计数#", "求和#", "最大#", "最小#", "平均#" };

            if (strFormula == "" || fieldtype == FieldType.CalcStatistics_Simple) return null;

            //公式里的字段替换掉
            for (int i = 0; i < canuseFieldList.Count; i++)
            {
                // Replacement is plain substring matching. A field name contained in a longer one
                // is also wrapped inside it.
                strFormula = strFormula.Replace(canuseFieldList[i].FieldName, "（" + canuseFieldList[i].FieldName + "）");

            }

            // The bound 5 must stay equal to the length of strFilterKeyWord.
            for (int i = 0; i < 5; i++)
            {
                // Removes every occurrence of each prefix, wherever it stands, leaving only the
                // bracketed text around the wrapped names.
                strFormula = strFormula.Replace(strFilterKeyWord[i], "");
            }


            List<string> strArray = new List<string>();
            // Assumes one outer character on each side, such as the square brackets. A formula
            // shorter than two characters returns null.
            if (strFormula.Length < 2) return null;
            // Each field mention becomes a piece of its own, and the text between two mentions is
            // a piece too: "[（长度）]+[（宽度）]" gives "", "长度", "]+[", "宽度", "", and "]+[" matches no
            // field.
            strArray.AddRange(strFormula.Substring(1, strFormula.Length - 2).Split('（', '）'));

            List<LZColumnDefine> calcFieldList = new List<LZColumnDefine>();

            for (int i = 0; i < strArray.Count; i++)
            {
                string strVal = strArray[i].Trim();
                if (strVal == "") continue;

                // A '#' inside a piece separates the field name from its digit count.
                int n = strVal.IndexOf("#");

                // "长度#2" gives pointNum 2. A missing or unparsable digit count, or one outside
                // Int16 range, falls back to 1.
                int pointNum = 1;
                if (n >= 0)
                {
                    var fildString = strVal.Substring(0, n).Trim();
                    try
                    {
                        pointNum = Convert.ToInt16(strVal.Substring(n + 1).Trim());
                    }
                    catch
                    {
                        pointNum = 1;
                    }

                    strVal = fildString;

                    // A piece such as "#2", with no name before the '#', is skipped.
                    if (strVal == "") continue;
                }



                bool isCandidate = false;
                // Matching uses SelColumnList, not the canuseFieldList argument.
                for (int j = 0; j < SelColumnList.Count; j++)
                {
                    if (SelColumnList[j].FieldName == strVal)
                    {
                        LZColumnDefine colTemp = LZColumnDefine.Clone(SelColumnList[j]);
                        colTemp.PointNumber = pointNum;
                        // One entry is added per mention, so a field named twice appears twice.
                        calcFieldList.Add(colTemp);
                        isCandidate = true;
                        break;
                    }
                }
                // A single unmatched piece makes the whole result null, so the caller evaluates
                // without field parameters.
                if (!isCandidate) return null;//不是候选字段定义中的字段
            }

            // May be empty rather than null: "[]" leaves an empty inner string, its single piece
            // is skipped, and no field is added.
            return calcFieldList;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Because CalcColumn is replaced here, the FieldName copied a few lines below comes
            // from this newly constructed LZColumnDefine, not from a column assigned before the
            // form was shown.
            CalcColumn = new LZColumnDefine();


            LZColumnDefine calcColumn = new LZColumnDefine();
            calcColumn.FieldName = CalcColumn.FieldName;
            calcColumn.DisplayName = this.txtFieldName.Text.Trim();
            // Both casts rely on the combo order matching the enum values, as set up in the
            // constructors.
            calcColumn.ColumnDataType = (FieldDataType)(this.comboBoxDataType.SelectedIndex);
            calcColumn.ColumnType = (FieldType)comboBoxCalcTypes.SelectedIndex;

            //检查公式书写是否规范      
            string strFormula = "";
            // Simple columns store the sample result text as their formula; the other types store
            // the formula text itself.
            if (calcColumn.ColumnType == FieldType.CalcStatistics_Simple)
            {
                // Simple columns skip CheckData, so this is whatever the last test wrote, or empty
                // after a data-type change cleared it.
                strFormula = textBoxSample.Text.Trim();
            }
            else if (calcColumn.ColumnType == FieldType.CalcStatistics_Statistics || calcColumn.ColumnType == FieldType.CalcStatistics_Expression)
            {
                // ToUpper makes the NaN check case-insensitive.
                if (textBoxSample.Text.ToUpper().Contains("NAN"))
                {
                    MessageBox.Show("数据格式不足,数据未填完整!");
                    return;
                }

                // true adds the duplicate-name check. Any failure shows a message and leaves the
                // dialog open, with CalcColumn already replaced by the empty definition from the
                // start of this method.
                CheckData(true);
                if (!_bDataChecked) return;
                // The full text, '#' parts included, is stored, not the cut expression that was
                // evaluated.
                strFormula = textBox_Formula.Text;
            }
            // Calc types other than the three named above store an empty formula.
            calcColumn.Formula = strFormula;

            CalcColumn = calcColumn;

            // Setting DialogResult before Close is what the caller reads after ShowDialog.
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();

        }

        /// <summary>
        /// Rewrites the formula template and clears the sample whenever the data type changes. The
        /// bracket holds the candidate combo's current text, which is empty before a field is
        /// picked. Calc-type values outside the three cases leave the text unchanged.
        /// </summary>
        private void comboBoxDataType_SelectedIndexChanged(System.Object sender, System.EventArgs e)
        {
            switch ((FieldType)comboBoxCalcTypes.SelectedIndex)
            {
                case FieldType.CalcStatistics_Simple:

                    // For simple columns every data-type index gives the same bare "#", which
                    // CheckData turns into the empty-input message.
                    if (comboBoxDataType.SelectedIndex == 0)
                    {
                        textBox_Formula.Text = "#";
                        textBoxSample.Text = "";
                    }
                    else if (comboBoxDataType.SelectedIndex == 1)
                    {
                        textBox_Formula.Text = "#";
                        textBoxSample.Text = "";
                    }
                    else if (comboBoxDataType.SelectedIndex == 2)
                    {
                        textBox_Formula.Text = "#";
                        textBoxSample.Text = "";
                    }
                    else if (comboBoxDataType.SelectedIndex == 3)
                    {
                        textBox_Formula.Text = "#";
                        textBoxSample.Text = "";
                    }
                    break;
                case FieldType.CalcStatistics_Statistics:

                    if (comboBoxDataType.SelectedIndex == 0)
                    {
                        textBox_Formula.Text = "计数#" + "[" + comboBoxCanUsedField.Text + "]" + "#";
                        textBoxSample.Text = "";

                    }
                    else if (comboBoxDataType.SelectedIndex == 1)
                    {
                        textBox_Formula.Text = "求和#[" + comboBoxCanUsedField.Text + "]" + "#";
                        textBoxSample.Text = "";
                    }
                    else if (comboBoxDataType.SelectedIndex == 2)
                    {
                        textBox_Formula.Text = "平均#" + "[" + comboBoxCanUsedField.Text + "]" + "#";
                        textBoxSample.Text = "";
                    }
                    else if (comboBoxDataType.SelectedIndex == 3)
                    {
                        // Index 3 writes 求和 here and in the calc-type handler, but 最大 when a field
                        // is picked.
                        textBox_Formula.Text = "求和#" + "[" + comboBoxCanUsedField.Text + "]" + "#";
                        textBoxSample.Text = "";
                    }
                    break;
                case FieldType.CalcStatistics_Expression:
                    if (comboBoxDataType.SelectedIndex == 0)
                    {
                        textBox_Formula.Text = "#" + "[" + comboBoxCanUsedField.Text + "]" + "#";
                        textBoxSample.Text = "";
                    }
                    else if (comboBoxDataType.SelectedIndex == 1)
                    {
                        textBox_Formula.Text = "#" + "[" + comboBoxCanUsedField.Text + "]" + "#";
                        textBoxSample.Text = "";
                    }
                    else if (comboBoxDataType.SelectedIndex == 2)
                    {
                        textBox_Formula.Text = "#" + "[" + comboBoxCanUsedField.Text + "]" + "#";
                        textBoxSample.Text = "";
                    }
                    else if (comboBoxDataType.SelectedIndex == 3)
                    {
                        textBox_Formula.Text = "#" + "[" + comboBoxCanUsedField.Text + "]" + "#";
                        textBoxSample.Text = "";
                    }
                    break;
                default:
                    break;
            }
        }

        private void comboBoxCanUsedField_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Does nothing. Template rebuilding on a pick happens in SelectionChangeCommitted,
            // which only user picks raise.
            return;
        }

        /// <summary>
        /// Same templates as the data-type handler, but the sample result is kept.
        /// </summary>
        private void comboBoxCalcTypes_SelectedIndexChanged(object sender, EventArgs e)
        {
            switch ((FieldType)comboBoxCalcTypes.SelectedIndex)
            {
                case FieldType.CalcStatistics_Simple:

                    if (comboBoxDataType.SelectedIndex == 0)
                    {
                        textBox_Formula.Text = "#";

                    }
                    else if (comboBoxDataType.SelectedIndex == 1)
                    {
                        textBox_Formula.Text = "#";
                    }
                    else if (comboBoxDataType.SelectedIndex == 2)
                    {
                        textBox_Formula.Text = "#";
                    }
                    else if (comboBoxDataType.SelectedIndex == 3)
                    {
                        textBox_Formula.Text = "#";
                    }
                    break;

                case FieldType.CalcStatistics_Statistics:

                    if (comboBoxDataType.SelectedIndex == 0)
                    {
                        textBox_Formula.Text = "计数#" + "[" + comboBoxCanUsedField.Text + "]" + "#";
                    }
                    else if (comboBoxDataType.SelectedIndex == 1)
                    {
                        textBox_Formula.Text = "求和#" + "[" + comboBoxCanUsedField.Text + "]" + "#";
                    }
                    else if (comboBoxDataType.SelectedIndex == 2)
                    {
                        textBox_Formula.Text = "平均#" + "[" + comboBoxCanUsedField.Text + "]" + "#";
                    }
                    else if (comboBoxDataType.SelectedIndex == 3)
                    {
                        textBox_Formula.Text = "求和#" + "[" + comboBoxCanUsedField.Text + "]" + "#";
                    }
                    break;
                case FieldType.CalcStatistics_Expression:
                    if (comboBoxDataType.SelectedIndex == 0)
                    {
                        textBox_Formula.Text = "#" + "[" + comboBoxCanUsedField.Text + "]" + "#";
                    }
                    else if (comboBoxDataType.SelectedIndex == 1)
                    {
                        textBox_Formula.Text = "#" + "[" + comboBoxCanUsedField.Text + "]" + "#";
                    }
                    else if (comboBoxDataType.SelectedIndex == 2)
                    {
                        textBox_Formula.Text = "#" + "[" + comboBoxCanUsedField.Text + "]" + "#";
                    }
                    else if (comboBoxDataType.SelectedIndex == 3)
                    {
                        textBox_Formula.Text = "#" + "[" + comboBoxCanUsedField.Text + "]" + "#";
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Runs only for a user pick, not for programmatic changes. Simple types clear the formula;
        /// the other types rebuild it around the picked field.
        /// </summary>
        private void comboBoxCanUsedField_SelectionChangeCommitted(object sender, EventArgs e)
        {
            if (!_bCanUsedFieldSelectByUser) return;

            switch ((FieldType)comboBoxCalcTypes.SelectedIndex)
            {
                case FieldType.CalcStatistics_Simple:
                    if (comboBoxDataType.SelectedIndex == 0)
                    {
                        // Simple types clear the box to "" rather than "#". LastIndexOf then
                        // returns -1, so CheckData reports a format error until a '#' is typed.
                        textBox_Formula.Text = "";
                    }
                    else if (comboBoxDataType.SelectedIndex == 1)
                    {
                        textBox_Formula.Text = "";
                    }
                    else if (comboBoxDataType.SelectedIndex == 2)
                    {
                        textBox_Formula.Text = "";
                    }
                    else if (comboBoxDataType.SelectedIndex == 3)
                    {
                        textBox_Formula.Text = "";
                    }
                    break;
                case FieldType.CalcStatistics_Statistics:

                    if (comboBoxDataType.SelectedIndex == 0)
                    {
                        textBox_Formula.Text = "计数#" + "[" + comboBoxCanUsedField.Text + "]" + "#";
                    }
                    else if (comboBoxDataType.SelectedIndex == 1)
                    {
                        textBox_Formula.Text = "求和#" + "[" + comboBoxCanUsedField.Text + "]" + "#";
                    }
                    else if (comboBoxDataType.SelectedIndex == 2)
                    {
                        textBox_Formula.Text = "平均#" + "[" + comboBoxCanUsedField.Text + "]" + "#";
                    }
                    else if (comboBoxDataType.SelectedIndex == 3)
                    {
                        // Index 3 gives 最大 here, unlike the 求和 the two other handlers write for
                        // the same index.
                        textBox_Formula.Text = "最大#" + "[" + comboBoxCanUsedField.Text + "]" + "#";
                    }
                    break;
                case FieldType.CalcStatistics_Expression:
                    if (comboBoxDataType.SelectedIndex == 0)
                    {
                        textBox_Formula.Text = "#" + "[" + comboBoxCanUsedField.Text + "]" + "#";
                    }
                    else if (comboBoxDataType.SelectedIndex == 1)
                    {
                        textBox_Formula.Text = "#" + "[" + comboBoxCanUsedField.Text + "]" + "#";
                    }
                    else if (comboBoxDataType.SelectedIndex == 2)
                    {
                        textBox_Formula.Text = "#" + "[" + comboBoxCanUsedField.Text + "]" + "#";
                    }
                    else if (comboBoxDataType.SelectedIndex == 3)
                    {
                        textBox_Formula.Text = "#" + "[" + comboBoxCanUsedField.Text + "]" + "#";
                    }
                    break;
                default:
                    break;
            }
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

        /// <summary>
        /// Attaches the combo, button and Load handlers; the combo handlers fire as soon as the
        /// constructors set SelectedIndex.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCalcle = new System.Windows.Forms.Button();
            this.txtFieldName = new System.Windows.Forms.TextBox();
            this.comboBoxDataType = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.comboBoxCalcTypes = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.textBox_Formula = new System.Windows.Forms.TextBox();
            this.btntest = new System.Windows.Forms.Button();
            this.comboBoxCanUsedField = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.textBoxSample = new System.Windows.Forms.TextBox();
            this.toolTipCalc = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Text = "字段名称:";
            // 
            // txtFieldName
            // 
            this.txtFieldName.Location = new System.Drawing.Point(90, 12);
            this.txtFieldName.Name = "txtFieldName";
            this.txtFieldName.Size = new System.Drawing.Size(200, 21);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 45);
            this.label2.Name = "label2";
            this.label2.Text = "数据类型:";
            // 
            // comboBoxDataType
            // 
            this.comboBoxDataType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDataType.Location = new System.Drawing.Point(90, 42);
            this.comboBoxDataType.Name = "comboBoxDataType";
            this.comboBoxDataType.Size = new System.Drawing.Size(200, 20);
            this.comboBoxDataType.SelectedIndexChanged += new System.EventHandler(this.comboBoxDataType_SelectedIndexChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 75);
            this.label3.Name = "label3";
            this.label3.Text = "计算类型:";
            // 
            // comboBoxCalcTypes
            // 
            this.comboBoxCalcTypes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCalcTypes.Location = new System.Drawing.Point(90, 72);
            this.comboBoxCalcTypes.Name = "comboBoxCalcTypes";
            this.comboBoxCalcTypes.Size = new System.Drawing.Size(200, 20);
            this.comboBoxCalcTypes.SelectedIndexChanged += new System.EventHandler(this.comboBoxCalcTypes_SelectedIndexChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 105);
            this.label4.Name = "label4";
            this.label4.Text = "候选字段:";
            // 
            // comboBoxCanUsedField
            // 
            this.comboBoxCanUsedField.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCanUsedField.Location = new System.Drawing.Point(90, 102);
            this.comboBoxCanUsedField.Name = "comboBoxCanUsedField";
            this.comboBoxCanUsedField.Size = new System.Drawing.Size(200, 20);
            this.comboBoxCanUsedField.SelectedIndexChanged += new System.EventHandler(this.comboBoxCanUsedField_SelectedIndexChanged);
            this.comboBoxCanUsedField.SelectionChangeCommitted += new System.EventHandler(this.comboBoxCanUsedField_SelectionChangeCommitted);
            // 
            // textBox_Formula
            // 
            this.textBox_Formula.Location = new System.Drawing.Point(14, 132);
            this.textBox_Formula.Multiline = true;
            this.textBox_Formula.Name = "textBox_Formula";
            this.textBox_Formula.Size = new System.Drawing.Size(276, 60);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(12, 205);
            this.label5.Name = "label5";
            this.label5.Text = "计算结果:";
            // 
            // textBoxSample
            // 
            this.textBoxSample.Location = new System.Drawing.Point(90, 202);
            this.textBoxSample.Name = "textBoxSample";
            this.textBoxSample.ReadOnly = true;
            this.textBoxSample.Size = new System.Drawing.Size(200, 21);
            // 
            // btntest
            // 
            this.btntest.Location = new System.Drawing.Point(14, 240);
            this.btntest.Name = "btntest";
            this.btntest.Size = new System.Drawing.Size(75, 23);
            this.btntest.Text = "测试";
            this.btntest.Click += new System.EventHandler(this.btntest_Click);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(134, 240);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.Text = "确定";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCalcle
            // 
            this.btnCalcle.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCalcle.Location = new System.Drawing.Point(215, 240);
            this.btnCalcle.Name = "btnCalcle";
            this.btnCalcle.Size = new System.Drawing.Size(75, 23);
            this.btnCalcle.Text = "取消";
            // 
            // FormCalc
            // 
            this.CancelButton = this.btnCalcle;
            this.ClientSize = new System.Drawing.Size(304, 277);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtFieldName);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.comboBoxDataType);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.comboBoxCalcTypes);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.comboBoxCanUsedField);
            this.Controls.Add(this.textBox_Formula);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.textBoxSample);
            this.Controls.Add(this.btntest);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCalcle);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormCalc";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "计算列";
            this.Load += new System.EventHandler(this.FormCalc_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
