/*
 * Modeless option form whose three radio buttons set nUserSel, which the caller reads along with
 * ModalLessEvent. On the first load it subscribes to the application idling event; the first idle
 * call unsubscribes and centers the form over Revit's main window. Closing sets OperationResult
 * and removes the handler again.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using JALNENIA.BIM.RevitCommonLib;

namespace JALNENIA.BIM.RevitToolBox
{
	/// <summary>
	/// 按管线洞口所有管线自动洞口移动方向切换
	/// </summary>
	public class FormOpeningAssocPipe : RevitToolFormBase
	{
		private bool m_bInit;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.RadioButton radioBtnMove;
		private System.Windows.Forms.RadioButton radioBtnDel;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.RadioButton radioBtnDelPipe;

		public FormOpeningAssocPipe() => InitializeComponent();

        #region 对外接口
		/// <summary>
		/// Maps the checked button to a code: move 2, delete pipe 3, delete 4, and 5 when none is
		/// checked. Move starts checked, so a fresh form reads 2.
		/// </summary>
		public int nUserSel => this.radioBtnMove.Checked? 2:(this.radioBtnDelPipe.Checked?3:(this.radioBtnDel.Checked?4:5));

        public RevitModalLessEvent ModalLessEvent { get; set; }

		public  bool SendESCCmdToggleCheck { get; set; }
		#endregion

		private void FormOpeningAssocPipe_Load(object sender, EventArgs e)
		{
			if (!m_bInit)
			{
				EventManager.AppLevel_IdlingEvent += AppLevel_IdlingEvent_for_Center;
				m_bInit = true;
			}
		}
		
		/// <summary>
		/// Revit空闲时把窗体移到Revit主窗口的中央，只做一次
		/// </summary>
		private void AppLevel_IdlingEvent_for_Center(object sender, Autodesk.Revit.UI.Events.IdlingEventArgs e)
		{
			// Unsubscribing first limits the centering to one idle call. Example: extents from 0
			// to 1920 with a 400-pixel form give x = (0 + 1920 - 400) / 2 = 760.
			EventManager.AppLevel_IdlingEvent -= AppLevel_IdlingEvent_for_Center;
			var rect = ((Autodesk.Revit.UI.UIApplication)sender).MainWindowExtents;
			this.Location = new System.Drawing.Point((rect.Left + rect.Right - this.Width) / 2, (rect.Top + rect.Bottom - this.Height) / 2);
		}

		private void FormOpeningAssocPipe_FormClosed(object sender, FormClosedEventArgs e)
		{
			try
			{
				this.ModalLessEvent.OperationResult = true;
			}
			catch (Exception)
			{
			}
			finally
			{
				// Unsubscribing here covers a form closed before any idle call; any exception from
				// setting OperationResult is ignored, so this step still runs.
				EventManager.AppLevel_IdlingEvent -= AppLevel_IdlingEvent_for_Center;
			}
		}
		
		private void CheckdChanged(object sender, EventArgs e)
		{
			var rdb = sender as RadioButton;
			// Each toggle fires for both the unchecked and the checked button; only the checked
			// one is handled, turning it yellow and clearing the others in groupBox1.
			if ((null == rdb) || !rdb.Checked) return;
			rdb.BackColor = System.Drawing.Color.Yellow;
			foreach (var control in this.groupBox1.Controls)
			{
				if (!(control is RadioButton rb) || rb == rdb) continue;
				rb.BackColor = System.Drawing.Color.Transparent;
			}
		}

		private void FormOpeningAssocPipe_FormClosing(object sender, FormClosingEventArgs e)
		{
			EventManager.ClearMouseEvent();
		}

		private void groupBox1_Enter(object sender, EventArgs e)
		{

		}

		#region  自定义代码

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormOpeningAssocPipe));
            this.radioBtnMove = new System.Windows.Forms.RadioButton();
            this.radioBtnDel = new System.Windows.Forms.RadioButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.radioBtnDelPipe = new System.Windows.Forms.RadioButton();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // radioBtnMove
            // 
            this.radioBtnMove.AccessibleDescription = null;
            this.radioBtnMove.AccessibleName = null;
            resources.ApplyResources(this.radioBtnMove, "radioBtnMove");
            this.radioBtnMove.BackgroundImage = null;
            this.radioBtnMove.Checked = true;
            this.radioBtnMove.Font = null;
            this.radioBtnMove.Name = "radioBtnMove";
            this.radioBtnMove.TabStop = true;
            this.radioBtnMove.UseVisualStyleBackColor = true;
            this.radioBtnMove.CheckedChanged += new System.EventHandler(this.CheckdChanged);
            // 
            // radioBtnDel
            // 
            this.radioBtnDel.AccessibleDescription = null;
            this.radioBtnDel.AccessibleName = null;
            resources.ApplyResources(this.radioBtnDel, "radioBtnDel");
            this.radioBtnDel.BackgroundImage = null;
            this.radioBtnDel.Font = null;
            this.radioBtnDel.Name = "radioBtnDel";
            this.radioBtnDel.UseVisualStyleBackColor = true;
            this.radioBtnDel.CheckedChanged += new System.EventHandler(this.CheckdChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.AccessibleDescription = null;
            this.groupBox1.AccessibleName = null;
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.BackgroundImage = null;
            this.groupBox1.Controls.Add(this.radioBtnDelPipe);
            this.groupBox1.Controls.Add(this.radioBtnMove);
            this.groupBox1.Controls.Add(this.radioBtnDel);
            this.groupBox1.Font = null;
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            this.groupBox1.Enter += new System.EventHandler(this.groupBox1_Enter);
            // 
            // radioBtnDelPipe
            // 
            this.radioBtnDelPipe.AccessibleDescription = null;
            this.radioBtnDelPipe.AccessibleName = null;
            resources.ApplyResources(this.radioBtnDelPipe, "radioBtnDelPipe");
            this.radioBtnDelPipe.BackgroundImage = null;
            this.radioBtnDelPipe.Font = null;
            this.radioBtnDelPipe.Name = "radioBtnDelPipe";
            this.radioBtnDelPipe.UseVisualStyleBackColor = true;
            this.radioBtnDelPipe.CheckedChanged += new System.EventHandler(this.CheckdChanged);
            // 
            // toolTip1
            // 
            this.toolTip1.AutomaticDelay = 10;
            this.toolTip1.BackColor = System.Drawing.SystemColors.Control;
            this.toolTip1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.toolTip1.InitialDelay = 0;
            this.toolTip1.IsBalloon = true;
            this.toolTip1.ReshowDelay = 0;
            this.toolTip1.ShowAlways = true;
            this.toolTip1.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            this.toolTip1.ToolTipTitle = "信息";
            // 
            // FormOpeningAssocPipe
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.BackgroundImage = null;
            this.Controls.Add(this.groupBox1);
            this.Name = "FormOpeningAssocPipe";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormOpeningAssocPipe_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormOpeningAssocPipe_FormClosed);
            this.Load += new System.EventHandler(this.FormOpeningAssocPipe_Load);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		#endregion
	}
}
