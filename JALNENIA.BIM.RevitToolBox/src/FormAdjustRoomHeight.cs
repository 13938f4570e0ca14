/*
 * Dialog for choosing a room's upper limit level and two millimetre offsets. The constructor
 * builds the controls and then, through InitiallizeUI, takes the base level from the first room in
 * RoomManager.SelectedRooms. It fills the combo with the levels above that base, in elevation
 * order. Each edit to the down offset, the height offset or the upper level is checked by
 * ValidateRoomHeight. A change that would give a height of zero or less is undone by restoring the
 * last accepted value kept in the m_last fields. Callers read BaseLevel, UpperLimitLevel and the
 * two offsets, converted to internal units.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using JALNENIA.BIM.RevitCommonLib;

namespace JALNENIA.BIM.RevitToolBox
{
    public class FormAdjustRoomHeight : RevitToolFormBase
    {
        private System.Windows.Forms.Label lbLevel;
        private System.Windows.Forms.Label lbUpperLimit;
        private System.Windows.Forms.Label lbDownOffSet;
        private System.Windows.Forms.Label lbUpOffSet;
        private System.Windows.Forms.TextBox tbDownOffset;
        private System.Windows.Forms.TextBox tbHeightOffset;
        private System.Windows.Forms.ComboBox cmbUpperLimit;
        private System.Windows.Forms.ErrorProvider erpTip;
        private System.Windows.Forms.Label lbHeightOffsetUnit;
        private System.Windows.Forms.Label lbDownOffsetUInit;

        private IContainer components;

        private Document m_doc;
        private UIDocument m_uiDoc;
        private ControlValidator m_validator;
        private Level m_baseLevel;
        private List<Level> m_upperLimitLevels;
        /// <summary>
        /// Both start at 0 to match the "0.00" the designer puts in the two boxes, so a rejected
        /// first edit reverts to zero.
        /// </summary>
        private double m_lastDownValue = 0;
        private double m_lastUpValue = 0;
        /// <summary>
        /// Starts at 0, the index InitiallizeUI selects first.
        /// </summary>
        private int m_lastIndex = 0;

        public ControlValidator Validator { get { return m_validator; } }
        public Level BaseLevel { get { return m_baseLevel; } }
        /// <summary>
        /// The combo items are added in the same sorted order as m_upperLimitLevels, so the
        /// selected index picks the matching level.
        /// </summary>
        public Level UpperLimitLevel { get { return m_upperLimitLevels[this.cmbUpperLimit.SelectedIndex]; } }
        /// <summary>
        /// Millimetres typed in the box become Revit internal units; 304.8 mm becomes 1 foot.
        /// </summary>
        public double DownOffSet { get { return m_doc.ConvertDisplayUnitsToInternalUnits(double.Parse(this.tbDownOffset.Text), DisplayUnitType.DUT_MILLIMETERS); } }
        public double UpperLimitOffSet { get { return m_doc.ConvertDisplayUnitsToInternalUnits(double.Parse(this.tbHeightOffset.Text), DisplayUnitType.DUT_MILLIMETERS); } }

        public FormAdjustRoomHeight(Document doc, UIDocument uiDoc)
        {
            InitializeComponent();
            this.m_doc = doc;
            this.m_uiDoc = uiDoc;
            // Must run after m_doc is assigned, since it queries the document.
            this.InitiallizeUI();
        }

        private void InitiallizeUI()
        {
            this.m_validator = new ControlValidator(this.erpTip);
            // Only the first selected room fixes the base level, so the selection must hold at
            // least one room.
            this.m_baseLevel = this.m_doc.get_Element(RoomManager.SelectedRooms[0].get_Parameter(BuiltInParameter.ROOM_LEVEL_ID).AsElementId()) as Level;
            this.lbLevel.Text = this.m_baseLevel.Name;
            ElevationSorter<Level> sorter = new ElevationSorter<Level>(false);
            // Only levels strictly above the base level are offered, sorted by elevation; with
            // none above, setting SelectedIndex to 0 throws.
            this.m_upperLimitLevels = (from l in new FilteredElementCollector(this.m_doc).OfCategory(BuiltInCategory.OST_Levels).OfType<Level>() where l.Elevation > this.m_baseLevel.Elevation select l).ToList<Level>();
            this.m_upperLimitLevels.Sort(sorter);
            foreach (Level current in this.m_upperLimitLevels)
            {
                this.cmbUpperLimit.Items.Add(current.Name);
            }
            // This raises cmbUpperLimit_SelectedIndexChanged; with both offsets at 0.00 the height
            // is the elevation gap, which is positive, so index 0 is accepted.
            this.cmbUpperLimit.SelectedIndex = 0;
        }

        /// <summary>
        /// The height is the upper level's elevation minus the base, minus the down offset, plus
        /// the height offset, with offsets typed in millimetres; it must stay positive.
        /// </summary>
        private bool ValidateRoomHeight()
        {
            double height = 0.0;
            // A non-numeric entry makes double.Parse throw here, since nothing checks the text
            // first.
            height = (this.m_upperLimitLevels[this.cmbUpperLimit.SelectedIndex].Elevation - this.m_baseLevel.Elevation - this.m_doc.ConvertDisplayUnitsToInternalUnits(double.Parse(this.tbDownOffset.Text), DisplayUnitType.DUT_MILLIMETERS) + this.m_doc.ConvertDisplayUnitsToInternalUnits(double.Parse(this.tbHeightOffset.Text), DisplayUnitType.DUT_MILLIMETERS));
            // For example base 0 ft, upper level 10 ft, down offset 1000 mm (about 3.28 ft) and
            // height offset 0 give about 6.72 ft, which passes.
            return height > 0.0;
        }

        private void FormAdjustRoomHeight_Load(object sender, EventArgs e)
        {
            this.Icon = ExternalApp.IconBig;
            this.Center(null);
        }

        private void tbDownOffset_Validated(object sender, EventArgs e)
        {
            // When the height is invalid the text reverts to the last accepted value, so the
            // fields always hold a combination that passed.
            if (this.ValidateRoomHeight())
            {
                this.m_lastDownValue = double.Parse(this.tbDownOffset.Text);
            }
            else
            {
                // The restored text is the double's ToString, so an initial "0.00" comes back as
                // "0".
                this.tbDownOffset.Text = this.m_lastDownValue.ToString();
            }
        }

        /// <summary>
        /// Same revert scheme as the down offset, with m_lastUpValue as the fallback.
        /// </summary>
        private void tbHeightOffset_Validated(object sender, EventArgs e)
        {
            if (this.ValidateRoomHeight())
            {
                this.m_lastUpValue = double.Parse(this.tbHeightOffset.Text);
            }
            else
            {
                this.tbHeightOffset.Text = this.m_lastUpValue.ToString();
            }
        }

        private void cmbUpperLimit_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.ValidateRoomHeight())
            {
                this.m_lastIndex = this.cmbUpperLimit.SelectedIndex;
            }
            else
            {
                // Restoring the old index raises this handler again, and that value passed before,
                // so it is simply stored again.
                this.cmbUpperLimit.SelectedIndex = this.m_lastIndex;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// lbLevel holds placeholder text until InitiallizeUI writes the base level name; both
        /// offset boxes start at 0.00 and report through their Validated events.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lbLevel = new System.Windows.Forms.Label();
            this.lbUpperLimit = new System.Windows.Forms.Label();
            this.lbDownOffSet = new System.Windows.Forms.Label();
            this.lbUpOffSet = new System.Windows.Forms.Label();
            this.tbDownOffset = new System.Windows.Forms.TextBox();
            this.tbHeightOffset = new System.Windows.Forms.TextBox();
            this.cmbUpperLimit = new System.Windows.Forms.ComboBox();
            this.erpTip = new System.Windows.Forms.ErrorProvider(this.components);
            this.lbHeightOffsetUnit = new System.Windows.Forms.Label();
            this.lbDownOffsetUInit = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.erpTip)).BeginInit();
            this.SuspendLayout();
            // 
            // lbLevel
            // 
            this.lbLevel.Location = new System.Drawing.Point(127, 24);
            this.lbLevel.Name = "lbLevel";
            this.lbLevel.Size = new System.Drawing.Size(167, 21);
            this.lbLevel.TabIndex = 0;
            this.lbLevel.Text = "label1";
            this.lbLevel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbUpperLimit
            // 
            this.lbUpperLimit.Location = new System.Drawing.Point(23, 57);
            this.lbUpperLimit.Name = "lbUpperLimit";
            this.lbUpperLimit.Size = new System.Drawing.Size(100, 21);
            this.lbUpperLimit.TabIndex = 1;
            this.lbUpperLimit.Text = "房间上限标高";
            this.lbUpperLimit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbDownOffSet
            // 
            this.lbDownOffSet.Location = new System.Drawing.Point(23, 90);
            this.lbDownOffSet.Name = "lbDownOffSet";
            this.lbDownOffSet.Size = new System.Drawing.Size(100, 21);
            this.lbDownOffSet.TabIndex = 2;
            this.lbDownOffSet.Text = "标高偏移量";
            this.lbDownOffSet.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbUpOffSet
            // 
            this.lbUpOffSet.Location = new System.Drawing.Point(23, 123);
            this.lbUpOffSet.Name = "lbUpOffSet";
            this.lbUpOffSet.Size = new System.Drawing.Size(100, 21);
            this.lbUpOffSet.TabIndex = 3;
            this.lbUpOffSet.Text = "限制高度偏移值";
            this.lbUpOffSet.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbDownOffset
            // 
            this.tbDownOffset.Location = new System.Drawing.Point(129, 90);
            this.tbDownOffset.Name = "tbDownOffset";
            this.tbDownOffset.Size = new System.Drawing.Size(139, 20);
            this.tbDownOffset.TabIndex = 4;
            this.tbDownOffset.Text = "0.00";
            this.tbDownOffset.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tbDownOffset.Validated += new System.EventHandler(this.tbDownOffset_Validated);
            // 
            // tbHeightOffset
            // 
            this.tbHeightOffset.Location = new System.Drawing.Point(129, 124);
            this.tbHeightOffset.Name = "tbHeightOffset";
            this.tbHeightOffset.Size = new System.Drawing.Size(139, 20);
            this.tbHeightOffset.TabIndex = 5;
            this.tbHeightOffset.Text = "0.00";
            this.tbHeightOffset.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tbHeightOffset.Validated += new System.EventHandler(this.tbHeightOffset_Validated);
            // 
            // cmbUpperLimit
            // 
            this.cmbUpperLimit.FormattingEnabled = true;
            this.cmbUpperLimit.Location = new System.Drawing.Point(126, 57);
            this.cmbUpperLimit.Name = "cmbUpperLimit";
            this.cmbUpperLimit.Size = new System.Drawing.Size(170, 21);
            this.cmbUpperLimit.TabIndex = 6;
            this.cmbUpperLimit.SelectedIndexChanged += new System.EventHandler(this.cmbUpperLimit_SelectedIndexChanged);
            // 
            // erpTip
            // 
            this.erpTip.BlinkRate = 0;
            // 
            // lbHeightOffsetUnit
            // 
            this.lbHeightOffsetUnit.Location = new System.Drawing.Point(279, 123);
            this.lbHeightOffsetUnit.Name = "lbHeightOffsetUnit";
            this.lbHeightOffsetUnit.Size = new System.Drawing.Size(69, 21);
            this.lbHeightOffsetUnit.TabIndex = 18;
            this.lbHeightOffsetUnit.Text = "mm";
            this.lbHeightOffsetUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbDownOffsetUInit
            // 
            this.lbDownOffsetUInit.Location = new System.Drawing.Point(279, 90);
            this.lbDownOffsetUInit.Name = "lbDownOffsetUInit";
            this.lbDownOffsetUInit.Size = new System.Drawing.Size(69, 21);
            this.lbDownOffsetUInit.TabIndex = 19;
            this.lbDownOffsetUInit.Text = "mm";
            this.lbDownOffsetUInit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // FormAdjustRoomHeight
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(367, 169);
            this.Controls.Add(this.lbDownOffsetUInit);
            this.Controls.Add(this.lbHeightOffsetUnit);
            this.Controls.Add(this.cmbUpperLimit);
            this.Controls.Add(this.tbHeightOffset);
            this.Controls.Add(this.tbDownOffset);
            this.Controls.Add(this.lbUpOffSet);
            this.Controls.Add(this.lbDownOffSet);
            this.Controls.Add(this.lbUpperLimit);
            this.Controls.Add(this.lbLevel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Name = "FormAdjustRoomHeight";
            this.Text = "自动调整房间高度";
            this.Load += new System.EventHandler(this.FormAdjustRoomHeight_Load);
            ((System.ComponentModel.ISupportInitialize)(this.erpTip)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
