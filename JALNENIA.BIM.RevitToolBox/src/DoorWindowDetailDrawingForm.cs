/*
 * Collects the options for a door and window detail drawing in a dialog. The constructor fills the
 * label combo from the dimension types it is given. If the list is empty, it hides the combo and
 * forces legend deletion on. Callers read the result through PlotSelectType, IsSelect,
 * IsDeleteLegend and SelectDimType; SelectDimType maps the chosen name back to a DimensionType in
 * PublicDocument.Document. Cancel disposes the form, and the Load handler sets the window style
 * after the designer resources have been applied.
 */
namespace JALNENIA.BIM.RevitToolBox
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Forms;
    using Autodesk.Revit.DB;
    using JALNENIA.BIM.RevitCommonLib;
    using RevitAddInUtility;

    public class DoorWindowDetailDrawingForm : RevitToolFormBase
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.CheckBox chkDelete;
		private System.Windows.Forms.CheckBox chkInteractionSelect;
		private AutoSizeComboBox autoCmbLable;
		private System.Windows.Forms.Label lbLable;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancle;
		private System.Windows.Forms.GroupBox grpDoorWinType;
		private System.Windows.Forms.RadioButton rdbWin;
		private System.Windows.Forms.RadioButton rdbDoor;
		private System.Windows.Forms.RadioButton rdbDoorWin;

		public DoorWindowDetailDrawingForm()=>InitializeComponent();

        /// <summary>
        /// OnBasePathInit runs before InitializeComponent. dimTypeSet must not be null, because its
        /// Count is read before anything else.
        /// </summary>
        public DoorWindowDetailDrawingForm(List<DimensionType> dimTypeSet)
        {
		    //设置通用的路径
            OnBasePathInit("LzDwTools");
            InitializeComponent();//初始化控件
            // With no dimension types, the label picker is hidden and disabled, and legend
            // deletion is forced on.
            if (0 == dimTypeSet.Count)
            {
                lbLable.Visible = false;
                autoCmbLable.Visible = false;
                autoCmbLable.BackColor = System.Drawing.SystemColors.Window;
                autoCmbLable.DroppedDown = false;
                autoCmbLable.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
                lbLable.Enabled = false;
                autoCmbLable.Enabled = false;
                chkDelete.Checked = true;
                chkDelete.Enabled = false;

            }
            else
            {
                foreach (var type1 in dimTypeSet)
                {
                        // Only FamilyName is listed, so two types with the same family name show
                        // as two equal entries, and SelectDimType returns the first matching type
                        // for either of them.
                        string dimTypeName = type1.FamilyName;
                        this.autoCmbLable.Items.Add(dimTypeName);
                }
                // Items.Count is always greater than zero here, because the list is non-empty and
                // every type adds one item.
                if (autoCmbLable.Items.Count>0)
                {
                    // Preselecting the first item keeps SelectedItem non-null, which SelectDimType
                    // relies on when it reads the choice as a string.
                    autoCmbLable.SelectedItem = autoCmbLable.Items[0];
                }
                else
                {
                    autoCmbLable.Items.Add("无标记类型");
                    autoCmbLable.SelectedItem = autoCmbLable.Items[0];
                    MessageBox.Show("现有样板文件中无可用标记类型，请往样板中添加！", "警告");
                }               
            }           
        }

        /// <summary>
        ///     门窗布置的类型，为门、窗、门窗
        /// </summary>
        public DoorWinPlotSelectType PlotSelectType
        {
            // Door takes priority, then Win if it is checked. DoorWin is returned in every
            // remaining case, including when no radio button is checked.
            get
            {
                if (this.rdbDoor.Checked)
                {
                    return DoorWinPlotSelectType.Door;
                }
				return this.rdbWin.Checked ? DoorWinPlotSelectType.Win : DoorWinPlotSelectType.DoorWin;
			}
        }

        public bool IsSelect
        {
            get
            {
                // The value is inverted: true means interactive selection is not checked.
                return !this.chkInteractionSelect.Checked;
            }
        }

        public bool IsDeleteLegend
        {
            get
            {
                return this.chkDelete.Checked;
            }
        }

        /// <summary>
        /// 用户选择的 标注标签
        /// </summary>
        public DimensionType SelectDimType
        {
            get
            {
                {
                    // SelectedItem is null when the combo is empty, as in the no-types case, and
                    // the IndexOf call below would then throw. For example, an item "A+B" is
                    // looked up as "B", and an item "B" is also looked up as "B".
                    string dimTypeName = this.autoCmbLable.SelectedItem as string;
                    {
                        // Uses the text after the first '+'. If there is no '+', IndexOf returns
                        // -1 and the whole name is used.
                        int a = dimTypeName.IndexOf('+');
                        string name2 = dimTypeName.Substring(a + 1);

                        // Returns the first DimensionType in the public document whose FamilyName
                        // matches.
                        return RevitElementFilter.GetElement<DimensionType>(PublicDocument.Document, d => d.FamilyName == name2);

                    }
                }
            }
        }

        /// <summary>
        /// These run on Load, after InitializeComponent has applied the resource settings, so they
        /// override any window state or border style stored there.
        /// </summary>
        private void DoorWindowDetailDrawingForm_Load(object sender, EventArgs e)
        {
            this.WindowState = FormWindowState.Normal;
            this.ShowInTaskbar = false;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.BringToFront();
        }

        private void btnCancle_Click(object sender, EventArgs e)
        {
            // Cancel disposes the form directly and sets no DialogResult.
            this.Dispose();
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// Disposes the designer's component container only when called with disposing true, then
        /// lets the base form release its own resources.
        /// </summary>
        protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		#region Windows 窗体设计器生成的代码

		/// <summary>
		/// 设计器支持所需的方法 - 不要
		/// 使用代码编辑器修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DoorWindowDetailDrawingForm));
            this.chkDelete = new System.Windows.Forms.CheckBox();
            this.chkInteractionSelect = new System.Windows.Forms.CheckBox();
            this.lbLable = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancle = new System.Windows.Forms.Button();
            this.grpDoorWinType = new System.Windows.Forms.GroupBox();
            this.rdbWin = new System.Windows.Forms.RadioButton();
            this.rdbDoor = new System.Windows.Forms.RadioButton();
            this.rdbDoorWin = new System.Windows.Forms.RadioButton();
            this.autoCmbLable = new JALNENIA.BIM.RevitCommonLib.AutoSizeComboBox();
            this.grpDoorWinType.SuspendLayout();
            this.SuspendLayout();
            // 
            // chkDelete
            // 
            this.chkDelete.AccessibleDescription = null;
            this.chkDelete.AccessibleName = null;
            resources.ApplyResources(this.chkDelete, "chkDelete");
            this.chkDelete.BackgroundImage = null;
            this.chkDelete.Font = null;
            this.chkDelete.Name = "chkDelete";
            this.chkDelete.UseVisualStyleBackColor = true;
            // 
            // chkInteractionSelect
            // 
            this.chkInteractionSelect.AccessibleDescription = null;
            this.chkInteractionSelect.AccessibleName = null;
            resources.ApplyResources(this.chkInteractionSelect, "chkInteractionSelect");
            this.chkInteractionSelect.BackgroundImage = null;
            this.chkInteractionSelect.Font = null;
            this.chkInteractionSelect.Name = "chkInteractionSelect";
            this.chkInteractionSelect.UseVisualStyleBackColor = true;
            // 
            // lbLable
            // 
            this.lbLable.AccessibleDescription = null;
            this.lbLable.AccessibleName = null;
            resources.ApplyResources(this.lbLable, "lbLable");
            this.lbLable.Name = "lbLable";
            // 
            // btnOK
            // 
            this.btnOK.AccessibleDescription = null;
            this.btnOK.AccessibleName = null;
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.BackgroundImage = null;
            this.btnOK.Font = null;
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // btnCancle
            // 
            this.btnCancle.AccessibleDescription = null;
            this.btnCancle.AccessibleName = null;
            resources.ApplyResources(this.btnCancle, "btnCancle");
            this.btnCancle.BackgroundImage = null;
            this.btnCancle.Font = null;
            this.btnCancle.Name = "btnCancle";
            this.btnCancle.UseVisualStyleBackColor = true;
            this.btnCancle.Click += new System.EventHandler(this.btnCancle_Click);
            // 
            // grpDoorWinType
            // 
            this.grpDoorWinType.AccessibleDescription = null;
            this.grpDoorWinType.AccessibleName = null;
            resources.ApplyResources(this.grpDoorWinType, "grpDoorWinType");
            this.grpDoorWinType.BackgroundImage = null;
            this.grpDoorWinType.Controls.Add(this.rdbWin);
            this.grpDoorWinType.Controls.Add(this.rdbDoor);
            this.grpDoorWinType.Controls.Add(this.rdbDoorWin);
            this.grpDoorWinType.Font = null;
            this.grpDoorWinType.Name = "grpDoorWinType";
            this.grpDoorWinType.TabStop = false;
            // 
            // rdbWin
            // 
            this.rdbWin.AccessibleDescription = null;
            this.rdbWin.AccessibleName = null;
            resources.ApplyResources(this.rdbWin, "rdbWin");
            this.rdbWin.BackgroundImage = null;
            this.rdbWin.Font = null;
            this.rdbWin.Name = "rdbWin";
            this.rdbWin.TabStop = true;
            this.rdbWin.UseVisualStyleBackColor = true;
            // 
            // rdbDoor
            // 
            this.rdbDoor.AccessibleDescription = null;
            this.rdbDoor.AccessibleName = null;
            resources.ApplyResources(this.rdbDoor, "rdbDoor");
            this.rdbDoor.BackgroundImage = null;
            this.rdbDoor.Font = null;
            this.rdbDoor.Name = "rdbDoor";
            this.rdbDoor.TabStop = true;
            this.rdbDoor.UseVisualStyleBackColor = true;
            // 
            // rdbDoorWin
            // 
            resources.ApplyResources(this.rdbDoorWin, "rdbDoorWin");
            this.rdbDoorWin.Name = "rdbDoorWin";
            this.rdbDoorWin.TabStop = true;
            this.rdbDoorWin.UseVisualStyleBackColor = true;
            // 
            // autoCmbLable
            // 
            this.autoCmbLable.AccessibleDescription = null;
            this.autoCmbLable.AccessibleName = null;
            resources.ApplyResources(this.autoCmbLable, "autoCmbLable");
            this.autoCmbLable.BackgroundImage = null;
            this.autoCmbLable.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.autoCmbLable.Font = null;
            this.autoCmbLable.FormattingEnabled = true;
            this.autoCmbLable.Name = "autoCmbLable";
            // 
            // DoorWindowDetailDrawingForm
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.BackgroundImage = null;
            this.Controls.Add(this.autoCmbLable);
            this.Controls.Add(this.lbLable);
            this.Controls.Add(this.grpDoorWinType);
            this.Controls.Add(this.btnCancle);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.chkInteractionSelect);
            this.Controls.Add(this.chkDelete);
            this.Name = "DoorWindowDetailDrawingForm";
            this.ShowIcon = false;
            this.Load += new System.EventHandler(this.DoorWindowDetailDrawingForm_Load);
            this.grpDoorWinType.ResumeLayout(false);
            this.grpDoorWinType.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

		#endregion
	}
}
