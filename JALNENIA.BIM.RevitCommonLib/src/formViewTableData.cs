using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// Read-only viewer that shows one table of DataSet at a time, chosen by name.
    /// </summary>
    public class FormViewTableData : Form
    {
        private IContainer components = null;
        private Label label1;
        private ComboBox comboBoxTables;
        private DataGridView dataGridViewTable;

        DataSet _dataSet;
        /// <summary>
        /// Must be set before Load, which reads it.
        /// </summary>
        public DataSet DataSet { private get { return _dataSet; } set { _dataSet = value; } }
        public FormViewTableData()
        {
            InitializeComponent();
        }

        private void FormViewTableData_Load(object sender, EventArgs e)
        {
            comboBoxTables.Items.Clear();
            comboBoxTables.Items.AddRange(DataSet.Copy2NamedTablesList().ToArray());
            // This raises SelectedIndexChanged, which binds the first table. An empty list makes
            // this line throw.
            comboBoxTables.SelectedIndex = 0;
        }

        private void comboBoxTables_SelectedIndexChanged(object sender, EventArgs e)
        {
            var tb = DataSet.Tables[comboBoxTables.SelectedItem.ToString()];
            // An unknown name gives null, and the grid keeps its previous source.
            if (tb != null)
            {
                dataGridViewTable.DataSource = tb;
            }
        }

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
            this.label1 = new System.Windows.Forms.Label();
            this.comboBoxTables = new System.Windows.Forms.ComboBox();
            this.dataGridViewTable = new System.Windows.Forms.DataGridView();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewTable)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "数据表：";
            // 
            // comboBoxTables
            // 
            this.comboBoxTables.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTables.FormattingEnabled = true;
            this.comboBoxTables.Location = new System.Drawing.Point(70, 12);
            this.comboBoxTables.Name = "comboBoxTables";
            this.comboBoxTables.Size = new System.Drawing.Size(250, 20);
            this.comboBoxTables.TabIndex = 1;
            this.comboBoxTables.SelectedIndexChanged += new System.EventHandler(this.comboBoxTables_SelectedIndexChanged);
            // 
            // dataGridViewTable
            // 
            this.dataGridViewTable.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridViewTable.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewTable.Location = new System.Drawing.Point(12, 42);
            this.dataGridViewTable.Name = "dataGridViewTable";
            this.dataGridViewTable.ReadOnly = true;
            this.dataGridViewTable.RowTemplate.Height = 23;
            this.dataGridViewTable.Size = new System.Drawing.Size(560, 360);
            this.dataGridViewTable.TabIndex = 2;
            // 
            // FormViewTableData
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(584, 414);
            this.Controls.Add(this.dataGridViewTable);
            this.Controls.Add(this.comboBoxTables);
            this.Controls.Add(this.label1);
            this.Name = "FormViewTableData";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "查看表格数据";
            this.Load += new System.EventHandler(this.FormViewTableData_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewTable)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }  //for class
}
