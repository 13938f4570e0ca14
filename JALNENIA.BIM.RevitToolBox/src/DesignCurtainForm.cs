/*
 * Hosts a modal editor for one curtain wall, drawn as a 2D preview in a picture box. The
 * constructor only stores the wall, its grid and the two points. Load then builds an
 * OperateCurtainData and a RevitCurtain that share the same panel and vertex lists, draws the
 * preview and fills the mullion and panel type pickers. Toolbar buttons pick a tool by setting
 * m_currentOperationType and the checked button. The mouse handlers then branch on that tool to
 * edit m_revitCurtain's grids. After each edit they run CheckAndDivideCells and
 * CheckAttachCurtainGrid, copy Panels across and redraw through a new PreviewCurtain. OK checks
 * the inputs, sets ModalResult, hides the form, calls SetLines and closes; Cancel sets ModalResult
 * to Cancel and closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Autodesk.Revit.DB;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using JALNENIA.BIM.RevitCommonLib;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// Edits a curtain wall's grids, mullions and panels on a 2D preview; the changes are written
    /// back through RevitCurtain.SetLines when OK is pressed.
    /// </summary>
    public class DesignCurtainForm : RevitToolFormBase
    {
        /// <summary>
        /// Text that does not parse reads as 0, so an empty box gives 0 rather than an error.
        /// </summary>
        public int Offset { get { int offset; return int.TryParse(tbOffset.Text, out offset) ? offset : 0; } }
        /// <summary>
        /// With neither Left nor Right checked the value is Middle; Middle is also the designer's
        /// default radio button.
        /// </summary>
        public VertAlineType VertType { get { return rdbLeft.Checked ? VertAlineType.Left : (rdbRight.Checked ? VertAlineType.Right : VertAlineType.Middle); } }
        /// <summary>
        /// Up is tested before Down, and with neither checked the result is Middle, which is
        /// rdbMid's designer default.
        /// </summary>
        public HorizAlineType HorizType { get { return rdbUp.Checked ? HorizAlineType.Up : (rdbDown.Checked ? HorizAlineType.Down : HorizAlineType.Middle); } }
        /// <summary>
        /// Empty or unparsable text gives 0, so a blank spacing box, which the validator allows,
        /// reaches SetLines as 0.
        /// </summary>
        public double VertSpacing { get { double value; return double.TryParse(tbVertSpacing.Text, out value) ? value : 0; } }
        public double HorizSpacing { get { double value; return double.TryParse(tbHorizSpacing.Text, out value) ? value : 0; } }
        /// <summary>
        /// Parsed as double although the validator on this box only accepts integer text or blank;
        /// for example "3" gives 3.0 and "" gives 0.
        /// </summary>
        public double VertOffset { get { double value; return double.TryParse(tbVertOffset.Text, out value) ? value : 0; } }
        public double HorizOffset { get { double value; return double.TryParse(tbHorizOffset.Text, out value) ? value : 0; } }

        /// <summary>
        /// Only the vertical mullion type is returned; the value is null until Load has built
        /// m_revitCurtain.
        /// </summary>
        public MullionType CurrentMullionType { get { return m_revitCurtain == null ? null : m_revitCurtain.CurtainType.VertMullionType; } }
        /// <summary>
        /// Looked up by display name, so two panel types with the same name resolve to the first
        /// one.
        /// </summary>
        public ElementType CurrentElementType { get { return (m_panelTypes == null || autoCmbPanelType.SelectedIndex < 0) ? null : m_panelTypes.FirstOrDefault(t => t.Name == autoCmbPanelType.SelectedItem.ToString()); } }

        /// <summary>
        /// The same instance the form edits and passes to child forms; null until Load runs.
        /// </summary>
        public RevitCurtain RevitCurtain { get { return m_revitCurtain; } }

        /// <summary>
        /// 确定或取消
        /// </summary>
        public ModalResult ModalResult { get; private set; }

        /// <summary>
        /// 幕墙所在的文档
        /// </summary>
        public Document Document { get { return m_lzDocument.Doc; } }

        private LzDocument m_lzDocument;
        /// <summary>
        /// True only while btnMoveGrid is the checked tool; SetSelBtn recomputes it on every tool
        /// change, and MouseMove and MouseClick branch on it.
        /// </summary>
        private bool m_lineMoveSelected;
        /// <summary>
        /// The grid passed in at construction, used to build OperateCurtainData; btnOk_Click clears
        /// it before SetLines.
        /// </summary>
        private CurtainGrid m_selCurtainGrid;
        private Wall m_curtainWall;
        /// <summary>
        /// The wall's curve from WallFormUtilities, given both to OperateCurtainData and to
        /// RevitCurtain.
        /// </summary>
        private Curve m_originCurve;

        private RevitCurtain m_revitCurtain;
        /// <summary>
        /// Holds the checked panel and vertex data; after every grid or mullion change its
        /// CheckAttachCurtainGrid runs and its Panels list is assigned back to
        /// m_revitCurtain.Panels.
        /// </summary>
        private OperateCurtainData m_operateCurtainData;

        private XYZ m_startPoint;
        private XYZ m_endPoint;
        /// <summary>
        /// Selects what a click or drag in the preview does; SelectLine at construction and after
        /// most finished or abandoned operations.
        /// </summary>
        private CurtainOperationType m_currentOperationType;
        /// <summary>
        /// Last left-button press in picture box pixels; the start point for AddLine and MoveLine
        /// and the panel point for a single panel type change.
        /// </summary>
        private System.Drawing.Point m_lastPoint;

        /// <summary>
        /// Remembered so SetSelBtn can uncheck the previous tool and the toolbar acts like a radio
        /// group.
        /// </summary>
        private ToolStripButton m_lastSelectBtn;

        private List<Family> m_mullionFamilies;
        /// <summary>
        /// Filled in DisplayTypeCmbAndOffset; the panel combo shows only their names, so lookups go
        /// back through this list by name.
        /// </summary>
        private List<ElementType> m_panelTypes;

        private bool m_manualInput;
        private ControlValidator m_controlValidator;//控件验证

        /// <summary>
        /// Designer container; it owns errorProviderTip and is disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.PictureBox pbPreviewUI;
        private System.Windows.Forms.ToolStrip tsOperation;
        private System.Windows.Forms.ToolStripButton btnAddGrid;
        private System.Windows.Forms.ToolStripButton btnMoveGrid;
        private System.Windows.Forms.ToolStripButton btnDeleteGrid;
        private System.Windows.Forms.ToolStripButton btnClearGrid;
        private System.Windows.Forms.ToolStripSeparator tssp2;
        private System.Windows.Forms.ToolStripButton btnDesignMillion;
        private System.Windows.Forms.ToolStripButton btnLineMullion;
        private System.Windows.Forms.ToolStripButton btnSegmentMullion;
        private System.Windows.Forms.ToolStripButton btnDeleteMullion;
        private System.Windows.Forms.ToolStripButton btnClearMullion;
        private System.Windows.Forms.ToolStripSeparator tsps3;
        private System.Windows.Forms.ToolStripButton btnDisplayHidePanel;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancle;
        private System.Windows.Forms.GroupBox grpDesignGrids;
        private System.Windows.Forms.GroupBox grpVertAlineType;
        private System.Windows.Forms.GroupBox grpHorizAlineType;
        private System.Windows.Forms.Label lbVertOffset;
        private System.Windows.Forms.Label lbVertSpacing;
        private System.Windows.Forms.Label lbHorizOffset;
        private System.Windows.Forms.Label lbHorizSpacing;
        private System.Windows.Forms.TextBox tbVertOffset;
        private System.Windows.Forms.TextBox tbVertSpacing;
        private System.Windows.Forms.TextBox tbHorizOffset;
        private System.Windows.Forms.TextBox tbHorizSpacing;
        private System.Windows.Forms.RadioButton rdbRight;
        private System.Windows.Forms.RadioButton rdbVertMid;
        private System.Windows.Forms.RadioButton rdbLeft;
        private System.Windows.Forms.RadioButton rdbUp;
        private System.Windows.Forms.RadioButton rdbMid;
        private System.Windows.Forms.RadioButton rdbDown;
        private System.Windows.Forms.Button btnGridsOk;
        private System.Windows.Forms.ToolStripButton btnDesignGrid;
        private System.Windows.Forms.ToolStripButton btnDeleteSeg;
        private System.Windows.Forms.ToolStripButton btnAddSeg;
        private System.Windows.Forms.ToolStripButton btnChangeAllPanelType;
        private System.Windows.Forms.ToolStripButton btnChangeSignlPanelType;
        private GroupCombo gcmbMullionType;
        private System.Windows.Forms.Label lbMullionType;
        private System.Windows.Forms.Label lbPanelType;
        private AutoSizeComboBox autoCmbPanelType;
        private System.Windows.Forms.ToolStripSeparator tssp1;
        private System.Windows.Forms.ToolStripSeparator tssp4;
        private System.Windows.Forms.Button btnPanelTypeApply;
        private System.Windows.Forms.Label lbCurrentOperateStatus;
        private System.Windows.Forms.ToolStripButton btnSelected;
        private System.Windows.Forms.Label lbOffset;
        private System.Windows.Forms.TextBox tbOffset;
        private System.Windows.Forms.ErrorProvider errorProviderTip;
        private System.Windows.Forms.CheckBox chkIsInput;

        /// <summary>
        /// The wall curve is read first because InitializeCustomComponent later passes it to both
        /// curtain objects.
        /// </summary>
        public DesignCurtainForm(LzDocument lzDocument, Wall curtainWall, CurtainGrid curtainGrid, XYZ startPoint, XYZ endPoint)
        {
            this.Text = "设计墙体";
            this.m_lzDocument = lzDocument;

            m_originCurve = WallFormUtilities.GetWallCurve(curtainWall);
            this.m_selCurtainGrid = curtainGrid;
            this.m_curtainWall = curtainWall;
            this.m_startPoint = startPoint;
            this.m_endPoint = endPoint;
            m_currentOperationType = CurtainOperationType.SelectLine;
            // Only the designer controls are built here; the curtain data and the preview wait for
            // Load because they need the controls' sizes and this.Document.
            this.InitializeComponent();

        }
        #region 初始方法
        /// <summary>
        /// Called once from Load; the order matters because the preview and the validators need
        /// m_revitCurtain and Document.
        /// </summary>
        private void InitializeCustomComponent()
        {
            // Runs first so the Select button is checked and m_lastSelectBtn is set before any
            // tool button is used.
            SetSelBtn(this.btnSelected);
            pbPreviewUI.Location = new System.Drawing.Point(8, 0);
            // Built from the stored constructor arguments, so those fields must be set before Load
            // fires.
            this.m_operateCurtainData = new OperateCurtainData(m_lzDocument, m_originCurve, m_curtainWall, m_selCurtainGrid,
                m_startPoint, m_endPoint);
            // m_revitCurtain is built from m_operateCurtainData's lists, then CheckPanels runs and
            // the panels and vertices are assigned again so that both objects share the checked
            // data.
            m_revitCurtain = new RevitCurtain(m_lzDocument, m_curtainWall, m_originCurve, this.Offset,
                m_operateCurtainData.Vertices, m_operateCurtainData.Panels);
            m_operateCurtainData.CheckPanels();
            m_revitCurtain.Panels = m_operateCurtainData.Panels;
            m_revitCurtain.Vertices = m_operateCurtainData.Vertices;
            // A fresh bitmap the size of the picture box is set before the first Draw.
            pbPreviewUI.Image = new Bitmap(pbPreviewUI.Width, pbPreviewUI.Height);
            // The status label handlers are attached to this first preview; each later redraw
            // builds its own PreviewCurtain and attaches them again.
            PreviewCurtain previewCurtain = new PreviewCurtain(m_lzDocument, pbPreviewUI, this.m_revitCurtain);
            previewCurtain.MouseInGridEvent += new PreviewCurtain.MouseInGridEventHandler(this.PreviewCurtain_MouseInGridEvent);
            previewCurtain.MouseOutGridEvent += new PreviewCurtain.MouseOutGridEventHandler(this.PreviewCurtain_MouseOutGridEvent);
            previewCurtain.MessageChangeed += new PreviewCurtain.MessageChangeedEventHandler(this.PreviewCurtain_MessageChangeed);
            previewCurtain.Draw();
            // Fills the pickers from the document; only m_lzDocument is needed here.
            DisplayTypeCmbAndOffset();
            // Subscribed only after m_revitCurtain exists; ValidOffset returns true while it is
            // still null.
            tbOffset.TextChanged += (sender, arg) =>
            {
                ValidOffset();
            };
            // Each message ends with the document's length unit symbol from GetUnitSymbol, so the
            // hint matches the model's units.
            m_controlValidator = new ControlValidator(errorProviderTip);
            // Integer text or blank, matching the Offset property, which parses with int.TryParse.
            m_controlValidator.SetValidator(tbOffset, IsInterger,$"必须是整数或留空({this.Document.GetUnitSymbol(UnitType.UT_Length)})");
            m_controlValidator.SetValidator(tbVertOffset, IsInterger, $"必须是整数或留空({this.Document.GetUnitSymbol(UnitType.UT_Length)})");
            m_controlValidator.SetValidator(tbHorizOffset, IsInterger, $"必须是整数或留空({this.Document.GetUnitSymbol(UnitType.UT_Length)})");
            // Spacings must be greater than zero or blank, while the two offsets accept any
            // integer, negatives included.
            m_controlValidator.SetValidator(tbVertSpacing, IsPositiveDecimal, $"必须是正数或留空({this.Document.GetUnitSymbol(UnitType.UT_Length)})");
            m_controlValidator.SetValidator(tbHorizSpacing, IsPositiveDecimal, $"必须是正数或留空({this.Document.GetUnitSymbol(UnitType.UT_Length)})");
        }

        /// <summary>
        /// Does not change m_currentOperationType; each caller sets the mode right after choosing
        /// the button.
        /// </summary>
        private void SetSelBtn(ToolStripButton selBtn)
        {
            if (m_lastSelectBtn != null)
            {
                m_lastSelectBtn.CheckState = CheckState.Unchecked;
            }
            selBtn.CheckState = CheckState.Checked;
            m_lastSelectBtn = selBtn;
            m_lineMoveSelected = selBtn == btnMoveGrid;
        }

        /// <summary>
        /// Fills the two type pickers, mullion families grouped with their types, then the panel
        /// type names; no offset control is read or set here.
        /// </summary>
        private void DisplayTypeCmbAndOffset()
        {
            List<GroupComboInfo> mullionInfoList = new List<GroupComboInfo>();
            // Only families in the curtain wall mullion category fill the grouped combo: family as
            // group, types as sub items.
            m_mullionFamilies = new FilteredElementCollector(m_lzDocument.Document).OfClass(typeof(Family)).Cast<Family>().Where(f => f.FamilyCategory.Id.IntegerValue == (int)BuiltInCategory.OST_CurtainWallMullions).ToList();
            foreach (var family in m_mullionFamilies)
            {
                // Each group carries the family's Id and name, and each sub item carries only a
                // type name, so btnAllMullion_Click finds the family by Id and the type by name
                // again.
                GroupComboInfo mullionInfo = new GroupComboInfo();
                mullionInfo.Group.Id = family.Id;
                mullionInfo.Group.Name = family.Name;
                ISet<ElementId> mullionTypeIds = family.GetFamilySymbolIds();
                foreach (ElementId mullionTypeId in mullionTypeIds)
                {
                    Element mullionType = m_lzDocument.Document.GetElement(mullionTypeId);

                    ExGroupComboItem mullionItem = new ExGroupComboItem();
                    mullionItem.Name = mullionType.Name;
                    mullionInfo.List.Add(mullionItem);
                }
                mullionInfoList.Add(mullionInfo);
            }
            GroupComboDataAdapter mullionDataAdapter = new GroupComboDataAdapter(mullionInfoList);
            this.gcmbMullionType.SetDataAdapter(mullionDataAdapter);

            // Panel types are matched by the literal family name "Curtain Wall", so they depend on
            // that name in the document.
            m_panelTypes = new FilteredElementCollector(m_lzDocument.Document).OfClass(typeof(ElementType)).Cast<ElementType>().Where(f => f.FamilyName.Equals("Curtain Wall")).ToList();
            // Items are added in m_panelTypes order, but later lookups use the displayed name
            // rather than the index.
            foreach (ElementType panelType in m_panelTypes)
            {
                autoCmbPanelType.Items.Add(panelType.Name);
            }
        }

        /// <summary>
        /// Called from the offset TextChanged handler and again from btnOk_Click, so the OK button
        /// follows each edit of the offset box.
        /// </summary>
        private bool ValidOffset()
        {
            if (m_revitCurtain == null)
            {
                return true;
            }
            // The OK button is enabled only while the curtain accepts the offset.
            bool isValid = m_revitCurtain.ValidOffset(this.Offset);
            if (isValid)
            {
                btnOk.Enabled = true;
            }
            else
            {
                btnOk.Enabled = false;
            }
            return isValid;
        }
        #endregion
        /// <summary>
        /// 整数或留空
        /// </summary>
        private static bool IsInterger(string text)
        {
            // Blank or whitespace passes, "12" and "-4" pass, "1.5" fails; a whitespace-only box
            // then reads as 0 through Offset.
            int value;
            return string.IsNullOrWhiteSpace(text) || int.TryParse(text, out value);
        }

        /// <summary>
        /// 正数或留空
        /// </summary>
        private static bool IsPositiveDecimal(string text)
        {
            // Blank passes, "2.5" passes, "0" and "-3" fail.
            double value;
            return string.IsNullOrWhiteSpace(text) || (double.TryParse(text, out value) && value > 0);
        }
        #region 事件
        /// <summary>
        /// Because the curtain objects are built here, properties such as RevitCurtain and
        /// CurrentMullionType stay null until the form has loaded.
        /// </summary>
        private void DesignCurtainForm_Load(object sender, EventArgs e)
        {
            this.InitializeCustomComponent();
        }
        private void PreviewCurtain_MouseOutGridEvent()
        {
            lbCurrentOperateStatus.Text = string.Empty;
        }

        /// <summary>
        /// CurrentGridNo is read from m_revitCurtain when the preview reports that the mouse has
        /// entered a grid.
        /// </summary>
        private void PreviewCurtain_MouseInGridEvent()
        {
            lbCurrentOperateStatus.Text = "当前鼠标悬停轴网编号：" + m_revitCurtain.CurrentGridNo;
        }

        private void PreviewCurtain_MessageChangeed()
        {
            lbCurrentOperateStatus.Text = "上次操作：" + m_revitCurtain.Message;
        }

        /// <summary>
        /// Used by the Cancel button, so ModalResult is Cancel whenever the dialog is closed that
        /// way.
        /// </summary>
        protected override void CloseForm(object sender, EventArgs e)
        {
            this.ModalResult = ModalResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Escape closes the form directly and leaves ModalResult unchanged.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Escape)
            {
                this.Close();
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
        private void pbPreviewUI_Paint(object sender, PaintEventArgs e)
        {

        }

        private void btnGridsOk_Click(object sender, EventArgs e)
        {
            this.btnOk.PerformClick();
        }

        /// <summary>
        /// Order of checks: offset validity and a control tagged on the error provider first, then
        /// the validators' HasError, and only then is ModalResult set and the model changed.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            // Setting m_selCurtainGrid to null here means SetLines receives null, not the grid the
            // form was opened with.
            if (this.ValidOffset() && errorProviderTip.Tag == null)
            {
                m_selCurtainGrid = null;
            }
            else
            {
                if (errorProviderTip.Tag != null)
                {
                    // The error provider's Tag holds the control to focus; it is cleared so the
                    // next click checks again.
                    errorProviderTip.Tag.DoIfNotNull(u => u.SetIsFocus());
                    errorProviderTip.Tag = null;
                }
                else
                {
                    // No tagged control means the offset was the failing check, so focus goes to
                    // the offset box.
                    tbOffset.SetIsFocus();
                }
                return;
            }
            // Validator errors stop the close without moving focus; the error provider already
            // marks the box.
            if (m_controlValidator.HasError)
            {
                return;
            }
            this.ModalResult = ModalResult.OK;
            // Hidden before SetLines so the model change runs with the dialog out of the way, then
            // closed.
            this.Hide();
            string grids = "";
            string posParam = "";
            string negParam = "";
            // The grid fields reach SetLines through the parsing properties, so blank boxes arrive
            // as 0 and the alignment comes from the radio buttons.
            m_revitCurtain.SetLines(m_selCurtainGrid, this.Offset,this.VertType,HorizType,VertSpacing,HorizSpacing, VertOffset, HorizOffset,
                ref grids,ref  posParam,ref negParam);
            this.Close();
        }

        /// <summary>
        /// Raised by DesignGridForm; the grids are attached to the data first and repainted, then
        /// the panels are copied and the preview is redrawn.
        /// </summary>
        private void designGridForm_GridsDataChangedEvent()
        {
            m_operateCurtainData.CheckAttachCurtainGrid();
            m_revitCurtain.Grids.Repaint();
            m_revitCurtain.Panels = m_operateCurtainData.Panels;
            PreviewCurtain previewCurtain = new PreviewCurtain(m_lzDocument, pbPreviewUI, m_revitCurtain);
            previewCurtain.MouseInGridEvent += PreviewCurtain_MouseInGridEvent;
            previewCurtain.MouseOutGridEvent += PreviewCurtain_MouseOutGridEvent;
            previewCurtain.MessageChangeed += PreviewCurtain_MessageChangeed;
            previewCurtain.Draw();
        }

        /// <summary>
        /// Only the left button acts; the result depends on m_currentOperationType and
        /// m_lineMoveSelected.
        /// </summary>
        private void pbPreviewUI_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button != System.Windows.Forms.MouseButtons.Left)
            {
                return;
            }
            // Select does nothing on click, and the single panel tool uses the press point that
            // MouseDown already stored in m_lastPoint.
            if (m_currentOperationType == CurtainOperationType.SelectLine || m_currentOperationType == CurtainOperationType.ChangeSinglePanelType)
            {
                return;
            }
            // Each redraw builds a new PreviewCurtain and subscribes the status handlers again,
            // because the handlers belong to that instance.
            PreviewCurtain previewCurtain = new PreviewCurtain(m_lzDocument, pbPreviewUI, m_revitCurtain);
            int curIntersectionVertex;
            // Hit-tests the click point and returns through the out argument the intersection
            // vertex index that the grid operations use.
            bool selected = previewCurtain.CurtainMouseMove(e.X, e.Y, out curIntersectionVertex);
            // Modes such as HoverGridLine, HoverSegment, DeleteMullion, ChangeAllPanelType,
            // HidePanel and DisplayPanel also enter this branch; none is handled below, so a left
            // click in them only resets the tool to Select.
            if (!m_lineMoveSelected && m_currentOperationType != CurtainOperationType.DeleteLine)
            {
                // Segment add or delete happens only with the segment tools.
                if (m_currentOperationType == CurtainOperationType.AddSegment || m_currentOperationType == CurtainOperationType.DeleteSegment)
                {
                    // The hit test is repeated with the same coordinates before the segment tools
                    // act.
                    selected = previewCurtain.CurtainMouseMove(e.X, e.Y, out curIntersectionVertex);
                    if (selected)
                    {
                        // The cell comes from the closest cell the hit test left on
                        // m_revitCurtain; AddSegment and DeleteSegment take only the click's Y.
                        previewCurtain.Cell = m_revitCurtain.CurrentCloestCell;
                        switch (m_currentOperationType)
                        {
                            case CurtainOperationType.AddSegment:
                                if (previewCurtain.Cell.AddSegment(e.Y, m_lzDocument))
                                {
                                    // Called with null rather than a list of changed grids, then
                                    // the data is reattached and the panels are copied back.
                                    m_revitCurtain.CheckAndDivideCells(null);
                                    m_operateCurtainData.CheckAttachCurtainGrid();
                                    m_revitCurtain.Panels = m_operateCurtainData.Panels;
                                    // Segment edits refresh through DrawMenuItems on this
                                    // instance, which has no status handlers attached.
                                    previewCurtain.DrawMenuItems();
                                }
                                // The segment tool stays active after a hit, whether or not the
                                // segment was added, so repeated clicks keep adding.
                                return;
                            case CurtainOperationType.DeleteSegment:
                                if (previewCurtain.Cell.DeleteSegment(e.Y, m_lzDocument))
                                {
                                    m_revitCurtain.CheckAndDivideCells(null);
                                    m_operateCurtainData.CheckAttachCurtainGrid();
                                    m_revitCurtain.Panels = m_operateCurtainData.Panels;
                                    previewCurtain.DrawMenuItems();
                                }
                                return;
                            default:
                                return;
                        }
                    }
                }
                else
                {
                    if (selected)
                    {
                        switch (m_currentOperationType)
                        {
                            case CurtainOperationType.AddLine://添加单根分割线/网格线
                                {
                                    // The line runs from the press point to the click point; a
                                    // null result skips the cell update, but the preview is still
                                    // redrawn.
                                    CurtainGrid curCurtainGrid = m_revitCurtain.Grids.AddLine(m_lastPoint.X, m_lastPoint.Y, e.X, e.Y, curIntersectionVertex);
                                    if (curCurtainGrid != null)
                                    {
                                        m_revitCurtain.CheckAndDivideCells(new List<CurtainGrid>
									    {
										    curCurtainGrid
									    });
                                        m_operateCurtainData.CheckAttachCurtainGrid();
                                        m_revitCurtain.Panels = m_operateCurtainData.Panels;
                                    }
                                    PreviewCurtain previewCurtain5 = new PreviewCurtain(m_lzDocument, pbPreviewUI, m_revitCurtain);
                                    previewCurtain5.MouseInGridEvent += PreviewCurtain_MouseInGridEvent;
                                    previewCurtain5.MouseOutGridEvent += PreviewCurtain_MouseOutGridEvent;
                                    previewCurtain5.MessageChangeed += PreviewCurtain_MessageChangeed;
                                    previewCurtain5.Draw();
                                    return;
                                }
                        }
                    }
                }
                // Any click that does not finish an operation drops the tool back to Select.
                SetSelBtn(btnSelected);
                m_currentOperationType = CurtainOperationType.SelectLine;
                return;
            }
            // This branch runs while m_lineMoveSelected is set or the DeleteLine tool is active.
            if (selected)
            {
                switch (m_currentOperationType)
                {
                    case CurtainOperationType.DeleteLine://删除分割线/网格线
                        {
                            // The line at the click point is removed; as with adding, only a
                            // non-null grid triggers the cell and panel update.
                            CurtainGrid curCurtainGrid = m_revitCurtain.Grids.DeleteLine(e.X, e.Y, curIntersectionVertex);
                            if (curCurtainGrid != null)
                            {
                                m_revitCurtain.CheckAndDivideCells(new List<CurtainGrid>
							    {
								    curCurtainGrid
							    });
                                m_operateCurtainData.CheckAttachCurtainGrid();
                                m_revitCurtain.Panels = m_operateCurtainData.Panels;
                            }
                            PreviewCurtain previewCurtain2 = new PreviewCurtain(m_lzDocument, pbPreviewUI, m_revitCurtain);
                            previewCurtain2.MouseInGridEvent += PreviewCurtain_MouseInGridEvent;
                            previewCurtain2.MouseOutGridEvent += PreviewCurtain_MouseOutGridEvent;
                            previewCurtain2.MessageChangeed += PreviewCurtain_MessageChangeed;
                            previewCurtain2.Draw();
                            // With the move tool a click reaches this switch but matches no case;
                            // the move itself happens in MouseMove.
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// MouseDown is raised before MouseClick, so AddLine sees this press point as its start.
        /// </summary>
        private void pbPreviewUI_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                m_lastPoint = e.Location;
            }
        }

        /// <summary>
        /// Acts only while the move tool is active and the left button is held; each event moves
        /// the line by the step since the previous event.
        /// </summary>
        private void pbPreviewUI_MouseMove(object sender, MouseEventArgs e)
        {
            if (m_lineMoveSelected && e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                PreviewCurtain previewCurtain = new PreviewCurtain(m_lzDocument, pbPreviewUI, m_revitCurtain);
                int curIntersectionVertex;
                if (previewCurtain.CurtainMouseMove(e.X, e.Y, out curIntersectionVertex))
                {
                    CurtainGrid curCurtainGrid1, curCurtainGrid2;
                    // The move runs from m_lastPoint to the cursor, so m_lastPoint has to be
                    // updated after each move, as below, or the next move would repeat the offset.
                    bool result = m_revitCurtain.Grids.MoveLine(m_lastPoint.X, m_lastPoint.Y, e.X, e.Y, curIntersectionVertex, out curCurtainGrid1, out curCurtainGrid2);
                    if (result)
                    {
                        m_revitCurtain.CheckAndDivideCells(new List<CurtainGrid>
					    {
						    curCurtainGrid1,
						    curCurtainGrid2
					    });
                        m_operateCurtainData.CheckAttachCurtainGrid();
                        m_revitCurtain.Panels = m_operateCurtainData.Panels;
                    }
                }
                m_lastPoint.X = e.X;
                m_lastPoint.Y = e.Y;
                // The preview is redrawn on every drag event, even when the hit test fails.
                PreviewCurtain previewCurtain2 = new PreviewCurtain(m_lzDocument, pbPreviewUI, m_revitCurtain);
                previewCurtain2.MouseInGridEvent += PreviewCurtain_MouseInGridEvent;
                previewCurtain2.MouseOutGridEvent += PreviewCurtain_MouseOutGridEvent;
                previewCurtain2.MessageChangeed += PreviewCurtain_MessageChangeed;
                previewCurtain2.Draw();
            }
        }

        /// <summary>
        /// The child form gets the curtain and the panel type chosen in the combo, which is null
        /// when nothing is selected.
        /// </summary>
        private void btnDesignGrid_Click(object sender, EventArgs e)
        {
            DesignGridForm designGridForm = new DesignGridForm(m_revitCurtain, CurrentElementType);
            designGridForm.GridsDataChangedEvent += designGridForm_GridsDataChangedEvent;
            // The modal child form is owned by Revit's foreground window; this form is shown again
            // afterwards whatever the result.
            if (designGridForm.ShowModalForm(Autodesk.Windows.ComponentManager.ForegroundWindow, true) == DialogResult.OK)
            {
                SetSelBtn(btnSelected);
                m_currentOperationType = CurtainOperationType.SelectLine;
            }
            this.Show();
        }


        /// <summary>
        /// The tool returns to Select after the mullion dialog closes, whatever its result, and
        /// this form is shown again.
        /// </summary>
        private void btnDesignMillion_Click(object sender, EventArgs e)
        {
            DesignMullionForm designMullionForm = new DesignMullionForm(m_mullionFamilies, m_operateCurtainData, null);
            designMullionForm.SetMullionTypeEvent += this.designMullionForm_SetMullionTypeEvent;
            designMullionForm.ShowModalForm(Autodesk.Windows.ComponentManager.ForegroundWindow, true);
            SetSelBtn(this.btnSelected);
            m_currentOperationType = CurtainOperationType.SelectLine;
            this.Show();
        }

        /// <summary>
        /// Unlike the other redraw paths, CheckAttachCurtainGrid is not called here; only the
        /// panels are copied before drawing.
        /// </summary>
        private void designMullionForm_SetMullionTypeEvent()
        {
            m_revitCurtain.Panels = m_operateCurtainData.Panels;
            PreviewCurtain previewCurtain = new PreviewCurtain(m_lzDocument, pbPreviewUI, m_revitCurtain);
            previewCurtain.MouseInGridEvent += PreviewCurtain_MouseInGridEvent;
            previewCurtain.MouseOutGridEvent += PreviewCurtain_MouseOutGridEvent;
            previewCurtain.MessageChangeed += PreviewCurtain_MessageChangeed;
            previewCurtain.Draw();
        }

        /// <summary>
        /// Clears all grids, reattaches the data, copies the panels, redraws and returns the tool
        /// to Select.
        /// </summary>
        private void btnClearGrid_Click(object sender, EventArgs e)
        {
            m_revitCurtain.Grids.Clear();
            m_operateCurtainData.CheckAttachCurtainGrid();
            m_revitCurtain.Panels = m_operateCurtainData.Panels;
            PreviewCurtain previewCurtain = new PreviewCurtain(m_lzDocument, pbPreviewUI, m_revitCurtain);
            previewCurtain.MouseInGridEvent += PreviewCurtain_MouseInGridEvent;
            previewCurtain.MouseOutGridEvent += PreviewCurtain_MouseOutGridEvent;
            previewCurtain.MessageChangeed += PreviewCurtain_MessageChangeed;
            previewCurtain.Draw();
            SetSelBtn(btnSelected);
            m_currentOperationType = CurtainOperationType.SelectLine;
        }

        private void bntClearMullion_Click(object sender, EventArgs e)
        {
            // Both mullion types set to null with all position flags cleared, then
            // SetMullionTypeAll applies that empty state to every grid line.
            m_revitCurtain.CurtainType.VertMullionType = null;
            m_revitCurtain.CurtainType.HorizMullionType = null;
            m_revitCurtain.CurtainType.VertMullionPosIsChecked = false;
            m_revitCurtain.CurtainType.HorizMullionPosIsChecked = false;
            m_revitCurtain.VertMullionPositivePositionFlag = false;
            m_revitCurtain.VertMullionNegativePositionFlag = false;
            m_revitCurtain.HorizMullionPositivePositionFlag = false;
            m_revitCurtain.HorizMullionNegativePositionFlag = false;
            m_revitCurtain.SetMullionTypeAll(m_revitCurtain.CurtainType.VertMullionType, m_revitCurtain.CurtainType.HorizMullionType);
            m_operateCurtainData.CheckAttachCurtainGrid();
            m_revitCurtain.Panels = m_operateCurtainData.Panels;
            PreviewCurtain previewCurtain = new PreviewCurtain(m_lzDocument, pbPreviewUI, m_revitCurtain);
            previewCurtain.MouseInGridEvent += PreviewCurtain_MouseInGridEvent;
            previewCurtain.MouseOutGridEvent += PreviewCurtain_MouseOutGridEvent;
            previewCurtain.MessageChangeed += PreviewCurtain_MessageChangeed;
            previewCurtain.Draw();
            SetSelBtn(btnSelected);
            m_currentOperationType = CurtainOperationType.SelectLine;
        }

        /// <summary>
        /// Nothing happens without a selected family group; the type comes from the sub item combo.
        /// </summary>
        private void btnAllMullion_Click(object sender, EventArgs e)
        {
            if (gcmbMullionType.CmbGroup.SelectedItem == null)
            {
                Msg.Alert("请选择添加的竖梃类型");
                return;
            }
            var selectedFamiliy = gcmbMullionType.CmbGroup.SelectedItem as GroupComboItem;
            var selectedType = gcmbMullionType.CmbSubItem.SelectedItem as ExGroupComboItem;
            // The family is matched by Id and the type by name; First throws if no type of that
            // name remains.
            Family family = this.m_mullionFamilies.FirstOrDefault(v => v.Id==selectedFamiliy.Id);
            var selectedMullionType = from typeId in family.GetFamilySymbolIds()
                                      where m_lzDocument.Document.GetElement(typeId).Name == selectedType.Name
                                      select m_lzDocument.Document.GetElement(typeId) as MullionType;

            // The one selected type serves for both vertical and horizontal mullions, on both
            // sides.
            m_revitCurtain.CurtainType.VertMullionType = selectedMullionType.First();
            m_revitCurtain.CurtainType.HorizMullionType = selectedMullionType.First();
            m_revitCurtain.CurtainType.VertMullionPosIsChecked = true;
            m_revitCurtain.CurtainType.HorizMullionPosIsChecked = true;
            m_revitCurtain.VertMullionPositivePositionFlag = true;
            m_revitCurtain.VertMullionNegativePositionFlag = true;
            m_revitCurtain.HorizMullionPositivePositionFlag = true;
            m_revitCurtain.HorizMullionNegativePositionFlag = true;
            m_revitCurtain.SetMullionTypeAll(m_revitCurtain.CurtainType.VertMullionType, m_revitCurtain.CurtainType.HorizMullionType);
            m_operateCurtainData.CheckAttachCurtainGrid();
            m_revitCurtain.Panels = m_operateCurtainData.Panels;
            PreviewCurtain previewCurtain = new PreviewCurtain(m_lzDocument, pbPreviewUI, m_revitCurtain);
            previewCurtain.MouseInGridEvent += PreviewCurtain_MouseInGridEvent;
            previewCurtain.MouseOutGridEvent += PreviewCurtain_MouseOutGridEvent;
            previewCurtain.MessageChangeed += PreviewCurtain_MessageChangeed;
            previewCurtain.Draw();
            SetSelBtn(btnSelected);
            m_currentOperationType = CurtainOperationType.SelectLine;
        }

        private void btnDeleteSeg_Click(object sender, EventArgs e)
        {
            // Each tool button follows the same pattern: SetSelBtn first, then the matching
            // operation mode for the preview handlers.
            SetSelBtn(btnDeleteSeg);
            m_currentOperationType = CurtainOperationType.DeleteSegment;
        }

        private void btnAddSeg_Click(object sender, EventArgs e)
        {
            SetSelBtn(btnAddSeg);
            m_currentOperationType = CurtainOperationType.AddSegment;
        }

        private void btnSegmentMullion_Click(object sender, EventArgs e)
        {
            SetSelBtn(btnSegmentMullion);
            // HoverSegment, like HoverGridLine and DeleteMullion, has no case in the click
            // handler, so a click in the preview switches back to Select.
            m_currentOperationType = CurtainOperationType.HoverSegment;
        }

        private void btnDeleteMullion_Click(object sender, EventArgs e)
        {
            SetSelBtn(btnDeleteMullion);
            m_currentOperationType = CurtainOperationType.DeleteMullion;
        }

        private void btnLineMullion_Click(object sender, EventArgs e)
        {
            SetSelBtn(btnLineMullion);
            m_currentOperationType = CurtainOperationType.HoverGridLine;
        }

        private void btnDeleteGrid_Click(object sender, EventArgs e)
        {
            SetSelBtn(btnDeleteGrid);
            m_currentOperationType = CurtainOperationType.DeleteLine;
        }

        private void btnAddGrid_Click(object sender, EventArgs e)
        {
            SetSelBtn(btnAddGrid);
            m_currentOperationType = CurtainOperationType.AddLine;
        }

        private void btnMoveGrid_Click(object sender, EventArgs e)
        {
            SetSelBtn(btnMoveGrid);
            m_currentOperationType = CurtainOperationType.MoveLine;
        }

        private void btnChangeSignlPanelType_Click(object sender, EventArgs e)
        {
            SetSelBtn(btnChangeSignlPanelType);
            m_currentOperationType = CurtainOperationType.ChangeSinglePanelType;
            // Clearing the point makes Apply refuse until a new left press in the preview picks a
            // panel.
            m_lastPoint = System.Drawing.Point.Empty;
        }

        private void btnDisplayHidePanel_Click(object sender, EventArgs e)
        {
            // The toggle switches between Display and Hide; from any other mode a click enters
            // Hide.
            if ((m_currentOperationType != CurtainOperationType.HidePanel))
            {
                // The button stays checked in both modes; only its text and the mode change on
                // each click.
                this.btnDisplayHidePanel.Text = "隐藏墙板";
                SetSelBtn(this.btnDisplayHidePanel);
                m_currentOperationType = CurtainOperationType.HidePanel;
            }
            else if ((m_currentOperationType == CurtainOperationType.HidePanel))
            {
                this.btnDisplayHidePanel.Text = "显示墙板";
                SetSelBtn(this.btnDisplayHidePanel);
                m_currentOperationType = CurtainOperationType.DisplayPanel;
            }
        }

        private void btnChangeAllPanelType_Click(object sender, EventArgs e)
        {
            SetSelBtn(btnChangeAllPanelType);
            m_currentOperationType = CurtainOperationType.ChangeAllPanelType;
        }
        #endregion
        /// <summary>
        /// Routed through CloseForm so Cancel sets ModalResult.
        /// </summary>
        private void btnCancle_Click(object sender, EventArgs e)
        {
            this.CloseForm(sender, e);
        }

        /// <summary>
        /// Raised when SetSelBtn changes CheckState; checking the single panel button unchecks the
        /// all-panel one.
        /// </summary>
        private void btnChangeSignlPanelType_CheckedChanged(object sender, EventArgs e)
        {
            if (btnChangeSignlPanelType.CheckState == CheckState.Checked)
            {
                btnChangeAllPanelType.CheckState = CheckState.Unchecked;
            }
        }

        /// <summary>
        /// Apply acts only in the two panel modes; no selected type returns silently, and any other
        /// mode shows an alert.
        /// </summary>
        private void btnPanelTypeApply_Click(object sender, EventArgs e)
        {
            if (autoCmbPanelType.SelectedIndex < 0)
            {
                return;
            }
            // Matched by name, so with duplicate names the first type in m_panelTypes is used.
            ElementType selectedPanelType = m_panelTypes.Where(t => t.Name == autoCmbPanelType.SelectedItem.ToString()).FirstOrDefault();
            switch (m_currentOperationType)
            {
                case CurtainOperationType.ChangeAllPanelType:
                    m_revitCurtain.ChangeAllPanelType(selectedPanelType);
                    break;
                case CurtainOperationType.ChangeSinglePanelType:
                    // Single panel change needs a previous click point; an empty or negative point
                    // means no panel was chosen.
                    if (m_lastPoint.IsEmpty || m_lastPoint.X < 0 || m_lastPoint.Y < 0)
                    {
                        Msg.Alert("请选择墙体");
                        return;
                    }
                    // The panel is located by the pixel coordinates of the last press in the
                    // preview.
                    m_revitCurtain.ChangeSinglePanelType(selectedPanelType, m_lastPoint.X, m_lastPoint.Y);
                    break;
                default:
                    Msg.Alert("必须单选墙板或墙体");
                    return;
            }
            // Redraws only after one of the two panel cases has applied a change.
            PreviewCurtain previewCurtain = new PreviewCurtain(this.m_lzDocument, this.pbPreviewUI, this.m_revitCurtain);
            previewCurtain.MouseInGridEvent += this.PreviewCurtain_MouseInGridEvent;
            previewCurtain.MouseOutGridEvent += this.PreviewCurtain_MouseOutGridEvent;
            previewCurtain.MessageChangeed += this.PreviewCurtain_MessageChangeed;
            previewCurtain.Draw();
        }

        /// <summary>
        /// The offset box starts disabled with "0" from the designer; checking this box is the only
        /// way to enable it.
        /// </summary>
        private void chkIsInput_CheckedChanged(object sender, EventArgs e)
        {
            if ((this.chkIsInput.CheckState == CheckState.Checked))
            {
                m_manualInput = true;
                this.tbOffset.Enabled = true;
            }
            else
            {
                m_manualInput = false;
                // Turning off manual input resets the offset to 0, which also fires the offset
                // validation.
                tbOffset.Text = "0";
                tbOffset.Enabled = false;
            }
        }

        /// <summary>
        /// The components container, holding errorProviderTip, is disposed before the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout: the 600 by 520 preview sits at the left, the tool strip is docked right, and
        /// grid, type and offset controls start at x = 616 in a 980 by 600 client area. rdbVertMid
        /// and rdbMid start checked, so both alignments default to Middle. btnSelected has no Click
        /// handler, so the Select tool is entered only through SetSelBtn(btnSelected) calls in
        /// code.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.pbPreviewUI = new System.Windows.Forms.PictureBox();
            this.tsOperation = new System.Windows.Forms.ToolStrip();
            this.btnSelected = new System.Windows.Forms.ToolStripButton();
            this.tssp1 = new System.Windows.Forms.ToolStripSeparator();
            this.btnDesignGrid = new System.Windows.Forms.ToolStripButton();
            this.btnAddGrid = new System.Windows.Forms.ToolStripButton();
            this.btnMoveGrid = new System.Windows.Forms.ToolStripButton();
            this.btnDeleteGrid = new System.Windows.Forms.ToolStripButton();
            this.btnClearGrid = new System.Windows.Forms.ToolStripButton();
            this.tssp2 = new System.Windows.Forms.ToolStripSeparator();
            this.btnDesignMillion = new System.Windows.Forms.ToolStripButton();
            this.btnLineMullion = new System.Windows.Forms.ToolStripButton();
            this.btnSegmentMullion = new System.Windows.Forms.ToolStripButton();
            this.btnDeleteMullion = new System.Windows.Forms.ToolStripButton();
            this.btnClearMullion = new System.Windows.Forms.ToolStripButton();
            this.tsps3 = new System.Windows.Forms.ToolStripSeparator();
            this.btnAddSeg = new System.Windows.Forms.ToolStripButton();
            this.btnDeleteSeg = new System.Windows.Forms.ToolStripButton();
            this.tssp4 = new System.Windows.Forms.ToolStripSeparator();
            this.btnChangeAllPanelType = new System.Windows.Forms.ToolStripButton();
            this.btnChangeSignlPanelType = new System.Windows.Forms.ToolStripButton();
            this.btnDisplayHidePanel = new System.Windows.Forms.ToolStripButton();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancle = new System.Windows.Forms.Button();
            this.grpDesignGrids = new System.Windows.Forms.GroupBox();
            this.grpVertAlineType = new System.Windows.Forms.GroupBox();
            this.rdbLeft = new System.Windows.Forms.RadioButton();
            this.rdbVertMid = new System.Windows.Forms.RadioButton();
            this.rdbRight = new System.Windows.Forms.RadioButton();
            this.grpHorizAlineType = new System.Windows.Forms.GroupBox();
            this.rdbUp = new System.Windows.Forms.RadioButton();
            this.rdbMid = new System.Windows.Forms.RadioButton();
            this.rdbDown = new System.Windows.Forms.RadioButton();
            this.lbVertSpacing = new System.Windows.Forms.Label();
            this.tbVertSpacing = new System.Windows.Forms.TextBox();
            this.lbVertOffset = new System.Windows.Forms.Label();
            this.tbVertOffset = new System.Windows.Forms.TextBox();
            this.lbHorizSpacing = new System.Windows.Forms.Label();
            this.tbHorizSpacing = new System.Windows.Forms.TextBox();
            this.lbHorizOffset = new System.Windows.Forms.Label();
            this.tbHorizOffset = new System.Windows.Forms.TextBox();
            this.btnGridsOk = new System.Windows.Forms.Button();
            this.lbMullionType = new System.Windows.Forms.Label();
            this.gcmbMullionType = new GroupCombo();
            this.lbPanelType = new System.Windows.Forms.Label();
            this.autoCmbPanelType = new AutoSizeComboBox();
            this.btnPanelTypeApply = new System.Windows.Forms.Button();
            this.lbCurrentOperateStatus = new System.Windows.Forms.Label();
            this.chkIsInput = new System.Windows.Forms.CheckBox();
            this.lbOffset = new System.Windows.Forms.Label();
            this.tbOffset = new System.Windows.Forms.TextBox();
            this.errorProviderTip = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.pbPreviewUI)).BeginInit();
            this.tsOperation.SuspendLayout();
            this.grpDesignGrids.SuspendLayout();
            this.grpVertAlineType.SuspendLayout();
            this.grpHorizAlineType.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProviderTip)).BeginInit();
            this.SuspendLayout();
            // 
            // pbPreviewUI
            // 
            this.pbPreviewUI.BackColor = System.Drawing.Color.White;
            this.pbPreviewUI.Location = new System.Drawing.Point(8, 0);
            this.pbPreviewUI.Name = "pbPreviewUI";
            this.pbPreviewUI.Size = new System.Drawing.Size(600, 520);
            this.pbPreviewUI.TabStop = false;
            this.pbPreviewUI.Paint += new System.Windows.Forms.PaintEventHandler(this.pbPreviewUI_Paint);
            this.pbPreviewUI.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pbPreviewUI_MouseClick);
            this.pbPreviewUI.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pbPreviewUI_MouseDown);
            this.pbPreviewUI.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pbPreviewUI_MouseMove);
            // 
            // tsOperation
            // 
            this.tsOperation.Dock = System.Windows.Forms.DockStyle.Right;
            this.tsOperation.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tsOperation.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.VerticalStackWithOverflow;
            this.tsOperation.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnSelected,
            this.tssp1,
            this.btnDesignGrid,
            this.btnAddGrid,
            this.btnMoveGrid,
            this.btnDeleteGrid,
            this.btnClearGrid,
            this.tssp2,
            this.btnDesignMillion,
            this.btnLineMullion,
            this.btnSegmentMullion,
            this.btnDeleteMullion,
            this.btnClearMullion,
            this.tsps3,
            this.btnAddSeg,
            this.btnDeleteSeg,
            this.tssp4,
            this.btnChangeAllPanelType,
            this.btnChangeSignlPanelType,
            this.btnDisplayHidePanel});
            this.tsOperation.Name = "tsOperation";
            this.tsOperation.Size = new System.Drawing.Size(110, 600);
            this.tsOperation.TabIndex = 0;
            // 
            // btnSelected
            // 
            this.btnSelected.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnSelected.Name = "btnSelected";
            this.btnSelected.Text = "选择";
            // 
            // tssp1
            // 
            this.tssp1.Name = "tssp1";
            // 
            // btnDesignGrid
            // 
            this.btnDesignGrid.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnDesignGrid.Name = "btnDesignGrid";
            this.btnDesignGrid.Text = "设计网格";
            this.btnDesignGrid.Click += new System.EventHandler(this.btnDesignGrid_Click);
            // 
            // btnAddGrid
            // 
            this.btnAddGrid.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnAddGrid.Name = "btnAddGrid";
            this.btnAddGrid.Text = "添加网格线";
            this.btnAddGrid.Click += new System.EventHandler(this.btnAddGrid_Click);
            // 
            // btnMoveGrid
            // 
            this.btnMoveGrid.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnMoveGrid.Name = "btnMoveGrid";
            this.btnMoveGrid.Text = "移动网格线";
            this.btnMoveGrid.Click += new System.EventHandler(this.btnMoveGrid_Click);
            // 
            // btnDeleteGrid
            // 
            this.btnDeleteGrid.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnDeleteGrid.Name = "btnDeleteGrid";
            this.btnDeleteGrid.Text = "删除网格线";
            this.btnDeleteGrid.Click += new System.EventHandler(this.btnDeleteGrid_Click);
            // 
            // btnClearGrid
            // 
            this.btnClearGrid.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnClearGrid.Name = "btnClearGrid";
            this.btnClearGrid.Text = "清除网格线";
            this.btnClearGrid.Click += new System.EventHandler(this.btnClearGrid_Click);
            // 
            // tssp2
            // 
            this.tssp2.Name = "tssp2";
            // 
            // btnDesignMillion
            // 
            this.btnDesignMillion.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnDesignMillion.Name = "btnDesignMillion";
            this.btnDesignMillion.Text = "设计竖梃";
            this.btnDesignMillion.Click += new System.EventHandler(this.btnDesignMillion_Click);
            // 
            // btnLineMullion
            // 
            this.btnLineMullion.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnLineMullion.Name = "btnLineMullion";
            this.btnLineMullion.Text = "网格线竖梃";
            this.btnLineMullion.Click += new System.EventHandler(this.btnLineMullion_Click);
            // 
            // btnSegmentMullion
            // 
            this.btnSegmentMullion.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnSegmentMullion.Name = "btnSegmentMullion";
            this.btnSegmentMullion.Text = "线段竖梃";
            this.btnSegmentMullion.Click += new System.EventHandler(this.btnSegmentMullion_Click);
            // 
            // btnDeleteMullion
            // 
            this.btnDeleteMullion.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnDeleteMullion.Name = "btnDeleteMullion";
            this.btnDeleteMullion.Text = "删除竖梃";
            this.btnDeleteMullion.Click += new System.EventHandler(this.btnDeleteMullion_Click);
            // 
            // btnClearMullion
            // 
            this.btnClearMullion.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnClearMullion.Name = "btnClearMullion";
            this.btnClearMullion.Text = "清除竖梃";
            this.btnClearMullion.Click += new System.EventHandler(this.bntClearMullion_Click);
            // 
            // tsps3
            // 
            this.tsps3.Name = "tsps3";
            // 
            // btnAddSeg
            // 
            this.btnAddSeg.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnAddSeg.Name = "btnAddSeg";
            this.btnAddSeg.Text = "添加线段";
            this.btnAddSeg.Click += new System.EventHandler(this.btnAddSeg_Click);
            // 
            // btnDeleteSeg
            // 
            this.btnDeleteSeg.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnDeleteSeg.Name = "btnDeleteSeg";
            this.btnDeleteSeg.Text = "删除线段";
            this.btnDeleteSeg.Click += new System.EventHandler(this.btnDeleteSeg_Click);
            // 
            // tssp4
            // 
            this.tssp4.Name = "tssp4";
            // 
            // btnChangeAllPanelType
            // 
            this.btnChangeAllPanelType.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnChangeAllPanelType.Name = "btnChangeAllPanelType";
            this.btnChangeAllPanelType.Text = "修改全部墙板";
            this.btnChangeAllPanelType.Click += new System.EventHandler(this.btnChangeAllPanelType_Click);
            // 
            // btnChangeSignlPanelType
            // 
            this.btnChangeSignlPanelType.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnChangeSignlPanelType.Name = "btnChangeSignlPanelType";
            this.btnChangeSignlPanelType.Text = "修改单个墙板";
            this.btnChangeSignlPanelType.Click += new System.EventHandler(this.btnChangeSignlPanelType_Click);
            this.btnChangeSignlPanelType.CheckedChanged += new System.EventHandler(this.btnChangeSignlPanelType_CheckedChanged);
            // 
            // btnDisplayHidePanel
            // 
            this.btnDisplayHidePanel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnDisplayHidePanel.Name = "btnDisplayHidePanel";
            this.btnDisplayHidePanel.Text = "隐藏墙板";
            this.btnDisplayHidePanel.Click += new System.EventHandler(this.btnDisplayHidePanel_Click);
            // 
            // grpDesignGrids
            // 
            this.grpDesignGrids.Controls.Add(this.grpVertAlineType);
            this.grpDesignGrids.Controls.Add(this.grpHorizAlineType);
            this.grpDesignGrids.Controls.Add(this.lbVertSpacing);
            this.grpDesignGrids.Controls.Add(this.tbVertSpacing);
            this.grpDesignGrids.Controls.Add(this.lbVertOffset);
            this.grpDesignGrids.Controls.Add(this.tbVertOffset);
            this.grpDesignGrids.Controls.Add(this.lbHorizSpacing);
            this.grpDesignGrids.Controls.Add(this.tbHorizSpacing);
            this.grpDesignGrids.Controls.Add(this.lbHorizOffset);
            this.grpDesignGrids.Controls.Add(this.tbHorizOffset);
            this.grpDesignGrids.Controls.Add(this.btnGridsOk);
            this.grpDesignGrids.Location = new System.Drawing.Point(616, 8);
            this.grpDesignGrids.Name = "grpDesignGrids";
            this.grpDesignGrids.Size = new System.Drawing.Size(240, 284);
            this.grpDesignGrids.TabIndex = 1;
            this.grpDesignGrids.TabStop = false;
            this.grpDesignGrids.Text = "网格设计";
            // 
            // grpVertAlineType
            // 
            this.grpVertAlineType.Controls.Add(this.rdbLeft);
            this.grpVertAlineType.Controls.Add(this.rdbVertMid);
            this.grpVertAlineType.Controls.Add(this.rdbRight);
            this.grpVertAlineType.Location = new System.Drawing.Point(8, 20);
            this.grpVertAlineType.Name = "grpVertAlineType";
            this.grpVertAlineType.Size = new System.Drawing.Size(224, 48);
            this.grpVertAlineType.TabIndex = 0;
            this.grpVertAlineType.TabStop = false;
            this.grpVertAlineType.Text = "竖向对齐";
            // 
            // rdbLeft
            // 
            this.rdbLeft.AutoSize = true;
            this.rdbLeft.Location = new System.Drawing.Point(8, 20);
            this.rdbLeft.Name = "rdbLeft";
            this.rdbLeft.TabIndex = 0;
            this.rdbLeft.Text = "左";
            // 
            // rdbVertMid
            // 
            this.rdbVertMid.AutoSize = true;
            this.rdbVertMid.Checked = true;
            this.rdbVertMid.Location = new System.Drawing.Point(80, 20);
            this.rdbVertMid.Name = "rdbVertMid";
            this.rdbVertMid.TabIndex = 1;
            this.rdbVertMid.TabStop = true;
            this.rdbVertMid.Text = "中";
            // 
            // rdbRight
            // 
            this.rdbRight.AutoSize = true;
            this.rdbRight.Location = new System.Drawing.Point(152, 20);
            this.rdbRight.Name = "rdbRight";
            this.rdbRight.TabIndex = 2;
            this.rdbRight.Text = "右";
            // 
            // grpHorizAlineType
            // 
            this.grpHorizAlineType.Controls.Add(this.rdbUp);
            this.grpHorizAlineType.Controls.Add(this.rdbMid);
            this.grpHorizAlineType.Controls.Add(this.rdbDown);
            this.grpHorizAlineType.Location = new System.Drawing.Point(8, 72);
            this.grpHorizAlineType.Name = "grpHorizAlineType";
            this.grpHorizAlineType.Size = new System.Drawing.Size(224, 48);
            this.grpHorizAlineType.TabIndex = 1;
            this.grpHorizAlineType.TabStop = false;
            this.grpHorizAlineType.Text = "横向对齐";
            // 
            // rdbUp
            // 
            this.rdbUp.AutoSize = true;
            this.rdbUp.Location = new System.Drawing.Point(8, 20);
            this.rdbUp.Name = "rdbUp";
            this.rdbUp.TabIndex = 0;
            this.rdbUp.Text = "上";
            // 
            // rdbMid
            // 
            this.rdbMid.AutoSize = true;
            this.rdbMid.Checked = true;
            this.rdbMid.Location = new System.Drawing.Point(80, 20);
            this.rdbMid.Name = "rdbMid";
            this.rdbMid.TabIndex = 1;
            this.rdbMid.TabStop = true;
            this.rdbMid.Text = "中";
            // 
            // rdbDown
            // 
            this.rdbDown.AutoSize = true;
            this.rdbDown.Location = new System.Drawing.Point(152, 20);
            this.rdbDown.Name = "rdbDown";
            this.rdbDown.TabIndex = 2;
            this.rdbDown.Text = "下";
            // 
            // lbVertSpacing
            // 
            this.lbVertSpacing.AutoSize = true;
            this.lbVertSpacing.Location = new System.Drawing.Point(8, 132);
            this.lbVertSpacing.Name = "lbVertSpacing";
            this.lbVertSpacing.Text = "竖向间距";
            // 
            // tbVertSpacing
            // 
            this.tbVertSpacing.Location = new System.Drawing.Point(88, 128);
            this.tbVertSpacing.Name = "tbVertSpacing";
            this.tbVertSpacing.Size = new System.Drawing.Size(140, 21);
            this.tbVertSpacing.TabIndex = 2;
            // 
            // lbVertOffset
            // 
            this.lbVertOffset.AutoSize = true;
            this.lbVertOffset.Location = new System.Drawing.Point(8, 160);
            this.lbVertOffset.Name = "lbVertOffset";
            this.lbVertOffset.Text = "竖向偏移";
            // 
            // tbVertOffset
            // 
            this.tbVertOffset.Location = new System.Drawing.Point(88, 156);
            this.tbVertOffset.Name = "tbVertOffset";
            this.tbVertOffset.Size = new System.Drawing.Size(140, 21);
            this.tbVertOffset.TabIndex = 3;
            // 
            // lbHorizSpacing
            // 
            this.lbHorizSpacing.AutoSize = true;
            this.lbHorizSpacing.Location = new System.Drawing.Point(8, 188);
            this.lbHorizSpacing.Name = "lbHorizSpacing";
            this.lbHorizSpacing.Text = "横向间距";
            // 
            // tbHorizSpacing
            // 
            this.tbHorizSpacing.Location = new System.Drawing.Point(88, 184);
            this.tbHorizSpacing.Name = "tbHorizSpacing";
            this.tbHorizSpacing.Size = new System.Drawing.Size(140, 21);
            this.tbHorizSpacing.TabIndex = 4;
            // 
            // lbHorizOffset
            // 
            this.lbHorizOffset.AutoSize = true;
            this.lbHorizOffset.Location = new System.Drawing.Point(8, 216);
            this.lbHorizOffset.Name = "lbHorizOffset";
            this.lbHorizOffset.Text = "横向偏移";
            // 
            // tbHorizOffset
            // 
            this.tbHorizOffset.Location = new System.Drawing.Point(88, 212);
            this.tbHorizOffset.Name = "tbHorizOffset";
            this.tbHorizOffset.Size = new System.Drawing.Size(140, 21);
            this.tbHorizOffset.TabIndex = 5;
            // 
            // btnGridsOk
            // 
            this.btnGridsOk.Location = new System.Drawing.Point(152, 246);
            this.btnGridsOk.Name = "btnGridsOk";
            this.btnGridsOk.Size = new System.Drawing.Size(76, 26);
            this.btnGridsOk.TabIndex = 6;
            this.btnGridsOk.Text = "应用";
            this.btnGridsOk.UseVisualStyleBackColor = true;
            this.btnGridsOk.Click += new System.EventHandler(this.btnGridsOk_Click);
            // 
            // lbMullionType
            // 
            this.lbMullionType.AutoSize = true;
            this.lbMullionType.Location = new System.Drawing.Point(616, 300);
            this.lbMullionType.Name = "lbMullionType";
            this.lbMullionType.Text = "竖梃类型";
            // 
            // gcmbMullionType
            // 
            this.gcmbMullionType.Location = new System.Drawing.Point(616, 320);
            this.gcmbMullionType.Name = "gcmbMullionType";
            this.gcmbMullionType.Size = new System.Drawing.Size(240, 56);
            this.gcmbMullionType.TabIndex = 2;
            // 
            // lbPanelType
            // 
            this.lbPanelType.AutoSize = true;
            this.lbPanelType.Location = new System.Drawing.Point(616, 384);
            this.lbPanelType.Name = "lbPanelType";
            this.lbPanelType.Text = "墙板类型";
            // 
            // autoCmbPanelType
            // 
            this.autoCmbPanelType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.autoCmbPanelType.Location = new System.Drawing.Point(616, 404);
            this.autoCmbPanelType.Name = "autoCmbPanelType";
            this.autoCmbPanelType.Size = new System.Drawing.Size(160, 20);
            this.autoCmbPanelType.TabIndex = 3;
            // 
            // btnPanelTypeApply
            // 
            this.btnPanelTypeApply.Location = new System.Drawing.Point(784, 402);
            this.btnPanelTypeApply.Name = "btnPanelTypeApply";
            this.btnPanelTypeApply.Size = new System.Drawing.Size(72, 26);
            this.btnPanelTypeApply.TabIndex = 4;
            this.btnPanelTypeApply.Text = "应用";
            this.btnPanelTypeApply.UseVisualStyleBackColor = true;
            this.btnPanelTypeApply.Click += new System.EventHandler(this.btnPanelTypeApply_Click);
            // 
            // chkIsInput
            // 
            this.chkIsInput.AutoSize = true;
            this.chkIsInput.Location = new System.Drawing.Point(616, 444);
            this.chkIsInput.Name = "chkIsInput";
            this.chkIsInput.TabIndex = 5;
            this.chkIsInput.Text = "手动输入偏移";
            this.chkIsInput.UseVisualStyleBackColor = true;
            this.chkIsInput.CheckedChanged += new System.EventHandler(this.chkIsInput_CheckedChanged);
            // 
            // lbOffset
            // 
            this.lbOffset.AutoSize = true;
            this.lbOffset.Location = new System.Drawing.Point(616, 474);
            this.lbOffset.Name = "lbOffset";
            this.lbOffset.Text = "偏移";
            // 
            // tbOffset
            // 
            this.tbOffset.Enabled = false;
            this.tbOffset.Location = new System.Drawing.Point(688, 470);
            this.tbOffset.Name = "tbOffset";
            this.tbOffset.Size = new System.Drawing.Size(168, 21);
            this.tbOffset.TabIndex = 6;
            this.tbOffset.Text = "0";
            // 
            // lbCurrentOperateStatus
            // 
            this.lbCurrentOperateStatus.AutoSize = true;
            this.lbCurrentOperateStatus.Location = new System.Drawing.Point(8, 530);
            this.lbCurrentOperateStatus.Name = "lbCurrentOperateStatus";
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(696, 560);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(76, 28);
            this.btnOk.TabIndex = 7;
            this.btnOk.Text = "确定";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancle
            // 
            this.btnCancle.Location = new System.Drawing.Point(780, 560);
            this.btnCancle.Name = "btnCancle";
            this.btnCancle.Size = new System.Drawing.Size(76, 28);
            this.btnCancle.TabIndex = 8;
            this.btnCancle.Text = "取消";
            this.btnCancle.UseVisualStyleBackColor = true;
            this.btnCancle.Click += new System.EventHandler(this.btnCancle_Click);
            // 
            // errorProviderTip
            // 
            this.errorProviderTip.ContainerControl = this;
            // 
            // DesignCurtainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(980, 600);
            this.Controls.Add(this.pbPreviewUI);
            this.Controls.Add(this.lbCurrentOperateStatus);
            this.Controls.Add(this.grpDesignGrids);
            this.Controls.Add(this.lbMullionType);
            this.Controls.Add(this.gcmbMullionType);
            this.Controls.Add(this.lbPanelType);
            this.Controls.Add(this.autoCmbPanelType);
            this.Controls.Add(this.btnPanelTypeApply);
            this.Controls.Add(this.chkIsInput);
            this.Controls.Add(this.lbOffset);
            this.Controls.Add(this.tbOffset);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancle);
            this.Controls.Add(this.tsOperation);
            this.Name = "DesignCurtainForm";
            this.Load += new System.EventHandler(this.DesignCurtainForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pbPreviewUI)).EndInit();
            this.tsOperation.ResumeLayout(false);
            this.tsOperation.PerformLayout();
            this.grpVertAlineType.ResumeLayout(false);
            this.grpVertAlineType.PerformLayout();
            this.grpHorizAlineType.ResumeLayout(false);
            this.grpHorizAlineType.PerformLayout();
            this.grpDesignGrids.ResumeLayout(false);
            this.grpDesignGrids.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProviderTip)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
