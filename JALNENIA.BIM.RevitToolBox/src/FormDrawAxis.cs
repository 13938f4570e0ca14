/*
 * A dialog for laying out a Revit grid network. Spacing rows are typed into four side tables (up,
 * down, left, right) and drawn as a preview in the axLzDrawControl view. When OK is pressed they
 * are turned into axis data. CurrentVisible records which side table is active: the side radio
 * buttons and the *Stick_Click handlers set it, and the delete button and the common-data list act
 * on the table it names. Cell edits and keystrokes in the distance and angle boxes lead to
 * tbDisChange, which refreshes the preview. Load fills the grid type combo and restores saved box
 * values, and OK builds viewAxisLineData and then saves those values again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using System.Data.SqlClient;
using System.Text;
using System.Security.Cryptography;

using Autodesk.Revit;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.DB.Events;

using AxLzAutoDxfLib;
using JALNENIA.BIM.RevitCommonLib;



namespace JALNENIA.BIM.RevitToolBox
{
    public partial class FormDrawAxis : RevitToolFormBase
    {
        //轴网1 设置轴网线画的精度
        private const double presion = 1e-06;
        //轴网1 画轴网界面的固定属性GCZS，
        private const float viewGene = 100f;
        private const float updownAngel = 90;
        private const float defaultAngel = 90;
        private const float middleGene = 80f;
        private const float sideGene = -0.1f;
        private const float axisGene = 1.1f;
        private AxLzAutoDxf axLzDrawControl;
        private float radioUpDown, radioLeftRight;
        private float angelSin, angelCos;
        /// <summary>
        /// Names the side table that btnDel_Click and listCommonData_Click act on. It starts as
        /// UpDataGridView, the enum's first member, until a side radio button or a *Stick_Click
        /// handler sets it.
        /// </summary>
        private VisibleDatagridView CurrentVisible;
        private enum VisibleDatagridView
        {
            UpDataGridView,
            DownDataGridView,
            LeftDataGridview,
            RightDataGridView
        }
        private string defaultStartCloumn, defaultStartRow; // 轴网1 起始轴网线编号

        private bool isValidating = false;//是否执行的验证事件

        //轴网1 插入点的属性
        private StringBuilder UpCommonData = new StringBuilder();
        /// <summary>
        /// listCommonData_Click joins the four side buffers with commas in the order up, down,
        /// left, right, and picks from the joined list by the list box selection.
        /// </summary>
        private StringBuilder DownCommonData = new StringBuilder();
        private StringBuilder LeftCommonData = new StringBuilder();
        private StringBuilder RightCommonData = new StringBuilder();

        //底层返回
        public AxisLineData viewAxisLineData;//生成dwg格式的轴网数据
        /// <summary>
        /// Gives access to the active document, which supplies the grid types, and to the user name
        /// and document title that SaveFormUIValue and LoadFormUIValue pass on.
        /// </summary>
        private readonly ExternalCommandData commandData;
        /// <summary>
        /// Raised by btnDel_Click just before a row is removed from a side table.
        /// </summary>
        private bool isRealDelRows;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox grbAll;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.RadioButton radRight;
        private System.Windows.Forms.RadioButton radLeft;
        private System.Windows.Forms.RadioButton radDown;
        private System.Windows.Forms.RadioButton radUp;
        private System.Windows.Forms.Label lbRow;
        private System.Windows.Forms.Label lbLine;
        private System.Windows.Forms.Label lbStartAxis;
        private System.Windows.Forms.TextBox tbAngel;
        private System.Windows.Forms.Label lbAngel;
        private System.Windows.Forms.TextBox tbRowMark;
        private System.Windows.Forms.TextBox tbCloumnMark;
        private System.Windows.Forms.ListBox listCommonData;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label lbAllSize;
        private System.Windows.Forms.Label lbWidthValue;
        private System.Windows.Forms.Label lbHeight;
        private System.Windows.Forms.Label lbHeightValue;
        private System.Windows.Forms.ToolStripPanel BottomToolStripPanel;
        private System.Windows.Forms.ToolStripPanel TopToolStripPanel;
        private System.Windows.Forms.ToolStripPanel RightToolStripPanel;
        private System.Windows.Forms.ToolStripPanel LeftToolStripPanel;
        private System.Windows.Forms.ToolStripContentPanel ContentPanel;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.Button btnDel;
        private System.Windows.Forms.Label lbKeyEnter;
        private System.Windows.Forms.TextBox tbDistance;
        private LzDataGridView dataGridViewUp;
        private LzDataGridView dataGridViewDown;
        private LzDataGridView dataGridViewRight;
        private LzDataGridView dataGridViewLeft;
        private System.Windows.Forms.Button btnResume;
        private System.Windows.Forms.TextBox tbInsertAngel;
        private System.Windows.Forms.Label lbInsertAngel;
        private System.Windows.Forms.Label lbGridType;
        private AutoSizeComboBox autoCmbGridType;
        private System.Windows.Forms.Panel panelOCX;

        /// <summary>
        /// 表示轴标工具提取自RST族数据--选在下列编号的标注
        /// </summary>
        public List<string> cloumnLable { get; private set; }
        /// <summary>
        /// 表示轴标工具提取自RST族数据--选在下列编号的标注
        /// </summary>
        public List<string> rowLable { get; private set; }

        /// <summary>
        /// SelectedItem is null when SetCmbGridTypes found no grid types and left the combo without
        /// a data source. Casting null to GridType then returns null.
        /// </summary>
        public GridType GridType
        { get { return (GridType)autoCmbGridType.SelectedItem; } }

        public System.Data.DataTable DtKanJianDataSource { get; set; }
        public System.Data.DataTable DtJinshenDataSource { get; set; }
        /// <summary>
        /// Stores the document access and the start row and column labels; InitializeComponent runs
        /// only after that.
        /// </summary>
        public FormDrawAxis(ExternalCommandData commandData, string startRowLable, string startColumnLable)
        {
            //生成轴网线底层
            this.commandData = commandData;
            defaultStartRow = startRowLable;
            defaultStartCloumn = startColumnLable;
            this.InitializeComponent();
        }
        /// <summary>
        /// Once attached to a grid's DataError event, an empty handler keeps DataGridView from
        /// showing its default error dialog, so a conversion error in that table passes without a
        /// message. The four side handlers behave alike.
        /// </summary>
        private void dataGridViewRight_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            
        }
        private void dataGridViewLeft_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            
        }
        private void dataGridViewDown_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            
        }
        private void dataGridViewUp_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            
        }
        /// <summary>
        /// The guard only applies when the table has more than one row. It looks at the row just
        /// above the last one: if that row's first cell is DBNull, or both cells hold the dash
        /// placeholder, the method returns and CurrentVisible stays as it was. The DBNull test
        /// comes first, so the string casts only see non-DBNull values. Otherwise the angle is
        /// reset to "90", the table's combo cells are set up for this side, the preview is
        /// recomputed, and editing starts in the current cell.
        /// </summary>
        private void UpStick_Click(object sender, EventArgs e)
        {
            if (this.dataGridViewUp.RowCount > 1)
            {
                if (this.dataGridViewUp.Rows[this.dataGridViewUp.Rows.Count - 2].Cells[0].Value == DBNull.Value ||
                    ((string)this.dataGridViewUp.Rows[this.dataGridViewUp.Rows.Count - 2].Cells[0].Value == "---------" &&
                    (string)this.dataGridViewUp.Rows[this.dataGridViewUp.Rows.Count - 2].Cells[1].Value == "---------"))
                {
                    return;
                }
            }

            this.CurrentVisible = VisibleDatagridView.UpDataGridView;//当前轴网设置面板
            this.tbAngel.Text = "90";
            this.SetDataGridViewCoBox(this.dataGridViewUp, this.CurrentVisible);
            this.ReNewViewData();
            this.dataGridViewUp.BeginEdit(false);
        }
        private void DownStick_Click(object sender, EventArgs e)
        {
            // Same guard and steps as UpStick_Click, applied to the down table.
            if (this.dataGridViewDown.RowCount > 1)
            {
                if (this.dataGridViewDown.Rows[dataGridViewDown.Rows.Count - 2].Cells[0].Value == DBNull.Value ||
                    ((string)this.dataGridViewDown.Rows[this.dataGridViewDown.Rows.Count - 2].Cells[0].Value == "---------" &&
                    (string)this.dataGridViewDown.Rows[this.dataGridViewDown.Rows.Count - 2].Cells[1].Value == "---------"))
                {
                    return;
                }
            }
            this.CurrentVisible = VisibleDatagridView.DownDataGridView;//当前轴网设置面板
            this.tbAngel.Text = "90";
            this.SetDataGridViewCoBox(this.dataGridViewDown, this.CurrentVisible);
            this.ReNewViewData();
            this.dataGridViewDown.BeginEdit(false);
        }
        private void LeftStick_Click(object sender, EventArgs e)
        {
            // Same guard and steps as UpStick_Click, applied to the left table.
            if (this.dataGridViewLeft.RowCount > 1)
            {
                if (this.dataGridViewLeft.Rows[dataGridViewLeft.Rows.Count - 2].Cells[0].Value == DBNull.Value ||
                    ((string)this.dataGridViewLeft.Rows[this.dataGridViewLeft.Rows.Count - 2].Cells[0].Value == "---------" &&
                    (string)this.dataGridViewLeft.Rows[this.dataGridViewLeft.Rows.Count - 2].Cells[1].Value == "---------"))
                {
                    return;
                }
            }

            this.CurrentVisible = VisibleDatagridView.LeftDataGridview;//当前轴网设置面板
            this.tbAngel.Text = "90";
            this.SetDataGridViewCoBox(this.dataGridViewLeft, this.CurrentVisible);
            this.ReNewViewData();
            this.dataGridViewLeft.BeginEdit(false);
        }
        private void RightStick_Click(object sender, EventArgs e)
        {
            // Same guard and steps as UpStick_Click, applied to the right table.
            if (this.dataGridViewRight.RowCount > 1)
            {
                if (this.dataGridViewRight.Rows[dataGridViewRight.Rows.Count - 2].Cells[0].Value == DBNull.Value ||
                    ((string)this.dataGridViewRight.Rows[this.dataGridViewRight.Rows.Count - 2].Cells[0].Value == "---------" &&
                    (string)this.dataGridViewRight.Rows[this.dataGridViewRight.Rows.Count - 2].Cells[1].Value == "---------"))
                {
                    return;
                }
            }
            this.CurrentVisible = VisibleDatagridView.RightDataGridView;
            this.tbAngel.Text = "90";
            this.SetDataGridViewCoBox(this.dataGridViewRight, this.CurrentVisible);
            this.ReNewViewData();
            this.dataGridViewRight.BeginEdit(false);
        }

        private void FormDrawAxis_Load(object sender, EventArgs e)
        {
            // SetCmbGridTypes runs first so the grid type combo is filled before the saved box
            // values are read back.
            SetCmbGridTypes();
            LoadFormUIValue();

            // This replaces any angle that LoadFormUIValue restored, so the dialog always opens
            // with an angle of 90.
            this.tbAngel.Text = "90";
            axLzDrawControl.DragMode = ControlDragMode.lzNoClick;
            axLzDrawControl.AutoRedraw = true;
            axLzDrawControl.axlzView1 = false;
            axLzDrawControl.BkColor16 = 255;
            axLzDrawControl.PenColor16 = 15;
            axLzDrawControl.DragShowMode = false;
        }

        private void btnDel_Click(object sender, EventArgs e)
        {
            // Acts only on the table named by CurrentVisible. Nothing happens when there is no
            // current row or when both cells of that row are DBNull (IsEmptyRow). Otherwise
            // isRealDelRows is raised, the row is removed, and the preview is refreshed through
            // DataGridViewToComData and ReNewViewData.
            switch (this.CurrentVisible)
            {
                case VisibleDatagridView.UpDataGridView:
                    if (this.dataGridViewUp.CurrentRow == null
                        || IsEmptyRow(this.dataGridViewUp, this.dataGridViewUp.CurrentRow.Index))
                    {
                        return;
                    }
                    this.isRealDelRows = true;
                    this.dataGridViewUp.Rows.Remove(this.dataGridViewUp.CurrentRow);
                    this.DataGridViewToComData(this.dataGridViewUp);
                    this.ReNewViewData();
                    break;
                case VisibleDatagridView.DownDataGridView:
                    if (this.dataGridViewDown.CurrentRow == null
                        || IsEmptyRow(this.dataGridViewDown, this.dataGridViewDown.CurrentRow.Index))
                    {
                        return;
                    }
                    this.isRealDelRows = true;
                    this.dataGridViewDown.Rows.Remove(this.dataGridViewDown.CurrentRow);
                    this.DataGridViewToComData(this.dataGridViewDown);
                    this.ReNewViewData();
                    break;
                case VisibleDatagridView.LeftDataGridview:
                    if (this.dataGridViewLeft.CurrentRow == null
                        || IsEmptyRow(this.dataGridViewLeft, this.dataGridViewLeft.CurrentRow.Index))
                    {
                        return;
                    }
                    this.isRealDelRows = true;
                    this.dataGridViewLeft.Rows.Remove(this.dataGridViewLeft.CurrentRow);
                    this.DataGridViewToComData(this.dataGridViewLeft);
                    this.ReNewViewData();
                    break;
                case VisibleDatagridView.RightDataGridView:
                    if (this.dataGridViewRight.CurrentRow == null
                        || IsEmptyRow(this.dataGridViewRight, this.dataGridViewRight.CurrentRow.Index))
                    {
                        return;
                    }
                    this.isRealDelRows = true;
                    this.dataGridViewRight.Rows.Remove(this.dataGridViewRight.CurrentRow);
                    this.DataGridViewToComData(this.dataGridViewRight);
                    this.ReNewViewData();
                    break;
                default:
                    break;
            }
        }

        //轴网1
        private void listCommonData_Click(object sender, EventArgs e)
        {
            // With no list item selected (SelectedIndex -1), the click does nothing.
            if (this.listCommonData.SelectedIndex <= -1)
            {
                return;
            }
            // The four named entries copy a side's whole buffer into that side's current cell. Any
            // other entry is treated as one value taken from this joined list.
            StringBuilder commonData = new StringBuilder().Append(UpCommonData).Append(",").Append(DownCommonData).Append(",")
                .Append(LeftCommonData).Append(",").Append(RightCommonData);
            switch (this.listCommonData.SelectedItem.ToString())
            {
                case "上侧轴网常用数据":
                    this.dataGridViewUp.CurrentCell.Value = UpCommonData.ToString();
                    break;
                case "下侧轴网常用数据":
                    this.dataGridViewDown.CurrentCell.Value = DownCommonData.ToString();
                    break;
                case "左侧轴网常用数据":
                    this.dataGridViewLeft.CurrentCell.Value = LeftCommonData.ToString();
                    break;
                case "右侧轴网常用数据":
                    this.dataGridViewRight.CurrentCell.Value = RightCommonData.ToString();
                    break;
                default:
                    StringBuilder newCommonData;
                    // One leading comma is dropped, which happens when the upper side's data is
                    // empty. Empty fields further on are dropped by the split below, so they do
                    // not move later indexes.
                    if (commonData[0].Equals(','))
                    {
                        newCommonData = commonData.Remove(0, 1);
                    }
                    else
                    {
                        newCommonData = commonData;
                    }
                    char[] splitChar = { ',' };
                    // Example: up "", down "3000,6000", left "" and right "4500" join to
                    // ",3000,6000,,4500". The leading comma is removed and the split gives
                    // ["3000","6000","4500"], so SelectedIndex 2 picks "4500", which Transform
                    // converts before it is written.
                    string[] strArr = newCommonData.ToString().Split(splitChar, StringSplitOptions.RemoveEmptyEntries);
                    switch (CurrentVisible)
                    {
                        case VisibleDatagridView.DownDataGridView:
                            if (strArr.Length > 0)
                            {
                                // The row just above the last row of the active table is made
                                // current first, and the value goes into its second column.
                                // Nothing is written when the joined list is empty.
                                this.dataGridViewDown.CurrentCell =
                                    this.dataGridViewDown.Rows[dataGridViewDown.Rows.Count - 2].Cells[1];
                                this.dataGridViewDown.CurrentCell.Value =
                                    this.Transform(strArr[this.listCommonData.SelectedIndex]).ToString();
                                
                            }
                            break;
                        case VisibleDatagridView.UpDataGridView:
                            if (strArr.Length > 0)
                            {
                                this.dataGridViewUp.CurrentCell =
                                    this.dataGridViewUp.Rows[dataGridViewUp.Rows.Count - 2].Cells[1];
                                this.dataGridViewUp.CurrentCell.Value =
                                    this.Transform(strArr[this.listCommonData.SelectedIndex]).ToString();
                                
                            }
                            break;
                        case VisibleDatagridView.LeftDataGridview:
                            if (strArr.Length > 0)
                            {
                                this.dataGridViewLeft.CurrentCell =
                                    this.dataGridViewLeft.Rows[dataGridViewLeft.Rows.Count - 2].Cells[1];
                                this.dataGridViewLeft.CurrentCell.Value =
                                    this.Transform(strArr[this.listCommonData.SelectedIndex]).ToString();
                            }
                            break;
                        case VisibleDatagridView.RightDataGridView:
                            if (strArr.Length > 0)
                            {
                                this.dataGridViewRight.CurrentCell =
                                    this.dataGridViewRight.Rows[dataGridViewRight.Rows.Count - 2].Cells[1];
                                this.dataGridViewRight.CurrentCell.Value =
                                    this.Transform(strArr[this.listCommonData.SelectedIndex]).ToString();
                            }
                            break;
                        default:
                            return;
                    }
                    break;
            }
            // Clears the preview's selection after a value has been written. The inner default
            // branch returns before reaching this.
            this.axLzDrawControl.Selected = false;
        }

        //轴网1
        private void dataGridViewUp_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // After any cell edit in a side table, the preview is refreshed through
            // DataGridViewToComData.
            this.DataGridViewToComData(this.dataGridViewUp);
        }
        //轴网1
        private void dataGridViewDown_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            this.DataGridViewToComData(this.dataGridViewDown);
        }
        //轴网1
        private void dataGridViewLeft_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            this.DataGridViewToComData(this.dataGridViewLeft);
        }
        //轴网1  数据输入
        private void dataGridViewRight_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            this.DataGridViewToComData(this.dataGridViewRight);
        }

        private void radUp_Click(object sender, EventArgs e)
        {
            // Switching to the up table resets the angle to "90" and turns a blank insert angle
            // into "0".
            this.tbAngel.Text = "90";
            this.tbInsertAngel.Text = tbInsertAngel.Text.Trim().Length > 0 ? tbInsertAngel.Text : "0";
            this.dataGridViewUp.Visible = true;
            this.CurrentVisible = VisibleDatagridView.UpDataGridView;
            // A table with a single row first goes through UpStick_Click. Then the row just above
            // the last is made current, scrolled into view, and brought in front of the other
            // tables before tbDisChange refreshes the preview.
            if (this.dataGridViewUp.RowCount == 1)
            {
                UpStick_Click(null, null);
            }
            this.SetCurrentRowsValue(this.dataGridViewUp, this.dataGridViewUp.Rows.Count - 2);
            this.dataGridViewUp.FirstDisplayedScrollingRowIndex = this.dataGridViewUp.Rows.Count - 2;
            this.dataGridViewUp.BringToFront();
            this.tbDisChange();
        }
        private void radDown_Click(object sender, EventArgs e)
        {
            // Same steps as radUp_Click for the down table, except that tbDisChange runs before
            // the scroll and BringToFront.
            this.tbAngel.Text = "90";
            this.tbInsertAngel.Text = tbInsertAngel.Text.Trim().Length > 0 ? tbInsertAngel.Text : "0";
            this.dataGridViewDown.Visible = true;
            this.CurrentVisible = VisibleDatagridView.DownDataGridView;
            if (this.dataGridViewDown.RowCount == 1)
            {
                DownStick_Click(null, null);
            }
            this.SetCurrentRowsValue(this.dataGridViewDown, dataGridViewDown.Rows.Count - 2);
            this.tbDisChange();
            this.dataGridViewDown.FirstDisplayedScrollingRowIndex = this.dataGridViewDown.Rows.Count - 2;
            this.dataGridViewDown.BringToFront();
        }

        private void radLeft_Click(object sender, EventArgs e)
        {
            // Same steps as radUp_Click for the left table; tbDisChange again runs before the
            // scroll and BringToFront.
            this.tbAngel.Text = "90";
            this.tbInsertAngel.Text = tbInsertAngel.Text.Trim().Length > 0 ? tbInsertAngel.Text : "0";
            this.dataGridViewLeft.Visible = true;
            this.CurrentVisible = VisibleDatagridView.LeftDataGridview;
            if (this.dataGridViewLeft.RowCount == 1)
            {
                LeftStick_Click(null, null);
            }
            this.SetCurrentRowsValue(this.dataGridViewLeft, this.dataGridViewLeft.Rows.Count - 2);
            this.tbDisChange();
            this.dataGridViewLeft.FirstDisplayedScrollingRowIndex = this.dataGridViewLeft.Rows.Count - 2;
            this.dataGridViewLeft.BringToFront();
        }

        private void radRight_Click(object sender, EventArgs e)
        {
            // Same steps and order as radUp_Click, for the right table.
            this.tbAngel.Text = "90";
            this.tbInsertAngel.Text = tbInsertAngel.Text.Trim().Length > 0 ? tbInsertAngel.Text : "0";
            this.dataGridViewRight.Visible = true;
            this.CurrentVisible = VisibleDatagridView.RightDataGridView;
            if (this.dataGridViewRight.RowCount == 1)
            {
                RightStick_Click(null, null);
            }
            this.SetCurrentRowsValue(this.dataGridViewRight, this.dataGridViewRight.Rows.Count - 2);
            this.dataGridViewRight.FirstDisplayedScrollingRowIndex = this.dataGridViewRight.Rows.Count - 2;
            this.dataGridViewRight.BringToFront();
            this.tbDisChange();
        }

        private void tbDistance_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter moves focus to OK. Enter is not in the allowed set below, so it is also marked
            // handled and adds no character.
            if (e.KeyChar == '\r')
            {
                this.btnOK.Focus();
            }

            // Only digits, backspace, '-' and '.' reach the box.
            if (!((e.KeyChar >= '0' && e.KeyChar <= '9') || (e.KeyChar == '\b') || e.KeyChar == '-' || e.KeyChar == '.'))
            {
                e.Handled = true;
            }
        }

        private void tbDistance_KeyUp(object sender, KeyEventArgs e)
        {
            // KeyUp fires after the typed character is already in the text, so tbDisChange sees
            // the new value.
            this.tbDisChange();
        }

        //轴网1
        private void tbAngel_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                this.btnOK.Focus();
            }
            // Only digits and backspace pass, so the angle box accepts whole numbers.
            if (!((e.KeyChar >= '0' && e.KeyChar <= '9') || (e.KeyChar == '\b')))
            {
                e.Handled = true;
            }

            if (System.Convert.ToInt32(e.KeyChar) == 46 && tbAngel.Text.IndexOf('.') > 0)
            {
                e.Handled = true;
            }
        }
        //轴网1
        private void tbAngel_KeyUp(object sender, KeyEventArgs e)
        {
            this.tbDisChange();
        }
        private void tbAngel_Leave(object sender, EventArgs e)
        {
            // A blank box becomes "0" when focus leaves, so later reads always get a number
            // string.
            var angel = this.tbAngel.Text.Length == 0 ? "0" : this.tbAngel.Text;
            this.tbAngel.Text = angel;
        }//轴网1
        private void tbRowMark_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                this.btnOK.Focus();
            }
        }

        private void tbRowMark_Leave(object sender, EventArgs e)
        {
            // A non-blank value that differs from the first entry of rowLable is rejected with a
            // message and replaced by that entry; clearing the box is allowed. rowLable must hold
            // at least one entry when this runs.
            if (this.tbRowMark.Text.Trim() != "" && this.tbRowMark.Text != this.rowLable[0])
            {
                MessageBox.Show("横轴网起始轴网编号已设置，请使用分隔符进行分割\r\n参考格式：" + this.tbRowMark.Text + ".,,,.后可书写其他编号内容");
                this.tbRowMark.Text = this.rowLable[0];
            }
        }

        private void tbCloumnMark_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                this.btnOK.Focus();
            }
        }

        private void tbCloumnMark_Leave(object sender, EventArgs e)
        {
            // Same rule as tbRowMark_Leave, checked against the first entry of cloumnLable.
            if (this.tbCloumnMark.Text.Trim() != "" && this.tbCloumnMark.Text != this.cloumnLable[0])
            {
                MessageBox.Show("竖轴网起始轴网编号已设置，请使用分隔符进行分割\r\n参考格式：" + this.tbCloumnMark.Text + ",.,,,后可书写其他编号内容");
                this.tbCloumnMark.Text = this.cloumnLable[0];
            }
        }

        private void axLzDrawControl_SizeChanged(object sender, EventArgs e)
        {
            // After a resize, the preview data is recomputed before the view is repainted.
            this.ReNewViewData();
            this.BrushLzView();
        }

        private void tbDistance_Leave(object sender, EventArgs e)
        {
            // A blank distance becomes "0" when focus leaves.
            var distance = this.tbDistance.Text.Length == 0 ? "0" : this.tbDistance.Text;
            this.tbDistance.Text = distance;
        }


        //轴网1    
        private void tbInsertAngel_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                this.btnOK.Focus();
            }
            // KeyPress fires before the character is added to the text, so tbDisChange here still
            // sees the old value; tbInsertAngel_KeyUp refreshes again with the new one.
            if ((e.KeyChar >= '0' && e.KeyChar <= '9') || (e.KeyChar == '\b'))
            {
                this.tbDisChange();
            }
            else
            {
                e.Handled = true;
            }
        }

        private void tbInsertAngel_KeyUp(object sender, KeyEventArgs e)
        {
            this.tbDisChange();
        }

        private void tbInsertAngel_Leave(object sender, EventArgs e)
        {
            // A blank insert angle becomes "0", and the preview is refreshed with it.
            var insertAngel = this.tbInsertAngel.Text.Length == 0 ? "0" : this.tbInsertAngel.Text;
            this.tbInsertAngel.Text = insertAngel;
            this.tbDisChange();
        }

        private void dataGridViewDown_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
        {

        }

        //after 针对lz视图对应的数据
        private void btnOK_Click(object sender, EventArgs e)
        {
            // SetRvtGridsSelfData runs before GetAxisData builds viewAxisLineData, and the box
            // values are saved only afterwards.
            SetRvtGridsSelfData();
            viewAxisLineData = GetAxisData();
            this.SaveFormUIValue();
        }

        private void SetCmbGridTypes()
        {
            // Items are shown by Name and matched by Id, and DataNamesMapping gives the Name and
            // GridLineRadius columns their captions.
            autoCmbGridType.DisplayName = "Name";
            autoCmbGridType.SelectedMatchingPropertyName = "Id";
            autoCmbGridType.DataNamesMapping.Add(new Tuple<string, string>("Name", "类型名称"));
            autoCmbGridType.DataNamesMapping.Add(new Tuple<string, string>("GridLineRadius", "轴网线半径"));
            var gridcol = commandData.Application.ActiveUIDocument.Document.GetGridTypes();
            // When the document yields no grid types, the combo keeps no data source and no
            // selection. Otherwise the first type is selected.
            if (gridcol == null || gridcol.FirstOrDefault() == null)
                return;
            autoCmbGridType.DataSource = gridcol;
            autoCmbGridType.SelectedIndex = 0;
        }

        /// <summary>
        /// dataGridView数据转换为表存储数据；
        /// </summary>
        /// <param name="dataGridView">DataGridView控件；</param>

        private void DataGridViewToComData(DataGridView dataGridView)
        {
            // Every side table is handled alike: the body only calls tbDisChange, so the grid
            // passed in does not change the result.
            this.tbDisChange();
        }

        /// <summary>
        /// lz视图数据刷新；
        /// </summary>
        /// <param name="AxisLineData">表格数据；</param>

        private void DrawAxisInLZ(ref AxisLineData AxisLineData)
        {
            // Resets the angle to defaultAngel (90) and the insert angle to "0", then refreshes
            // the grid settings with SetRvtGridsSelfData. After that, DataGirdViewToView loads the
            // given data into the tables and the preview. The ref argument is not reassigned here.
            this.tbAngel.Text = defaultAngel.ToString();
            this.tbInsertAngel.Text = "0"; //角度始终为零
            SetRvtGridsSelfData();
            DataGirdViewToView(AxisLineData);
        }

        private void SaveFormUIValue()
        {
            // Writes the same five entries that LoadFormUIValue reads, so the two lists have to
            // stay matched.
            RST.RstEntityHelper.WriteValue("tbDistance", tbDistance);
            RST.RstEntityHelper.WriteValue(this.tbAngel);
            RST.RstEntityHelper.WriteValue(this.tbInsertAngel);
            RST.RstEntityHelper.WriteValue(this.commandData.Application.Application.Username);
            RST.RstEntityHelper.WriteValue(this.commandData.Application.ActiveUIDocument.Document.Title);
        }

        private void LoadFormUIValue()
        {
            // Reads back the entries that SaveFormUIValue writes. The angle read here is
            // overwritten by FormDrawAxis_Load right after this call.
            RST.RstEntityHelper.ReadValue("tbDistance", tbDistance);
            RST.RstEntityHelper.ReadValue(this.tbAngel);
            RST.RstEntityHelper.ReadValue(this.tbInsertAngel);
            RST.RstEntityHelper.ReadValue(this.commandData.Application.Application.Username);
            RST.RstEntityHelper.ReadValue(this.commandData.Application.ActiveUIDocument.Document.Title);
        }
        #region 验证输入数据有效性 轴网1

        public static bool IsEmptyRow(LzDataGridView dgv, int rowindex)
        {
            //光标指在 虚拟行  
            if (dgv.Rows[rowindex].Cells[0].Value == DBNull.Value &&
                dgv.Rows[rowindex].Cells[1].Value == DBNull.Value)
                return true;
            return false;
        }
        #endregion
        private void btnResume_Click(object sender, EventArgs e)
        {
            // Loads the default axis layout into the tables and the preview, then recomputes and
            // repaints the preview.
            this.DataGirdViewToView(FormDrawAxis.DefaultAxisLine());
            this.ReNewViewData();
            this.BrushLzView();
        }
    }
}
