using JALNENIA.BIM.RevitCommonLib;
using RevitToolBox.RFDB;
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Xml;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 系统设置
    /// </summary>
    public class FrmSystemSet : RevitToolFormBase
    {
        /// <summary>
        /// 获取设置文件
        /// </summary>
        public string XmlFile
        {
            // Only a setter exists. It must be set before the first form loads, because
            // LoadFileMaps reads this path.
            set
            {
                m_strXmlFile = value;
            }
        }

        /// <summary>
        /// 表名
        /// </summary>
        public string strTable
        {
            // Both accessors use the first table of m_ds, so the DataSet must hold at least one
            // table before the name is read or set.
            get
            {
                return m_ds.Tables[0].TableName;
            }
            set
            {
                m_ds.Tables[0].TableName = value;
            }
        }

        private string m_strXmlFile;
        private DataSet m_ds = new DataSet();
        private string m_strSort = "";
        /// <summary>
        /// Static, so it is shared by every instance of this form and filled at most once while it
        /// stays non-empty.
        /// </summary>
        private static Dictionary<string, string> m_fielsMap;
        private string m_strQueryWhere;

        /// <summary>
        /// 构造函数
        /// </summary>
        public FrmSystemSet()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 窗口加载事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FrmSystemSet_Load(object sender, EventArgs e)
        {
            // Any failure in reading the field map or binding the grid is shown with its stack
            // trace, and the form still opens.
            try
            {
                LoadFileMaps();

                //绑定源
                dbgrid.RowHeadersWidth = 30;
                FilledGrid();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// 从XML中获取数据库字段定义
        /// </summary>
        private void LoadFileMaps()
        {
            // Once any instance has filled the map, later loads skip the file, so a different
            // XmlFile on a later form does not change the map.
            if (m_fielsMap != null && m_fielsMap.Count > 0)
            {
                return;
            }

            m_fielsMap = new Dictionary<string, string>();
            XmlDocument doc = new XmlDocument();
            doc.Load(m_strXmlFile);

            // Each Field element's text becomes the key and its DispName attribute the value.
            // Dictionary.Add throws on a repeated field name.
            XmlNodeList list = doc.SelectNodes("/OleDbMaps/OleDbMap/Field");
            foreach (XmlNode node in list)
            {
                JALNENIA.BIM.RevitCommonLib.Log.WriteLog("Fld: " + node.InnerText + ", desc:" + node.SelectSingleNode("@DispName").InnerText);
                m_fielsMap.Add(node.InnerText, node.SelectSingleNode("@DispName").InnerText);
            }
        }

        private void FilledGrid()
        {
            // The grid and the navigator both go through bindingTable, so they share one current
            // position and one row count.
            dbgrid.DataSource = bindingTable;
            bindingTable.DataSource = m_ds.Tables[0].DefaultView;
            // An empty sort string keeps the rows in the order the table holds them.
            bindingTable.Sort = m_strSort;
            bindingTable.ResetBindings(false);

            bindingNav.BindingSource = bindingTable;
        }

        /// <summary>
        /// 窗口关闭事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FrmSystemSet_FormClosed(object sender, FormClosedEventArgs e)
        {
        }

        /// <summary>
        /// 数据提交
        /// </summary>
        /// <param name="bCommitData"></param>
        private void SaveDataTodb(out bool bCommitData)
        {
            bCommitData = false;

            try
            {
                this.Cursor = Cursors.WaitCursor;

                // The navigator is detached and binding suspended while the rows are walked, then
                // both are restored in reverse order.
                bindingNav.BindingSource = null;
                bindingTable.SuspendBinding();

                // Only Added and Modified rows get past these checks. Reading the fields of a
                // Deleted row would throw, so those rows are skipped before ItemArray is touched.
                foreach (DataRow dr in m_ds.Tables[0].Rows)
                {
                    // 跳过未修改和已删除的行
                    if (dr.RowState == DataRowState.Unchanged)
                    {
                        continue;
                    }
                    else if (dr.RowState == DataRowState.Deleted)
                    {
                        continue;
                    }

                    MessageBox.Show(dr.ItemArray[0].ToString());
                }

                bindingTable.ResumeBinding();
                bindingNav.BindingSource = bindingTable;
                // Set only when the whole loop has run without an exception.
                bCommitData = true;
            }
            catch (Exception ex)
            {
                string strMessage = "数据提交失败，" + ex.Message;
                JALNENIA.BIM.RevitCommonLib.Log.WriteLog(strMessage + "\n" + ex.StackTrace);
                MessageBox.Show(strMessage);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// 当工具条保存时
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Save_Click(object sender, EventArgs e)
        {
            try
            {
                // Pending grid edits are committed here first, so the edited row already has its
                // new RowState when SaveDataTodb checks it.
                Validate();
                bindingTable.EndEdit();
                dbgrid.EndEdit();

                bool bCommitData = false;
                SaveDataTodb(out bCommitData);

                if (bCommitData)
                {
                    // Setting DialogResult closes the form when it is shown modally.
                    DialogResult = System.Windows.Forms.DialogResult.OK;

                    MessageBox.Show(strTable + "修改数据提交成功！");
                }
            }
            catch (Exception ex)
            {
                JALNENIA.BIM.RevitCommonLib.Log.WriteLog("Unhandled saving data " + ex.ToString());
            }
        }

        /// <summary>
        /// 当删除工具条按钮时
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Delete_Click(object sender, EventArgs e)
        {
            try
            {
                // The grid's new-row placeholder is skipped, so the query is built only from a row
                // that exists in the table.
                if (dbgrid.CurrentRow != null && !(dbgrid.CurrentRow.IsNewRow))
                {
                    // 从当前行查询条件
                    this.m_strQueryWhere = RfaQueryWhere.FromDataRow(((DataRowView)(bindingTable.Current)).Row, m_ds.Tables[0].Columns);
                }
            }

            catch (Exception ex)
            {
                string strMessage = "删除数据失败，" + ex.Message;
                JALNENIA.BIM.RevitCommonLib.Log.WriteLog(strMessage + "\n" + ex.StackTrace);
                MessageBox.Show(strMessage);
            }
        }

        /// <summary>
        /// 单元格内容点击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dbgrid_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            MessageBox.Show("CellContentClick");
        }

        /// <summary>
        /// 当数据格式错误时
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dbgrid_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            MessageBox.Show(e.ColumnIndex.ToString() + e.RowIndex + e.Context + e.Exception.Message);
        }

        private void dbgrid_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            MessageBox.Show(e.ColumnIndex.ToString());
            // Only column 1 gets past this check.
            if (e.ColumnIndex < 1 || e.ColumnIndex > 1)
            {
                return;
            }

            if (this.dbgrid.CurrentRow != null)
            {
                MessageBox.Show(Convert.ToString(this.dbgrid.CurrentRow.Cells[1].Value));
            }
        }

        private void dbgrid_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing == true)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.dbgrid = new System.Windows.Forms.DataGridView();
            this.bindingNav = new System.Windows.Forms.BindingNavigator(this.components);
            this.bindingNavigatorAddNewItem = new System.Windows.Forms.ToolStripButton();
            this.bindingNavigatorCountItem = new System.Windows.Forms.ToolStripLabel();
            this.bindingNavigatorDeleteItem = new System.Windows.Forms.ToolStripButton();
            this.bindingNavigatorMoveFirstItem = new System.Windows.Forms.ToolStripButton();
            this.bindingNavigatorMovePreviousItem = new System.Windows.Forms.ToolStripButton();
            this.bindingNavigatorSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.bindingNavigatorPositionItem = new System.Windows.Forms.ToolStripTextBox();
            this.bindingNavigatorSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.bindingNavigatorMoveNextItem = new System.Windows.Forms.ToolStripButton();
            this.bindingNavigatorMoveLastItem = new System.Windows.Forms.ToolStripButton();
            this.bindingNavigatorSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.SaveToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.bindingTable = new System.Windows.Forms.BindingSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.dbgrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingNav)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingTable)).BeginInit();
            this.bindingNav.SuspendLayout();
            this.SuspendLayout();
            // 
            // dbgrid
            // 
            this.dbgrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dbgrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dbgrid.Name = "dbgrid";
            this.dbgrid.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dbgrid_CellContentClick);
            this.dbgrid.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dbgrid_CellEndEdit);
            this.dbgrid.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dbgrid_CellValidating);
            this.dbgrid.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dbgrid_DataError);
            // 
            // bindingNav
            // 
            this.bindingNav.AddNewItem = this.bindingNavigatorAddNewItem;
            this.bindingNav.BindingSource = this.bindingTable;
            this.bindingNav.CountItem = this.bindingNavigatorCountItem;
            this.bindingNav.DeleteItem = null;
            this.bindingNav.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.bindingNavigatorMoveFirstItem,
            this.bindingNavigatorMovePreviousItem,
            this.bindingNavigatorSeparator,
            this.bindingNavigatorPositionItem,
            this.bindingNavigatorCountItem,
            this.bindingNavigatorSeparator1,
            this.bindingNavigatorMoveNextItem,
            this.bindingNavigatorMoveLastItem,
            this.bindingNavigatorSeparator2,
            this.bindingNavigatorAddNewItem,
            this.bindingNavigatorDeleteItem,
            this.SaveToolStripButton});
            this.bindingNav.MoveFirstItem = this.bindingNavigatorMoveFirstItem;
            this.bindingNav.MoveLastItem = this.bindingNavigatorMoveLastItem;
            this.bindingNav.MoveNextItem = this.bindingNavigatorMoveNextItem;
            this.bindingNav.MovePreviousItem = this.bindingNavigatorMovePreviousItem;
            this.bindingNav.Name = "bindingNav";
            this.bindingNav.PositionItem = this.bindingNavigatorPositionItem;
            // 
            // bindingNavigatorAddNewItem
            // 
            this.bindingNavigatorAddNewItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.bindingNavigatorAddNewItem.Name = "bindingNavigatorAddNewItem";
            this.bindingNavigatorAddNewItem.Text = "新增";
            // 
            // bindingNavigatorCountItem
            // 
            this.bindingNavigatorCountItem.Name = "bindingNavigatorCountItem";
            this.bindingNavigatorCountItem.Text = "/ {0}";
            // 
            // bindingNavigatorDeleteItem
            // 
            this.bindingNavigatorDeleteItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.bindingNavigatorDeleteItem.Name = "bindingNavigatorDeleteItem";
            this.bindingNavigatorDeleteItem.Text = "删除";
            this.bindingNavigatorDeleteItem.Click += new System.EventHandler(this.Delete_Click);
            // 
            // bindingNavigatorMoveFirstItem
            // 
            this.bindingNavigatorMoveFirstItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.bindingNavigatorMoveFirstItem.Name = "bindingNavigatorMoveFirstItem";
            this.bindingNavigatorMoveFirstItem.Text = "|<";
            // 
            // bindingNavigatorMovePreviousItem
            // 
            this.bindingNavigatorMovePreviousItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.bindingNavigatorMovePreviousItem.Name = "bindingNavigatorMovePreviousItem";
            this.bindingNavigatorMovePreviousItem.Text = "<";
            // 
            // bindingNavigatorSeparator
            // 
            this.bindingNavigatorSeparator.Name = "bindingNavigatorSeparator";
            // 
            // bindingNavigatorPositionItem
            // 
            this.bindingNavigatorPositionItem.AutoSize = false;
            this.bindingNavigatorPositionItem.Name = "bindingNavigatorPositionItem";
            this.bindingNavigatorPositionItem.Size = new System.Drawing.Size(50, 23);
            this.bindingNavigatorPositionItem.Text = "0";
            // 
            // bindingNavigatorSeparator1
            // 
            this.bindingNavigatorSeparator1.Name = "bindingNavigatorSeparator1";
            // 
            // bindingNavigatorMoveNextItem
            // 
            this.bindingNavigatorMoveNextItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.bindingNavigatorMoveNextItem.Name = "bindingNavigatorMoveNextItem";
            this.bindingNavigatorMoveNextItem.Text = ">";
            // 
            // bindingNavigatorMoveLastItem
            // 
            this.bindingNavigatorMoveLastItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.bindingNavigatorMoveLastItem.Name = "bindingNavigatorMoveLastItem";
            this.bindingNavigatorMoveLastItem.Text = ">|";
            // 
            // bindingNavigatorSeparator2
            // 
            this.bindingNavigatorSeparator2.Name = "bindingNavigatorSeparator2";
            // 
            // SaveToolStripButton
            // 
            this.SaveToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.SaveToolStripButton.Name = "SaveToolStripButton";
            this.SaveToolStripButton.Text = "保存";
            this.SaveToolStripButton.Click += new System.EventHandler(this.Save_Click);
            // 
            // FrmSystemSet
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.Controls.Add(this.dbgrid);
            this.Controls.Add(this.bindingNav);
            this.Name = "FrmSystemSet";
            this.Text = "系统设置";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FrmSystemSet_FormClosed);
            this.Load += new System.EventHandler(this.FrmSystemSet_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dbgrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingNav)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingTable)).EndInit();
            this.bindingNav.ResumeLayout(false);
            this.bindingNav.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.DataGridView dbgrid;
        private System.Windows.Forms.BindingNavigator bindingNav;
        private System.Windows.Forms.ToolStripButton bindingNavigatorAddNewItem;
        private System.Windows.Forms.ToolStripLabel bindingNavigatorCountItem;
        /// <summary>
        /// The navigator's DeleteItem is null, so this button removes no row by itself. Its click
        /// runs only Delete_Click.
        /// </summary>
        private System.Windows.Forms.ToolStripButton bindingNavigatorDeleteItem;
        private System.Windows.Forms.ToolStripButton bindingNavigatorMoveFirstItem;
        private System.Windows.Forms.ToolStripButton bindingNavigatorMovePreviousItem;
        private System.Windows.Forms.ToolStripSeparator bindingNavigatorSeparator;
        private System.Windows.Forms.ToolStripTextBox bindingNavigatorPositionItem;
        private System.Windows.Forms.ToolStripSeparator bindingNavigatorSeparator1;
        private System.Windows.Forms.ToolStripButton bindingNavigatorMoveNextItem;
        private System.Windows.Forms.ToolStripButton bindingNavigatorMoveLastItem;
        private System.Windows.Forms.ToolStripSeparator bindingNavigatorSeparator2;
        private System.Windows.Forms.BindingSource bindingTable;
        private System.Windows.Forms.ToolStripButton SaveToolStripButton;
    }
}
