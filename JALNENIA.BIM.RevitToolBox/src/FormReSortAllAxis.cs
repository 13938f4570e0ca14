/*
 * Renumbers the grid (axis) labels of a Revit model. The dialog takes two starting labels, checks
 * them, hides itself and hands them to ReSortLable.SortAllAxis. SortAllAxis reads the grids
 * through LZAxisHelper as groups of AxisEquation, orders the groups by start coordinate, builds
 * new labels and has ChangeAxisLable write them back as grid names with a "轴" suffix. AxisEquation
 * turns a grid into plain coordinates: lines are reordered so upright ones run upward in Y and the
 * rest run left to right, with an angle kept to match, while arcs keep their center and end
 * angles. LZMultiGrid wraps a MultiSegmentGrid as its member grids plus a CurveLoop built from
 * their curves.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using JALNENIA.BIM.RevitCommonLib;

namespace JALNENIA.BIM.RevitToolBox
{
	/// <summary>
	/// Dialog that takes a horizontal and a vertical starting label and a direction for each, then
	/// runs the renumbering and shows its result.
	/// </summary>
	public class FormReSortAllAxis : RevitToolFormBase
	{
		private readonly UIDocument uiDoc;

		private readonly Document doc;

		/// <summary>
		/// Set only in btnOk_Click from the text boxes and passed unchanged to ReSortLable; both
		/// stay null until OK succeeds.
		/// </summary>
		private string lableLevel;

		private string lableUpRight;

		/// <summary>
		/// The four grid-group lists are filled once by GetAllTypeAxis at construction: upright
		/// straight groups, other straight groups, straight groups from arcLines, and arc groups.
		/// </summary>
		private List<List<AxisEquation>> listGridsLevel;

		private List<List<AxisEquation>> listGridsUpRight;

		private List<List<AxisEquation>> listGridsArcLine;

		private List<List<AxisEquation>> listGridsArc;

		private List<string> listLevelLables;

		private List<string> listUpRightLables;

		private List<string> multigridLabels;

		public ControlValidator validatorTB;

		private IContainer components;

		private Label lbLevel;

		private Label lbUpRight;

		private TextBox tbLevel;

		private TextBox tbUpRight;

		private Button btnOk;

		private ErrorProvider errorProviderTB;

		private Button btnCancle;

		private GroupBox grpStartLable;

		private GroupBox grpSortLable;

		private ComboBox cmbUpDown;

		private ComboBox cmbLeftRight;
		/// <summary>
		/// Builds no controls and sets no document; only the two-argument constructor gives a
		/// working dialog.
		/// </summary>
		public FormReSortAllAxis()
		{
		}

		/// <summary>
		/// InitializeComponent must run first because the handlers and Load use the controls.
		/// GetAllTypeAxis reads the model now, so these lists reflect the grids when the dialog
		/// opens; SortAllAxis reads the grids again when it runs.
		/// </summary>
		public FormReSortAllAxis(Document doc, UIDocument uiDoc)
		{
			InitializeComponent();
			this.doc = doc;
			this.uiDoc = uiDoc;
			GetAllTypeAxis();
		}

		private void GetAllTypeAxis()
		{
			LZAxisHelper lZAxisHelper = new LZAxisHelper(doc);
			List<List<AxisEquation>> lines = lZAxisHelper.lines;
			List<List<AxisEquation>> arcLines = lZAxisHelper.arcLines;
			List<List<AxisEquation>> lines2 = (from t in lines
				where t.Select((AxisEquation ax) => Convert.ToDouble(ax.lable.Replace("轴", ""))).Count() != 0
				where t.Select((AxisEquation ax) => Convert.ToDouble(ax.lable.Replace("轴", ""))).Max() - t.Select((AxisEquation ax) => Convert.ToDouble(ax.lable.Replace("轴", ""))).Min() > 0.01
				select t).ToList();
			// FirstOrDefault(l => true) is just the first member, which exists because empty
			// groups were filtered out. Upright groups keep their source order.
			listGridsLevel = (from t in lines2
				where t.FirstOrDefault((AxisEquation l) => true).isLine
				where t.FirstOrDefault((AxisEquation l) => true).isUpright
				select t).ToList();
			// Groups whose first line is not upright, with the members of each group reordered by
			// ascending startX.
			listGridsUpRight = (from t in lines2
				where t.FirstOrDefault((AxisEquation l) => true).isLine
				where !t.FirstOrDefault((AxisEquation l) => true).isUpright
				select t.OrderBy((AxisEquation al) => al.startX).ToList()).ToList();
			// Groups from arcLines are split on the first member's isLine, and the members of each
			// group are sorted by startX.
			listGridsArcLine = (from t in arcLines
				where t.FirstOrDefault((AxisEquation l) => true).isLine
				select t.OrderBy((AxisEquation al) => al.startX).ToList()).ToList();
			listGridsArc = (from t in arcLines
				where !t.FirstOrDefault((AxisEquation l) => true).isLine
				select t.OrderBy((AxisEquation al) => al.startX).ToList()).ToList();
		}

		/// <summary>
		/// Swaps start and end of every AxisEquation in place; for lines, SwapStartXYEndXY also
		/// recomputes angle.
		/// </summary>
		private void ReverseGrids(List<List<AxisEquation>> axiss)
		{
			axiss.ForEach(delegate(List<AxisEquation> line)
			{
				line.ForEach(delegate(AxisEquation al)
				{
					al.SwapStartXYEndXY();
				});
			});
		}

		private ReturnResult SortAllLables()
		{
			ReSortLable reSortLable = new ReSortLable(uiDoc.Document, uiDoc, lableLevel, lableUpRight);
			return reSortLable.SortAllAxis();
		}

		/// <summary>
		/// Builds the two labels, rejects equal values, then runs the renumbering. The dialog stays
		/// open when it rejects the input.
		/// </summary>
		private void btnOk_Click(object sender, EventArgs e)
		{
			// ValidateChildren runs the Validating handlers of the visible controls and returns
			// false if any cancels, so invalid input does nothing.
			if (base.ValidateChildren(ValidationConstraints.Visible))
			{
				// When the value has no fractional part, the label is rebuilt from the integer
				// form, e.g. "3" gives 3 - 3 = 0 and then "3". Text that Convert cannot parse
				// throws FormatException out of this handler.
				double num = Convert.ToDouble(tbLevel.Text) - (double)Convert.ToInt32(tbLevel.Text);
				lableLevel = ((num == 0.0) ? $"{Convert.ToInt32(tbLevel.Text)}" : $"{Convert.ToDouble(tbLevel.Text)}");
				double num2 = Convert.ToDouble(tbUpRight.Text) - (double)Convert.ToInt32(tbUpRight.Text);
				lableUpRight = ((num2 == 0.0) ? $"{Convert.ToInt32(tbUpRight.Text)}" : $"{Convert.ToDouble(tbUpRight.Text)}");
				// Equal start values are refused, e.g. "1" and "1" give 1 - 1 = 0, and a message
				// is shown instead.
				if (Convert.ToDouble(lableLevel) - Convert.ToDouble(lableUpRight) == 0.0)
				{
					MessageBox.Show($"横向轴和纵向轴的XY向起始编号不能都为{lableUpRight}");
				}
				else
				{
					// The form is hidden rather than closed while the model is renamed, and Close
					// runs only after the result dialog returns.
					base.Hide();
					ReturnResult returnResult = SortAllLables();
					base.ShowResultTaskDialog("重排轴网编号完成", returnResult.ToString());
					base.Close();
				}
			}
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			base.Close();
		}

		/// <summary>
		/// Restores the two direction choices from values stored on ProjectInformation under fixed
		/// keys. The indexes follow the item order set in InitializeComponent. A missing or
		/// unrecognized value leaves the combo box with no selection.
		/// </summary>
		private void FormReSortAllAxis_Load(object sender, EventArgs e)
		{
			LZDataSave lZDataSave = new LZDataSave(doc.ProjectInformation);
			string data = lZDataSave.GetData("重排轴网向上标识");
			if (!string.IsNullOrEmpty(data))
			{
				if (data == "上")
				{
					cmbUpDown.SelectedIndex = 0;
				}
				else if (data == "下")
				{
					cmbUpDown.SelectedIndex = 1;
				}
			}
			string data2 = lZDataSave.GetData("重排轴网向右标识");
			if (!string.IsNullOrEmpty(data2))
			{
				if (data2 == "右")
				{
					cmbLeftRight.SelectedIndex = 0;
				}
				else if (data2 == "左")
				{
					cmbLeftRight.SelectedIndex = 1;
				}
			}
		}

		/// <summary>
		/// Closes without renaming anything; lableLevel and lableUpRight remain unset.
		/// </summary>
		private void btnCancle_Click(object sender, EventArgs e)
		{
			base.Close();
		}

		/// <summary>
		/// components owns errorProviderTB, so disposing it also releases the error provider.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Lays out the dialog and wires the OK and Cancel clicks and Load. The defaults are "1"
		/// for tbLevel and "A" for tbUpRight. The combo item order here is the one Load indexes
		/// into.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.lbLevel = new System.Windows.Forms.Label();
			this.lbUpRight = new System.Windows.Forms.Label();
			this.tbLevel = new System.Windows.Forms.TextBox();
			this.tbUpRight = new System.Windows.Forms.TextBox();
			this.btnOk = new System.Windows.Forms.Button();
			this.errorProviderTB = new System.Windows.Forms.ErrorProvider(this.components);
			this.btnCancle = new System.Windows.Forms.Button();
			this.grpStartLable = new System.Windows.Forms.GroupBox();
			this.grpSortLable = new System.Windows.Forms.GroupBox();
			this.cmbUpDown = new System.Windows.Forms.ComboBox();
			this.cmbLeftRight = new System.Windows.Forms.ComboBox();
			((System.ComponentModel.ISupportInitialize)(this.errorProviderTB)).BeginInit();
			this.grpStartLable.SuspendLayout();
			this.grpSortLable.SuspendLayout();
			this.SuspendLayout();
			// 
			// lbLevel
			// 
			this.lbLevel.AutoSize = true;
			this.lbLevel.Font = new System.Drawing.Font("Microsoft YaHei UI", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
			this.lbLevel.Location = new System.Drawing.Point(14, 34);
			this.lbLevel.Name = "lbLevel";
			this.lbLevel.Size = new System.Drawing.Size(65, 23);
			this.lbLevel.TabIndex = 3;
			this.lbLevel.Text = "横向轴";
			// 
			// lbUpRight
			// 
			this.lbUpRight.AutoSize = true;
			this.lbUpRight.Font = new System.Drawing.Font("Microsoft YaHei UI", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
			this.lbUpRight.Location = new System.Drawing.Point(129, 34);
			this.lbUpRight.Name = "lbUpRight";
			this.lbUpRight.Size = new System.Drawing.Size(65, 23);
			this.lbUpRight.TabIndex = 4;
			this.lbUpRight.Text = "纵向轴";
			// 
			// tbLevel
			// 
			this.tbLevel.Font = new System.Drawing.Font("Microsoft YaHei UI", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
			this.tbLevel.Location = new System.Drawing.Point(14, 59);
			this.tbLevel.Name = "tbLevel";
			this.tbLevel.Size = new System.Drawing.Size(100, 30);
			this.tbLevel.TabIndex = 1;
			this.tbLevel.Text = "1";
			// 
			// tbUpRight
			// 
			this.tbUpRight.Font = new System.Drawing.Font("Microsoft YaHei UI", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
			this.tbUpRight.Location = new System.Drawing.Point(129, 59);
			this.tbUpRight.Name = "tbUpRight";
			this.tbUpRight.Size = new System.Drawing.Size(100, 30);
			this.tbUpRight.TabIndex = 2;
			this.tbUpRight.Text = "A";
			// 
			// btnOk
			// 
			this.btnOk.Font = new System.Drawing.Font("Microsoft YaHei UI", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
			this.btnOk.Location = new System.Drawing.Point(31, 232);
			this.btnOk.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(88, 36);
			this.btnOk.TabIndex = 6;
			this.btnOk.Text = "确定";
			this.btnOk.UseVisualStyleBackColor = true;
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// errorProviderTB
			// 
			this.errorProviderTB.ContainerControl = this;
			// 
			// btnCancle
			// 
			this.btnCancle.Font = new System.Drawing.Font("Microsoft YaHei UI", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
			this.btnCancle.Location = new System.Drawing.Point(126, 232);
			this.btnCancle.Name = "btnCancle";
			this.btnCancle.Size = new System.Drawing.Size(88, 36);
			this.btnCancle.TabIndex = 7;
			this.btnCancle.Text = "Cancel";
			this.btnCancle.UseVisualStyleBackColor = true;
			this.btnCancle.Click += new System.EventHandler(this.btnCancle_Click);
			// 
			// grpStartLable
			// 
			this.grpStartLable.Controls.Add(this.lbLevel);
			this.grpStartLable.Controls.Add(this.tbUpRight);
			this.grpStartLable.Controls.Add(this.lbUpRight);
			this.grpStartLable.Controls.Add(this.tbLevel);
			this.grpStartLable.Font = new System.Drawing.Font("Microsoft YaHei UI", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
			this.grpStartLable.Location = new System.Drawing.Point(14, 13);
			this.grpStartLable.Name = "grpStartLable";
			this.grpStartLable.Size = new System.Drawing.Size(263, 103);
			this.grpStartLable.TabIndex = 8;
			this.grpStartLable.TabStop = false;
			this.grpStartLable.Text = "设置起始编号";
			// 
			// grpSortLable
			// 
			this.grpSortLable.Controls.Add(this.cmbUpDown);
			this.grpSortLable.Controls.Add(this.cmbLeftRight);
			this.grpSortLable.Font = new System.Drawing.Font("Microsoft YaHei UI", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
			this.grpSortLable.Location = new System.Drawing.Point(14, 129);
			this.grpSortLable.Name = "grpSortLable";
			this.grpSortLable.Size = new System.Drawing.Size(266, 81);
			this.grpSortLable.TabIndex = 9;
			this.grpSortLable.TabStop = false;
			this.grpSortLable.Text = "重排开始方向";
			// 
			// cmbUpDown
			// 
			this.cmbUpDown.Font = new System.Drawing.Font("Microsoft YaHei UI", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
			this.cmbUpDown.FormattingEnabled = true;
			this.cmbUpDown.Items.AddRange(new object[]
			{
				"纵向轴从上往下",
				"纵向轴从下往上"
			});
			this.cmbUpDown.Location = new System.Drawing.Point(125, 35);
			this.cmbUpDown.Name = "cmbUpDown";
			this.cmbUpDown.Size = new System.Drawing.Size(135, 31);
			this.cmbUpDown.TabIndex = 1;
			// 
			// cmbLeftRight
			// 
			this.cmbLeftRight.Font = new System.Drawing.Font("Microsoft YaHei UI", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
			this.cmbLeftRight.FormattingEnabled = true;
			this.cmbLeftRight.Items.AddRange(new object[]
			{
				"横向轴从左往右",
				"横向轴从右往左"
			});
			this.cmbLeftRight.Location = new System.Drawing.Point(6, 35);
			this.cmbLeftRight.Name = "cmbLeftRight";
			this.cmbLeftRight.Size = new System.Drawing.Size(135, 31);
			this.cmbLeftRight.TabIndex = 0;
			// 
			// FormReSortAllAxis
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(292, 280);
			this.Controls.Add(this.grpSortLable);
			this.Controls.Add(this.grpStartLable);
			this.Controls.Add(this.btnCancle);
			this.Controls.Add(this.btnOk);
			this.Font = new System.Drawing.Font("宋体", 100.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.Name = "FormReSortAllAxis";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "ReSortAllAxis";
			this.TopMost = true;
			this.Load += new System.EventHandler(this.FormReSortAllAxis_Load);
			((System.ComponentModel.ISupportInitialize)(this.errorProviderTB)).EndInit();
			this.grpStartLable.ResumeLayout(false);
			this.grpStartLable.PerformLayout();
			this.grpSortLable.ResumeLayout(false);
			this.ResumeLayout(false);

		}
	}
	/// <summary>
	/// Wraps a MultiSegmentGrid. It holds the member grids in GetGridIds order, a CurveLoop
	/// appended from their curves, a representative grid (the first member by default) and an
	/// optional mark point.
	/// </summary>
	public class LZMultiGrid
	{
		private Document m_doc;

		private UIDocument m_uiDoc;

		private Grid m_representGrid;

		private MultiSegmentGrid m_multiGrid;

		private List<Grid> m_listGrids;

		private CurveLoop m_curveLoop;

		private string m_gridLable;

		private bool m_RepGridIsFirst;

		private bool m_RepGridIsLast;

		private XYZ m_markPoint;

		public XYZ MarkPoint => m_markPoint;

		public bool RepGridIsFirst => m_RepGridIsFirst;

		public bool RepGridIsLast => m_RepGridIsLast;

		public List<Grid> ListGrids => m_listGrids;

		public string GridLable
		{
			get
			{
				return m_gridLable;
			}
			set
			{
				m_gridLable = value;
			}
		}

		public CurveLoop Curves
		{
			get
			{
				return m_curveLoop;
			}
			set
			{
				m_curveLoop = value;
			}
		}

		public MultiSegmentGrid MultiGrid => m_multiGrid;

		public Grid RepresentGrid
		{
			get
			{
				return m_representGrid;
			}
			set
			{
				m_representGrid = value;
			}
		}

		/// <summary>
		/// Shallow copy: the grid list, the CurveLoop and the Revit objects are shared with the
		/// source. A null argument leaves every field at its default.
		/// </summary>
		public LZMultiGrid(LZMultiGrid lzMultiGrid)
		{
			if (lzMultiGrid == null)
			{
				return;
			}
			m_doc = lzMultiGrid.m_doc;
			m_uiDoc = lzMultiGrid.m_uiDoc;
			m_multiGrid = lzMultiGrid.m_multiGrid;
			m_representGrid = lzMultiGrid.m_representGrid;
			m_listGrids = lzMultiGrid.m_listGrids;
			m_curveLoop = lzMultiGrid.m_curveLoop;
			m_gridLable = lzMultiGrid.m_gridLable;
			m_RepGridIsFirst = lzMultiGrid.m_RepGridIsFirst;
			m_RepGridIsLast = lzMultiGrid.m_RepGridIsLast;
			m_markPoint = lzMultiGrid.m_markPoint;
		}

		/// <summary>
		/// SetCurves must come before GetRepresentGrid, which reads m_listGrids.
		/// </summary>
		public LZMultiGrid(MultiSegmentGrid multiGrid, UIDocument uiDoc)
		{
			m_doc = uiDoc.Document;
			m_uiDoc = uiDoc;
			m_multiGrid = multiGrid;
			SetCurves();
			m_representGrid = GetRepresentGrid();
		}

		/// <summary>
		/// Same as the two-argument constructor, and also stores the click point as the mark point;
		/// the representative is still the first member, not the one nearest the click.
		/// </summary>
		public LZMultiGrid(MultiSegmentGrid multiGrid, UIDocument uiDoc, XYZ clickPoint)
		{
			m_doc = uiDoc.Document;
			m_uiDoc = uiDoc;
			m_multiGrid = multiGrid;
			SetCurves();
			m_representGrid = GetRepresentGrid();
			m_markPoint = clickPoint;
		}

		/// <summary>
		/// Appends the curves in member order. CurveLoop.Append throws when a curve does not
		/// continue from the end of the loop, so the order from GetGridIds matters.
		/// </summary>
		private void SetCurves()
		{
			m_listGrids = new List<Grid>();
			foreach (ElementId id in m_multiGrid.GetGridIds())
			{
				m_listGrids.Add((Grid)m_doc.GetElement(id));
			}
			m_curveLoop = new CurveLoop();
			m_listGrids.ForEach(delegate(Grid grid)
			{
				m_curveLoop.Append(grid.Curve);
			});
		}

		/// <summary>
		/// Returns a copy whose member list runs in reverse. Line members are fetched again by Id
		/// as the same elements. Each arc member is replaced by a new Grid created on the same arc,
		/// which adds an element to the document. A failing member is reported in a TaskDialog and
		/// skipped, so the result can be shorter than the source.
		/// </summary>
		public LZMultiGrid ReverseCurves()
		{
			LZMultiGrid lZMultiGrid = new LZMultiGrid(this);
			List<Grid> list = new List<Grid>();
			for (int i = 0; i < m_listGrids.Count; i++)
			{
				try
				{
					if (m_listGrids[m_listGrids.Count - 1 - i].Curve is Line)
					{
						list.Add(m_doc.GetElement(m_listGrids[m_listGrids.Count - 1 - i].Id) as Grid);
					}
					else
					{
						Grid grid = Grid.Create(m_doc, (Arc)m_listGrids[m_listGrids.Count - 1 - i].Curve);
						list.Add(grid);
					}
				}
				catch (Exception ex)
				{
					TaskDialog.Show("错误", ex.Message);
				}
			}
			lZMultiGrid.m_listGrids = list;
			return lZMultiGrid;
		}

		/// <summary>
		/// True when both endpoints of sCurve lie within the tolerance of fCurve. A shorter curve
		/// lying on fCurve also counts.
		/// </summary>
		private bool IsSameCurve(Curve fCurve, Curve sCurve)
		{
			if (fCurve.Distance(sCurve.GetEndPoint(0)) < 1.0083333333333331E-05 && fCurve.Distance(sCurve.GetEndPoint(1)) < 1.0083333333333331E-05)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Counts the members lying on the representative's curve, which always includes the
		/// representative itself. If it is the only one, it is returned. Otherwise a new Grid is
		/// created on that curve, and if creation throws the representative is returned. The
		/// representative must be in m_listGrids, or the .Curve access throws.
		/// </summary>
		public Grid GetFirstGrid()
		{
			Curve firstCurve = m_listGrids.FirstOrDefault((Grid f) => f.Id == m_representGrid.Id).Curve;
			List<Grid> list = m_listGrids.Where((Grid f) => IsSameCurve(firstCurve, f.Curve)).ToList();
			if (list.Count <= 1)
			{
				return m_representGrid;
			}
			try
			{
				return (firstCurve is Arc) ? Grid.Create(m_doc, (Arc)firstCurve) : Grid.Create(m_doc, (Line)firstCurve);
			}
			catch
			{
				return m_representGrid;
			}
		}

		/// <summary>
		/// Does the same for the last member. An empty member list throws on the index.
		/// </summary>
		public Grid GetLastGrid()
		{
			Curve lastCurve = m_listGrids.FirstOrDefault((Grid f) => f.Id == m_listGrids[m_listGrids.Count - 1].Id).Curve;
			List<Grid> list = m_listGrids.Where((Grid f) => IsSameCurve(lastCurve, f.Curve)).ToList();
			if (list.Count <= 1)
			{
				return m_listGrids[m_listGrids.Count - 1];
			}
			try
			{
				return (lastCurve is Arc) ? Grid.Create(m_doc, (Arc)lastCurve) : Grid.Create(m_doc, (Line)lastCurve);
			}
			catch
			{
				return m_listGrids[m_listGrids.Count - 1];
			}
		}

		/// <summary>
		/// The first member, or null when the list is empty.
		/// </summary>
		public Grid GetRepresentGrid()
		{
			return m_listGrids.FirstOrDefault();
		}

		/// <summary>
		/// The member whose curve is nearest the point. OrderBy is stable, so on a tie the earlier
		/// member wins.
		/// </summary>
		public Grid GetRepresentGrid(XYZ clickPoint)
		{
			return m_listGrids.OrderBy((Grid g) => g.Curve.Distance(clickPoint)).FirstOrDefault();
		}

		/// <summary>
		/// Without a label it shows an error and returns. With a label it only assigns a fixed
		/// point to m_markPoint and creates nothing in the document.
		/// </summary>
		public void CreatMultiGrid()
		{
			if (m_gridLable == null)
			{
				TaskDialog.Show("错误", "请先添加轴网标注");
				return;
			}
			m_markPoint = new XYZ(1E+13, 1E+13, 1E+18);
		}
	}
	public partial class ReSortLable
	{
		private readonly Document doc;

		private readonly UIDocument uiDoc;

		private const float PRECISION = 1E-05f;

		private const string SPECIALSTR = "&&&36q1&@*asd43%&*&*";

		private const string SPECIALSTR1 = "&@@2532321q&@ewq*";

		/// <summary>
		/// lableLevel and lableUpRight are set by the four-argument constructor and lable by the
		/// three-argument one; each constructor leaves the others null.
		/// </summary>
		private readonly string lableLevel;

		private readonly string lableUpRight;

		private readonly string lable;

		public ReSortLable(Document doc, UIDocument uiDoc, string lableLevel, string lableUpRight)
		{
			this.doc = doc;
			this.uiDoc = uiDoc;
			this.lableLevel = lableLevel;
			this.lableUpRight = lableUpRight;
		}

		/// <summary>
		/// Used with SortPartAxis; lableLevel and lableUpRight stay null.
		/// </summary>
		public ReSortLable(Document doc, UIDocument uiDoc, string lable)
		{
			this.doc = doc;
			this.uiDoc = uiDoc;
			this.lable = lable;
		}

		/// <summary>
		/// Reads the grids again with the same filters as the form. Upright straight groups become
		/// list5, other straight groups become list6 with new text labels, and arc groups are
		/// reordered the same way into list and list2. Only list5 and list6 reach ChangeAxisLable
		/// at the end, and exceptions for multi-grid groups are collected in result.ExceptionAxis.
		/// </summary>
		public ReturnResult SortAllAxis()
		{
			ReturnResult result = new ReturnResult();
			LZAxisHelper lZAxisHelper = new LZAxisHelper(doc);
			List<List<AxisEquation>> lines = lZAxisHelper.lines;
			List<List<AxisEquation>> arcLines = lZAxisHelper.arcLines;
			List<List<AxisEquation>> lines2 = (from t in lines
				where t.Select((AxisEquation ax) => Convert.ToDouble(ax.lable.Replace("轴", ""))).Count() != 0
				where t.Select((AxisEquation ax) => Convert.ToDouble(ax.lable.Replace("轴", ""))).Max() - t.Select((AxisEquation ax) => Convert.ToDouble(ax.lable.Replace("轴", ""))).Min() > 0.01
				select t).ToList();
			List<List<AxisEquation>> list = (from t in lines2
				where t.FirstOrDefault((AxisEquation l) => true).isLine
				where t.FirstOrDefault((AxisEquation l) => true).isUpright
				select t).ToList();
			List<List<AxisEquation>> list2 = (from t in lines2
				where t.FirstOrDefault((AxisEquation l) => true).isLine
				where !t.FirstOrDefault((AxisEquation l) => true).isUpright
				select t.OrderBy((AxisEquation al) => al.startX).ToList()).ToList();
			List<List<AxisEquation>> list3 = (from t in arcLines
				where t.FirstOrDefault((AxisEquation l) => true).isLine
				select t.OrderBy((AxisEquation al) => al.startX).ToList()).ToList();
			List<List<AxisEquation>> list4 = (from t in arcLines
				where !t.FirstOrDefault((AxisEquation l) => true).isLine
				select t.OrderBy((AxisEquation al) => al.startX).ToList()).ToList();
			List<List<AxisEquation>> list5 = new List<List<AxisEquation>>();
			// The sort key is round(startY) when lableUpRight equals one of the first three fixed
			// strings, and round(1/startY - 1e-5) when it equals one of the other three. Example:
			// startY 10.4 in the first case gives 10. If it matches neither set, every key is 0,
			// and because OrderBy is stable the source order is kept.
			foreach (List<AxisEquation> item in list.OrderBy((List<AxisEquation> t) => Math.Round((double)(t.FirstOrDefault((AxisEquation ax) => true)?.startY)) * ((lableUpRight == "下从小往大编号" || lableUpRight == "右从小往大编号" || lableUpRight == "上从大往小编号") ? 1.0 : 0.0) + Math.Round(1.0 / (double)(t.FirstOrDefault((AxisEquation ax) => true)?.startY) - 1E-05f) * ((lableUpRight == "上从小往大编号" || lableUpRight == "下从大往小编号" || lableUpRight == "右从大往小编号") ? 1.0 : 0.0)))
			{
				// A group whose first label passes IsInEvenNo is appended, and any other group is
				// put at the front. Keys A, B, C with B failing give [B, A, C].
				if (IsInEvenNo(Convert.ToDouble(item[0].lable)))
				{
					list5.Add(item);
				}
				else
				{
					list5.Insert(0, item.ToList());
				}
			}
			// lableUpRight must be non-empty here. b2 is not changed inside the loops, so text and
			// the "Z" test give the same answer for every group.
			char b2 = lableUpRight[0];
			List<List<AxisEquation>> list6 = new List<List<AxisEquation>>();
			// Moves the code of a one-character string by one step. The step is +1 or -1 depending
			// on isAfter for four fixed values of lableUpRight (or an empty one), and -1 for any
			// other value. Example: "A" with -1 gives "@".
			Func<string, bool, string> func = delegate(string c, bool isAfter)
			{
				int num6 = Convert.ToChar(c);
				int num7 = (string.IsNullOrEmpty(lableUpRight) ? (isAfter ? 1 : (-1)) : ((!(lableUpRight == "下从小往大编号")) ? ((!(lableUpRight == "下从大往小编号")) ? ((!(lableUpRight == "上从小往大编号")) ? ((lableUpRight == "上从大往小编号") ? 1 : (-1)) : ((!isAfter) ? 1 : (-1))) : (isAfter ? 1 : (-1))) : (isAfter ? 1 : (-1))));
				return Convert.ToChar(num6 + num7).ToString();
			};
			foreach (List<AxisEquation> item2 in list2.OrderBy((List<AxisEquation> t) => Math.Round((double)(t.FirstOrDefault((AxisEquation ax) => true)?.startX)) * ((lableUpRight == "上从小往大编号" || lableUpRight == "下从小往大编号" || lableUpRight == "右从大往小编号") ? 1.0 : 0.0) + Math.Round(1.0 / (double)(t.FirstOrDefault((AxisEquation ax) => true)?.startX) - 1E-05f) * ((lableUpRight == "下从大往小编号" || lableUpRight == "上从大往小编号" || lableUpRight == "右从小往大编号") ? 1.0 : 0.0)))
			{
				string text = func(b2.ToString(), false);
				if (string.IsNullOrEmpty(text))
				{
					break;
				}
				// When the isAfter step turns b2 into "Z" (e.g. '[' stepped by -1), the group is
				// added with its current labels unchanged.
				if (func(b2.ToString(), true) == "Z")
				{
					list6.Add(item2);
					continue;
				}
				// When multiLineGrid returns anything, only the group whose first item is the
				// first element of list2[0] is relabelled, and every other group goes into
				// ExceptionAxis. IndexOf compares references, since AxisEquation does not override
				// Equals.
				if (multiLineGrid(list2[0][0].grid, list2).Count > 0)
				{
					if (list2[0].IndexOf(item2[0]) == 0)
					{
						// The last character of text minus one, e.g. "B" gives 'A', is passed to
						// text1212 to build the label.
						char character = (char)(Convert.ToChar(text.Substring(text.Length - 1)) - 1);
						// The new AxisEquation re-reads its geometry from the grid and only its
						// lable is replaced, so the source items keep their old labels.
						list6.Add(item2.Select((AxisEquation t) => new AxisEquation(t.grid)
						{
							lable = text1212(character)
						}).ToList());
					}
					else
					{
						result.ExceptionAxis.Add(new AxisEquation(item2[0].grid));
					}
				}
				else
				{
					// Every grid in the group gets the same text label.
					list6.Add(item2.Select((AxisEquation t) => new AxisEquation(t.grid)
					{
						lable = text
					}).ToList());
				}
			}
			// list is reused for the straight groups from arcLines, with the same key rule but
			// without the 1e-5 offset, and the same front or back placement.
			list = new List<List<AxisEquation>>();
			foreach (List<AxisEquation> item3 in list3.OrderBy((List<AxisEquation> t) => Math.Round(t.FirstOrDefault((AxisEquation ax) => true).startY) * ((lableUpRight == "下从小往大编号" || lableUpRight == "右从小往大编号" || lableUpRight == "上从大往小编号") ? 1.0 : 0.0) + Math.Round(1.0 / t.FirstOrDefault((AxisEquation ax) => true).startY) * ((lableUpRight == "上从小往大编号" || lableUpRight == "下从大往小编号" || lableUpRight == "右从大往小编号") ? 1.0 : 0.0)))
			{
				if (IsInEvenNo(Convert.ToDouble(item3[0].lable)))
				{
					list.Add(item3);
				}
				else
				{
					list.Insert(0, item3.ToList());
				}
			}
			// list2 is reused for the arc groups. Here the key uses startX and 1/startX without
			// rounding, and the labelling follows the same steps as the straight loop, with
			// multiArcGrid and list4.
			list2 = new List<List<AxisEquation>>();
			foreach (List<AxisEquation> item4 in list4.OrderBy((List<AxisEquation> t) => t.FirstOrDefault((AxisEquation ax) => true).startX * ((lableUpRight == "上从小往大编号" || lableUpRight == "下从小往大编号" || lableUpRight == "右从大往小编号") ? 1.0 : 0.0) + 1.0 / t.FirstOrDefault((AxisEquation ax) => true).startX * ((lableUpRight == "下从大往小编号" || lableUpRight == "上从大往小编号" || lableUpRight == "右从小往大编号") ? 1.0 : 0.0)))
			{
				string text2 = func(b2.ToString(), false);
				if (string.IsNullOrEmpty(text2))
				{
					break;
				}
				if (func(b2.ToString(), true) == "Z")
				{
					list2.Add(item4);
					continue;
				}
				if (multiArcGrid(list4[0][0].grid, list4).Count > 0)
				{
					if (list4[0].IndexOf(item4[0]) == 0)
					{
						char character2 = (char)(Convert.ToChar(text2.Substring(text2.Length - 1)) - 1);
						list2.Add(item4.Select((AxisEquation t) => new AxisEquation(t.grid)
						{
							lable = text1212(character2)
						}).ToList());
					}
					else
					{
						result.ExceptionAxis.Add(new AxisEquation(item4[0].grid));
					}
				}
				else
				{
					list2.Add(item4.Select((AxisEquation t) => new AxisEquation(t.grid)
					{
						lable = text2
					}).ToList());
				}
			}
			// Setting Grid.Name changes the document, so this needs an open Revit transaction
			// around the call.
			ChangeAxisLable(list5, list6, doc);
			return result;
		}

		/// <summary>
		/// The same list is passed as both arguments, so each group goes through the rename loops
		/// twice with the same labels. The start axis found by the static overload is discarded,
		/// and an empty ReturnResult is returned.
		/// </summary>
		public ReturnResult SortPartAxis()
		{
			AxisEquation startSelectAxis;
			List<List<AxisEquation>> list = SortPartAxis(out startSelectAxis, uiDoc, doc, lable);
			ChangeAxisLable(list, list, doc);
			return new ReturnResult();
		}

		/// <summary>
		/// For each list, groups with more than one member and no MultiGrid are renamed first, then
		/// groups whose first item has a MultiGrid. A plain group with a single member keeps its
		/// name. Label "3" becomes "3轴".
		/// </summary>
		public static void ChangeAxisLable(List<List<AxisEquation>> axisLevel, List<List<AxisEquation>> axisUpRight, Document document)
		{
			foreach (List<AxisEquation> item in axisLevel)
			{
				if (item.Count((AxisEquation t) => true) != 1 && item.FirstOrDefault((AxisEquation t) => true).MultiGrid == null)
				{
					foreach (AxisEquation item2 in item)
					{
						item2.grid.Name = item2.lable + "轴";
					}
				}
			}
			foreach (List<AxisEquation> item3 in axisLevel)
			{
				if (item3.FirstOrDefault((AxisEquation t) => true).MultiGrid != null)
				{
					foreach (AxisEquation item4 in item3)
					{
						item4.grid.Name = item4.lable + "轴";
					}
				}
			}
			foreach (List<AxisEquation> item5 in axisUpRight)
			{
				if (item5.Count != 1 && item5.FirstOrDefault((AxisEquation t) => true).MultiGrid == null)
				{
					foreach (AxisEquation item6 in item5)
					{
						item6.grid.Name = item6.lable + "轴";
					}
				}
			}
			foreach (List<AxisEquation> item7 in axisUpRight)
			{
				if (item7.FirstOrDefault((AxisEquation t) => true).MultiGrid != null)
				{
					foreach (AxisEquation item8 in item7)
					{
						item8.grid.Name = item8.lable + "轴";
					}
				}
			}
			// Each call adds another subscription of Application_FailuresProcessing to the
			// application-wide FailuresProcessing event.
			document.Application.FailuresProcessing += Application_FailuresProcessing;
		}

		/// <summary>
		/// Drops every group that holds the first or last selected element, then applies the
		/// numeric label filter used elsewhere. The selection must not be empty.
		/// </summary>
		public static List<List<AxisEquation>> SortPartAxis(out AxisEquation startSelectAxis, UIDocument uiDoc, Document doc, string lable)
		{
			LZAxisHelper LZAxisHelper = new LZAxisHelper(doc);
			List<List<AxisEquation>> lines = LZAxisHelper.lines;
			List<List<AxisEquation>> arcLines = LZAxisHelper.arcLines;
			// Line groups are sorted by centerPoint.X. For lines that value is the sum of both
			// endpoints, which gives the same order as the midpoints.
			List<List<AxisEquation>> lines2 = (from t in lines
				where !(t.Count((AxisEquation ax) => doc.GetElement(uiDoc.Selection.GetElementIds().FirstOrDefault((ElementId t1) => true)).Id == ax.grid.Id || doc.GetElement(uiDoc.Selection.GetElementIds().LastOrDefault((ElementId t2) => true)).Id == ax.grid.Id) > 0)
				select t.OrderBy((AxisEquation g) => g.centerPoint.X).ToList()).ToList();
			List<List<AxisEquation>> lines3 = (from t in lines2
				where t.Select((AxisEquation ax) => Convert.ToDouble(ax.lable.Replace("轴", ""))).Count() != 0
				where t.Select((AxisEquation ax) => Convert.ToDouble(ax.lable.Replace("轴", ""))).Max() - t.Select((AxisEquation ax) => Convert.ToDouble(ax.lable.Replace("轴", ""))).Min() > 0.01
				select t).ToList();
			// Arc members are sorted by the distance from the center to the start point, largest
			// first, which for an arc is its radius.
			List<List<AxisEquation>> list = (from t in arcLines
				where !(t.Count((AxisEquation ax) => doc.GetElement(uiDoc.Selection.GetElementIds().FirstOrDefault((ElementId t1) => true)).Id == ax.grid.Id || doc.GetElement(uiDoc.Selection.GetElementIds().LastOrDefault((ElementId t2) => true)).Id == ax.grid.Id) > 0)
				select t.OrderByDescending((AxisEquation g) => g.centerPoint.DistanceTo(g.grid.Curve.GetEndPoint(0))).ToList()).ToList();
			List<List<AxisEquation>> arcs = (from t in list
				where t.Select((AxisEquation ax) => Convert.ToDouble(ax.lable.Replace("轴", ""))).Count() != 0
				where t.Select((AxisEquation ax) => Convert.ToDouble(ax.lable.Replace("轴", ""))).Max() - t.Select((AxisEquation ax) => Convert.ToDouble(ax.lable.Replace("轴", ""))).Min() > 0.01
				select t).ToList();
			return ReSortLable.SortPartAxis(lines3, arcs, out startSelectAxis, doc, lable);
		}
	}
	/// <summary>
	/// Holds one grid as plain numbers: its endpoints, angle, orientation flags, center, and its
	/// name without the "轴" suffix as lable.
	/// </summary>
	public class AxisEquation
	{
		private const float FPRECESION = 0.001f;

		private const double pointX = 1E+13;

		private LZMultiGrid m_MultiGrid;

		/// <summary>
		/// Read from the grid name and replaced in SortAllAxis by the new label that
		/// ChangeAxisLable writes back.
		/// </summary>
		public string lable;

		public Reference reference;

		public ControlAxisType controlType;

		private double m_startX;

		private double m_startY;

		private double m_endX;

		private double m_endY;

		private XYZ m_centerPoint;

		private double m_startAngel;

		private double m_endAngel;

		private Grid m_grid;

		private double m_angle;

		private bool m_isLine;

		private bool m_isUpright;

		/// <summary>
		/// Set when IsAppend accepts the text of startX or endX, after which the coordinates were
		/// swapped.
		/// </summary>
		private bool m_isAppend;

		private double m_slope;

		private double m_yDistance;

		private Arc m_arc;

		public double startX
		{
			get
			{
				return m_startX;
			}
			set
			{
				m_startX = value;
			}
		}

		public double startY
		{
			get
			{
				return m_startY;
			}
			set
			{
				m_startY = value;
			}
		}

		public double endX
		{
			get
			{
				return m_endX;
			}
			set
			{
				m_endX = value;
			}
		}

		public double endY
		{
			get
			{
				return m_endY;
			}
			set
			{
				m_endY = value;
			}
		}

		public XYZ centerPoint
		{
			get
			{
				return m_centerPoint;
			}
			set
			{
				m_centerPoint = value;
			}
		}

		public double startAngel
		{
			get
			{
				return m_startAngel;
			}
			set
			{
				m_startAngel = value;
			}
		}

		public double endAngel
		{
			get
			{
				return m_endAngel;
			}
			set
			{
				m_endAngel = value;
			}
		}

		public Grid grid
		{
			get
			{
				return m_grid;
			}
			set
			{
				m_grid = value;
			}
		}

		public double angle
		{
			get
			{
				return m_angle;
			}
			set
			{
				m_angle = value;
			}
		}

		public bool isLine
		{
			get
			{
				return m_isLine;
			}
			private set
			{
				m_isLine = value;
			}
		}

		public bool isUpright
		{
			get
			{
				return m_isUpright;
			}
			private set
			{
				m_isUpright = value;
			}
		}

		public bool isAppend
		{
			get
			{
				return m_isAppend;
			}
			set
			{
				m_isAppend = value;
			}
		}

		public double slope
		{
			get
			{
				return m_slope;
			}
			private set
			{
				m_slope = value;
			}
		}

		public double yDistance
		{
			get
			{
				return m_yDistance;
			}
			private set
			{
				m_yDistance = value;
			}
		}

		public Arc Arc
		{
			get
			{
				return m_arc;
			}
			private set
			{
				m_arc = value;
			}
		}

		public LZMultiGrid MultiGrid
		{
			get
			{
				return m_MultiGrid;
			}
			set
			{
				m_MultiGrid = value;
			}
		}

		/// <summary>
		/// Takes its geometry from the multi-grid's RepresentGrid, and the given center replaces
		/// the computed one.
		/// </summary>
		public AxisEquation(LZMultiGrid multiGrid, XYZ center)
		{
			MultiGrid = multiGrid;
			Initialize(multiGrid.RepresentGrid);
			centerPoint = center;
		}

		public AxisEquation(LZMultiGrid multiGrid)
		{
			MultiGrid = multiGrid;
			Initialize(multiGrid.RepresentGrid);
		}

		public AxisEquation(Grid grid)
		{
			Initialize(grid);
		}

		public AxisEquation(Grid grid, XYZ center)
		{
			Initialize(grid);
			centerPoint = center;
		}

		/// <summary>
		/// A segment whose X values differ by less than 1e-5 (a vertical one) is treated as not a
		/// line, and the constructor stops with no angle set.
		/// </summary>
		public AxisEquation(double startX, double startY, double endX, double endY)
		{
			this.startX = startX;
			this.startY = startY;
			this.endX = endX;
			this.endY = endY;
			isLine = Math.Abs(this.startX - this.endX) >= 1E-05f;
			if (!isLine)
			{
				return;
			}
			// |dx| < |dy| marks the line upright, e.g. (0,0)-(1,5). The base angle is
			// atan(|dy|/|dx|) in [0, π/2], taken from the Y axis for upright lines, then moved to
			// its quadrant by direction. (0,0)-(1,1) is not upright, and both coordinates rise, so
			// the angle stays π/4.
			isUpright = Math.Abs(this.startX - this.endX) < Math.Abs(this.startY - this.endY);
			angle = Math.Atan(Math.Abs(this.endY - this.startY) / Math.Abs(this.endX - this.startX));
			if (isUpright)
			{
				GetAngel();
			}
			if (this.startX > this.endX)
			{
				if (this.startY > this.endY)
				{
					angle = 2.0 * Math.PI - angle;
				}
				else
				{
					angle += Math.PI;
				}
			}
			else if (this.startY > this.endY)
			{
				angle = Math.PI - angle;
			}
			// When startX prints with a last digit from 1 to 9, e.g. 12.5, X and Y are swapped on
			// both ends. When endX does, the ends are swapped. Both swaps can happen.
			if (IsAppend(this.startX.ToString()))
			{
				isAppend = true;
				SwapXY();
			}
			if (IsAppend(this.endX.ToString()))
			{
				isAppend = true;
				SwapStartXYEndXY();
			}
			// Final ordering: upright lines keep startY ≤ endY and other lines keep startX ≤ endX,
			// with the angle adjusted when the ends are swapped.
			if (isUpright)
			{
				if (this.startY <= this.endY)
				{
					return;
				}
				double num = this.startY;
				double num2 = this.startX;
				this.startX = this.endX;
				this.startY = this.endY;
				this.endX = num2;
				this.endY = num;
				if (this.startX < this.endX)
				{
					angle = 2.0 * Math.PI - angle;
				}
				else
				{
					angle = Math.PI - angle;
				}
			}
			else
			{
				if (this.startX <= this.endX)
				{
					return;
				}
				double num3 = this.startX;
				double num4 = this.startY;
				this.startX = this.endX;
				this.startY = this.endY;
				this.endX = num3;
				this.endY = num4;
				if (this.startY < this.endY)
				{
					angle += Math.PI;
				}
				else
				{
					angle = 2.0 * Math.PI - angle;
				}
			}
		}

		/// <summary>
		/// Same steps as the four-value constructor, with the center point stored first.
		/// </summary>
		public AxisEquation(double startX, double startY, double endX, double endY, XYZ centerPoint)
		{
			this.startX = startX;
			this.startY = startY;
			this.endX = endX;
			this.endY = endY;
			this.centerPoint = centerPoint;
			isLine = Math.Abs(this.startX - this.endX) >= 1E-05f;
			if (!isLine)
			{
				return;
			}
			isUpright = Math.Abs(this.startX - this.endX) < Math.Abs(this.startY - this.endY);
			angle = Math.Atan(Math.Abs(this.endY - this.startY) / Math.Abs(this.endX - this.startX));
			if (isUpright)
			{
				GetAngel();
			}
			if (this.startX > this.endX)
			{
				if (this.startY > this.endY)
				{
					angle = 2.0 * Math.PI - angle;
				}
				else
				{
					angle += Math.PI;
				}
			}
			else if (this.startY > this.endY)
			{
				angle = Math.PI - angle;
			}
			if (IsAppend(this.startX.ToString()))
			{
				isAppend = true;
				SwapXY();
			}
			if (IsAppend(this.endX.ToString()))
			{
				isAppend = true;
				SwapStartXYEndXY();
			}
			if (isUpright)
			{
				if (this.startY <= this.endY)
				{
					return;
				}
				double num = this.startY;
				double num2 = this.startX;
				this.startX = this.endX;
				this.startY = this.endY;
				this.endX = num2;
				this.endY = num;
				if (this.startX < this.endX)
				{
					angle = 2.0 * Math.PI - angle;
				}
				else
				{
					angle = Math.PI - angle;
				}
			}
			else
			{
				if (this.startX <= this.endX)
				{
					return;
				}
				double num3 = this.startX;
				double num4 = this.startY;
				this.startX = this.endX;
				this.startY = this.endY;
				this.endX = num3;
				this.endY = num4;
				if (this.startY < this.endY)
				{
					angle += Math.PI;
				}
				else
				{
					angle = 2.0 * Math.PI - angle;
				}
			}
		}

		/// <summary>
		/// Stores only the center and the two angles; isLine stays false.
		/// </summary>
		public AxisEquation(double radius, double startAngel, double endAngel, XYZ centerPoint)
		{
			this.centerPoint = centerPoint;
			this.startAngel = startAngel;
			this.endAngel = endAngel;
		}

		public AxisEquation(Arc arc)
		{
			Arc = arc;
		}

		/// <summary>
		/// isLine stays false here, so GetSlope returns the given slope as it is.
		/// </summary>
		public AxisEquation(double startX, double startY, double slope)
		{
			this.startX = startX;
			this.startY = startY;
			this.slope = slope;
		}

		/// <summary>
		/// For a line, centerPoint is the sum of both endpoints, twice the midpoint: (0,0,0) and
		/// (2,4,0) give (2,4,0). Unlike the coordinate constructors, the final swaps here go
		/// through SwapStartXYEndXY, which recomputes angle before the adjustment that follows. For
		/// an arc, each end angle is the unsigned angle, from 0 to π, between the X axis and the
		/// direction of that end point from the origin. Other curve types set only grid and lable.
		/// </summary>
		private void Initialize(Grid grid)
		{
			this.grid = grid;
			if (grid.Curve is Line)
			{
				isLine = true;
				startX = grid.Curve.GetEndPoint(0).X;
				startY = grid.Curve.GetEndPoint(0).Y;
				endX = grid.Curve.GetEndPoint(1).X;
				endY = grid.Curve.GetEndPoint(1).Y;
				centerPoint = grid.Curve.GetEndPoint(0).Add(grid.Curve.GetEndPoint(1));
				isUpright = Math.Abs(startX - endX) < Math.Abs(startY - endY);
				angle = Math.Atan(Math.Abs(endY - startY) / Math.Abs(endX - startX));
				if (isUpright)
				{
					GetAngel();
				}
				if (startX > endX)
				{
					if (startY > endY)
					{
						angle = 2.0 * Math.PI - angle;
					}
					else
					{
						angle += Math.PI;
					}
				}
				else if (startY > endY)
				{
					angle = Math.PI - angle;
				}
				if (IsAppend(startX.ToString()))
				{
					isAppend = true;
					SwapXY();
				}
				if (IsAppend(endX.ToString()))
				{
					isAppend = true;
					SwapStartXYEndXY();
				}
				if (isUpright)
				{
					if (startY > endY)
					{
						SwapStartXYEndXY();
						if (startX < endX)
						{
							angle = 2.0 * Math.PI - angle;
						}
						else
						{
							angle = Math.PI - angle;
						}
					}
				}
				else if (startX > endX)
				{
					SwapStartXYEndXY();
					if (startY < endY)
					{
						angle += Math.PI;
					}
					else
					{
						angle = 2.0 * Math.PI - angle;
					}
				}
			}
			else if (grid.Curve is Arc)
			{
				isLine = false;
				startX = grid.Curve.GetEndPoint(0).X;
				startY = grid.Curve.GetEndPoint(0).Y;
				endX = grid.Curve.GetEndPoint(1).X;
				endY = grid.Curve.GetEndPoint(1).Y;
				Arc = (Arc)grid.Curve;
				startAngel = grid.Curve.Evaluate(0.0, normalized: true).Normalize().AngleTo(XYZ.BasisX);
				endAngel = grid.Curve.Evaluate(1.0, normalized: true).Normalize().AngleTo(XYZ.BasisX);
				centerPoint = ((Arc)grid.Curve).Center;
			}
			lable = grid.Name.Replace("轴", "");
		}

		/// <summary>
		/// Swaps X and Y on both ends; angle and the flags are left as they are.
		/// </summary>
		private void SwapXY()
		{
			double num = startX;
			startX = startY;
			startY = num;
			double num2 = endX;
			endX = endY;
			endY = num2;
		}

		/// <summary>
		/// True only when the last character is a digit from 1 to 9: "12.5" gives true and "10"
		/// gives false. An empty string gives false.
		/// </summary>
		private bool IsAppend(string str)
		{
			int result = 0;
			if (str.Length - 1 < 0)
			{
				return false;
			}
			if (!int.TryParse(str.Substring(str.Length - 1), out result))
			{
				return false;
			}
			if (result % 10 != 0)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Measures the angle from the Y axis instead of the X axis and wraps it into [0, 2π): π/3
		/// becomes π/6.
		/// </summary>
		private void GetAngel()
		{
			angle = Math.PI / 2.0 - angle;
			if (angle < 0.0)
			{
				angle += 2.0 * Math.PI;
			}
		}

		/// <summary>
		/// Swaps the ends, then for lines recomputes angle from scratch with the same quadrant
		/// rules as the constructors; isUpright is not re-evaluated.
		/// </summary>
		public void SwapStartXYEndXY()
		{
			double num = startX;
			double num2 = startY;
			startX = endX;
			startY = endY;
			endX = num;
			endY = num2;
			if (isLine)
			{
				angle = Math.Atan(Math.Abs(endY - startY) / Math.Abs(endX - startX));
				if (isUpright)
				{
					GetAngel();
				}
				if (startX > endX)
				{
					if (startY > endY)
					{
						angle = 2.0 * Math.PI - angle;
					}
					else
					{
						angle += Math.PI;
					}
				}
				else if (startY > endY)
				{
					angle = Math.PI - angle;
				}
			}
		}

		/// <summary>
		/// Computed on demand and cached in slope, but 0 counts as not yet computed, so a
		/// horizontal line recomputes it on each call. (0,0)-(2,4) gives -4 / -2 = 2.
		/// </summary>
		public double GetSlope()
		{
			if (isLine && slope == 0.0)
			{
				slope = (startY - endY) / (startX - endX);
			}
			return slope;
		}

		/// <summary>
		/// Y-intercept startY - slope·startX, cached the same way: start (1,3) with slope 2 gives
		/// 1. Non-lines return the stored value, 0 unless set.
		/// </summary>
		public double GetYDistance()
		{
			if (isLine && yDistance == 0.0)
			{
				m_yDistance = startY - GetSlope() * startX;
			}
			return yDistance;
		}

		/// <summary>
		/// Returns angle minus π/2, e.g. π gives π/2; GetCosA returns its negation.
		/// </summary>
		public double GetSinA()
		{
			return angle - Math.PI / 2.0;
		}

		public double GetCosA()
		{
			return 0.0 - GetSinA();
		}
	}
}
