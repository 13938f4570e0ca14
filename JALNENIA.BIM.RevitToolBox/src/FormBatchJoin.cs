/*
 * Window that loads an XML opening report, previews its rows in a grid and runs a batch punch on
 * the rows left checked. Browse picks the file and disables the selection and join buttons.
 * Preview parses the report through PunchBusinessLogic, gathers highlightable elements into
 * PunchEles, filters the rows and binds them to a single grid inside displayGrid. Join reads that
 * grid's table back, runs the punch through rdInterface, caches the result text and closes the
 * form. ModalLessEvent must be assigned before preview or join, because both write to it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;

using JALNENIA.BIM.RevitCommonLib;

using RevitAddInUtility;

using SourceGrid;

namespace JALNENIA.BIM.RevitToolBox
{
	/// <summary>
	///     对NetBIM客户端生成的破洞报告文件进行进行批量开洞的窗口
	/// </summary>
	public partial class FormBatchJoin : RevitToolFormBase
	{
		/// <summary>
		/// Built from the document in the parameterized constructor; holds the report tables that
		/// preview reads and performs the batch punch itself.
		/// </summary>
		private readonly PunchBusinessLogic m_punBusLog;

		private Document                      m_doc;
		private UIDocument                    m_uiDoc;
		private JALNENIA.BIM.RevitCommonLib.ShrinkHelper m_shrinkHelper;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label       lbCheckReport;
		private System.Windows.Forms.TextBox     tbFilePath;
		private System.Windows.Forms.Button      btnBrowse;
		private System.Windows.Forms.Button      btnCheckReport;
		private System.Windows.Forms.Button      btnSelectAll;
		private System.Windows.Forms.Button      btnSelectNull;
		private System.Windows.Forms.Button      btnJoin;
		private System.Windows.Forms.Button      btnCancel;
		private SourceGrid.Grid                  displayGrid;
		private System.Windows.Forms.ListBox     lbJoinInfo;

		/// <summary>
		///     构造Form界面
		/// </summary>
		public FormBatchJoin()=>InitializeComponent();

		/// <summary>
		///     构造
		/// </summary>
		/// <param name="uiDoc">AcitveUIDocument</param>
		public FormBatchJoin(UIDocument uiDoc)
		{
			InitializeComponent();
			OnBasePathInit("LzOpenings");
			m_uiDoc = uiDoc;
			m_doc   = this.m_uiDoc.Document;
			m_punBusLog = new PunchBusinessLogic(m_doc);
		}

		/// <summary>
		/// 无模式事件，用与对视图及构建进行操作
		/// </summary>
		public RevitModalLessEvent ModalLessEvent { get; set; }

		/// <summary>
		///     设置界面显示的差集文件信息
		/// </summary>
		/// <param name="joinInfos">差集文件信息</param>
		public void DisplayJoinInfo(List<string> joinInfos)
		{
			// BeginUpdate stops redrawing while the list is rebuilt, so every exit path below must
			// reach EndUpdate, including the early return for an empty list.
			lbJoinInfo.BeginUpdate();
			lbJoinInfo.Items.Clear();

			//如果差集记录为空，则显示 报告文件与模型一致
			if (false == joinInfos.Any())
			{
				// An empty list shows one message row instead of a blank box; a null list throws
				// from Any().
				lbJoinInfo.Items.Add("文件与模型已经一致！");
				lbJoinInfo.EndUpdate();
				return;
			}

			//遍历数组，逐条添加并显示
			foreach (string joinValue in joinInfos)
			{
				lbJoinInfo.Items.Add(joinValue);
			}

			//结束界面更新
			lbJoinInfo.EndUpdate();
		}

		/// <summary>
		///     初始化预览的Grig
		/// </summary>
		/// <param name="dt">预览Grid的数据</param>
		private void InitializeSourceGrid(DataTable dt)
		{

			//创建新Grid
			SourceGrid.Grid newGrid = new SourceGrid.Grid
				{

					//预览视图，不用进行编辑
					EditableMode   = EditableMode.None,
					AutoStretchRow = true
				};

			// 设置界面
			newGrid.Dock       = DockStyle.Fill;
			newGrid.Location   = new System.Drawing.Point(0, 0);
			// Removing the previous grid keeps exactly one child Grid in displayGrid, which
			// btnJoin_Click and SetAllChecked both read as the data to act on.
			displayGrid.Clear();
			displayGrid.Controls.Clear();
			displayGrid.Visible = true;
			displayGrid.Controls.Add(newGrid);

			//向界面报告吸纳实的文件信息
			DisplayJoinInfo(Utils.ConvertDiffResultIntoList(m_punBusLog.JoinDataTable));

			//理解GRID赋值
			newGrid.DataSource = new DevAge.ComponentModel.BoundDataView(dt);
			ModalLessEvent.show = true;
		}

		/// <summary>
		/// 打开按钮事件
		/// 打开报告文件
		/// 1、打开时刷新批量开洞按钮状态
		/// 2、打开报告文件
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">e</param>
		private void btnBrowse_Click(object sender, EventArgs e)
		{

			//设置 打开文件的对话框
			var openFileDialog = new OpenFileDialog {Filter = @"XML文件|*.xml", FilterIndex = 1, RestoreDirectory = true};

			//判断用户是否选择文件
			if (DialogResult.OK != openFileDialog.ShowDialog())
			{
				return;
			}

			//拿到文件全路径

			tbFilePath.Text           = openFileDialog.FileName;

			m_shrinkHelper.Attach(tbFilePath.Handle);

			//预览按钮置灰
			btnSelectAll.Enabled      = false;
			// Selection and join stay disabled until the newly chosen file is previewed, so a join
			// cannot start on rows from an earlier report.
			btnSelectNull.Enabled     = false;
			btnJoin.Enabled           = false;
			btnCheckReport.Enabled    = true;

			this.m_shrinkHelper.Shrink();
		}

		/// <summary>
		/// 报告预览按钮事件
		/// 1、 首次预览时，打开XML报告文件
		/// 3、将对应的构建加入到Revit中，进行高亮的显示
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">e</param>
		private void btnCheckReport_Click(object sender, EventArgs e)
		{
			//检查文件在再开始读取
			if (!File.Exists(tbFilePath.Text))
			{
				//提示文件不存在 并 退出
				OBLERO.HZMessageBox.ShowMsg("报告文件路径错误,请检查！");
				return;

			}

			try
			{
				//首次点击预览时，需要读取XML文件
				if (!m_punBusLog.ReadReport(tbFilePath.Text))
				{
					//报告文件解析失败，返回无内容
					OBLERO.HZMessageBox.ShowMsg(@"报告文件解析失败，请定位问题后，重试！");
					return;
				}


					//报告文件解析完成，开始获得可以高亮的构件
					RevitFilterHelper retd = new RevitFilterHelper(m_doc);
					// PunchEles is kept for showElement and is also passed to ExecuteAndKeepWindow
					// during the join.
					PunchEles = retd.GetElementsId();

					//开始行程DataSource，开始创建数据源
					DataTable dt = Utils.ConvertDiffResultIntoTable(m_punBusLog.ReportDataTable, m_punBusLog.NotJoinDataTable);

					//按照破洞ID去重
					FilterNoExistElement(dt);

					// The checked column is added only if the converted table lacks it, then every
					// row is set to true so all openings start selected.
					if (false == dt.Columns.Contains("checked"))
					{
						DataColumn dcCheckBox = new DataColumn("checked",typeof(bool));
						dt.Columns.Add(dcCheckBox);
					}
					foreach (DataRow dr in dt.Rows)
					{
						dr["checked"] = true;
					}

					InitializeSourceGrid(dt);


					//预览成功与后， 批量开洞可用
					btnSelectAll.Enabled  = true;
					btnJoin.Enabled       = true;
					btnSelectNull.Enabled = true;

				Select();

			}
			catch (Exception ex)
			{
				// Any failure while parsing or building the preview is reported, and the window
				// closes, discarding the partial preview.
				rdInterface.ExceptionBox(ex);
				this.Close();
			}
		}


		/// <summary>
		/// Removes rows in two passes: later duplicates of the same MEPPunchA_ID, then rows whose
		/// 构件ID is not an integer or names no element in the document. Example: rows with
		/// MEPPunchA_ID 5, 5, 7 keep the first 5 and the 7.
		/// </summary>
		private void FilterNoExistElement (DataTable dt)
		{
			// Duplicate rows are gathered before any removal; j starts at 1, so the first row of
			// each group stays.
			List<DataRow> delRows = new List<DataRow>();

			foreach (var group in dt.AsEnumerable().GroupBy(dr => dr["MEPPunchA_ID"].ToString()).Where(group => group.Count() > 1))
			{
				for (int j = 1; j < group.Count(); j++)
				{
					delRows.Add(group.ToList()[j]);
				}
			}

			foreach (DataRow dr in delRows)
			{
				dt.Rows.Remove(dr);
			}

			// Walking backwards means RemoveAt does not shift the indexes of rows still to be
			// checked.
			for (int i = dt.Rows.Count - 1; i >= 0; i--)
			{
				if (false == int.TryParse(dt.Rows[i]["构件ID"].ToString(), out int id))
				{
					dt.Rows.RemoveAt(i);
					continue;
				}
				if (m_doc.GetElement(new ElementId(id)) == null)
				{
					dt.Rows.RemoveAt(i);
					continue;
				}

			}
		}

		/// <summary>
		/// Temporarily isolates, in the active view, the PunchEles elements whose id equals
		/// punchAID or any id in punchBID. If no preview has loaded PunchEles, it returns after
		/// setting ModalLessEvent.show; if nothing matches, it shows a message instead.
		/// </summary>
		private void showElement(int punchAID ,IList<int> punchBID)
		{
			ModalLessEvent.show = true;
			if (null == PunchEles)
				return;
			IList<ElementId> ele = new List<ElementId>();
			var aEle = PunchEles.Where(e1 => e1.Id.IntegerValue == punchAID);
			foreach (var elementId in aEle)
			{
				ele.Add(elementId.Id);
			}
			foreach (var i in punchBID)
			{
				var eleB =PunchEles.Where(e1 => e1.Id.IntegerValue == i);
				foreach (var elementId in eleB)
				{
					ele.Add(elementId.Id);
				}
			}
			if (ele.Any())
			{
				m_doc.ActiveView.IsolateElementsTemporary(ele);
			}
			else
			{
				MessageBox.Show(@"图中不存在此洞口相关构件");
			}
		}

		/// <summary>
		/// 选择的内容
		/// </summary>
		public List<Element> PunchEles { get; private set; }

		/// <summary>
		/// 开洞操作
		/// 1、检测文件名称
		/// 2、批量开洞
		/// 3、保存XML文件
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">e</param>
		private void btnJoin_Click(object sender, EventArgs e)
		{

			//选中的内容
			var selData = from Control control in displayGrid.Controls
				where control is SourceGrid.Grid
				select (control as SourceGrid.Grid).DataSource
				into boundData
				where null != boundData
				select boundData as DevAge.ComponentModel.BoundDataView
				into dataSource
				where null != dataSource
				select dataSource.DataSource as DataTable;
			// The table comes from the Grid that InitializeSourceGrid placed in displayGrid; no
			// grid or no bound view means no preview has run.
			if (!selData.Any())
			{
				OBLERO.HZMessageBox.ShowMsg(@"界面无有效数据，操作已经取消");
				return;
			}

			var dt = selData.First();
			if (null == dt)
			{
				OBLERO.HZMessageBox.ShowMsg(@"界面无有效数据，操作已经取消");
					return;
			}

			//获取GRid数据
			var selectedRows = from DataRow dr in dt.Rows
				let value = dr["checked"].ToString()
				where value.ToLower() == "true" || value == "1"
				select dr;

			//用户是否选择
			if (!selectedRows.Any())
			{

				//提示未选择 并 操作取消
				OBLERO.HZMessageBox.ShowMsg(@"没有选择任何行，操作已经取消");
				return;

			}

			//提示执行批量开洞操作
			var tb = selectedRows.CopyToDataTable();
			var ret = Utils.ConvertDataTableToNotJoinList(tb);

			try
			{
				// The lambda runs the batch punch and resets the active view through
				// ModalLessEvent, with PunchEles handed along. The returned collection supplies
				// the result text, and the ID of its first entry's Item1 becomes traId.
				var retd = rdInterface.ExecuteAndKeepWindow(m_uiDoc, () =>
					{
						var rvtTransNumberCollection = m_punBusLog.ExecBatchPunch(ret);
						ModalLessEvent.SetRe(m_doc.ActiveView);
						return rvtTransNumberCollection;
					}
					, PunchEles);

				ModalLessEvent.show = true;
				var retStr = retd.ToText(@"批量开洞完成",false);
				// The result text is cached under the BatchJoin window type and that id before the
				// form closes.
				var windowKey = new WindowKey {windowType = WindowType.BatchJoin,traId = retd.First().Item1.ID.IntegerValue};
				WindowCache.Instance.SetWindowData(windowKey,retStr);
				this.Close();
			}
			catch (Exception ex)
			{
				rdInterface.ExceptionBox(ex);
				this.Close();
			}
		}

		/// <summary>
		/// 全选、全不选按钮事件：设置预览表中每个洞口的选择
		/// </summary>
		private void btnSelectAll_Click(object sender, EventArgs e) => SetAllChecked(true);

		private void btnSelectNull_Click(object sender, EventArgs e) => SetAllChecked(false);

		/// <summary>
		/// Sets the checked column of every row in each child Grid's table, then reassigns the same
		/// data source so the grid redraws the new values.
		/// </summary>
		private void SetAllChecked(bool value)
		{
			foreach (SourceGrid.Grid grid in displayGrid.Controls.OfType<SourceGrid.Grid>())
			{
				if (grid.DataSource is DevAge.ComponentModel.BoundDataView dataSource)
				{
					foreach (DataRow dr in dataSource.DataSource.Rows)
					{
						dr["checked"] = value;
					}

					// 重新绑定，刷新显示
					grid.DataSource = dataSource;
				}
			}
		}

		/// <summary>
		/// 退出按钮事件
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">e</param>
		private void btnCancel_Click(object sender, EventArgs e)
		{
			Close();
		}


        /// <summary>
        /// 清理资源
        /// </summary>
        /// <param name="disposing">事否需要释放托管资源</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                m_shrinkHelper?.Dispose();
                components?.Dispose();
            }


            base.Dispose(disposing);
        }
	}
}
