using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using JALNENIA.BIM.RevitCommonLib;

namespace JALNENIA.BIM.RevitToolBox
{
    public class FormReSortFrameAxis : RevitToolFormBase
    {
        private IContainer components;

        private Label lbLevel;

        private Label lbUpRight;

        private ErrorProvider errorProviderTb;

        private WaterMarkTextBox tbLevelLable;

        private WaterMarkTextBox tbUpRightLable;

        private GroupBox grpSortLable;

        private ComboBox cmbUpDown;

        private ComboBox cmbLeftRight;

        private GroupBox grbStartLable;

        private AutoSizeComboBox autoCMBGridType;

        private Label lbGridType;

        private ControlValidator validatorTB;

        private bool lableIsNull;

        public ControlValidator ValidatorTB
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.validatorTB;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set
            {
                this.validatorTB = value;
            }
        }

        public bool LableIsNull
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.lableIsNull;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set
            {
                this.lableIsNull = value;
            }
        }

        public bool LevelLableEnabled
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.tbLevelLable.Enabled;
            }
        }

        public bool UprightLableEnabled
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.tbUpRightLable.Enabled;
            }
        }

        public string LevelLable
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.tbLevelLable.Text;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.tbLevelLable.Text = value;
            }
        }

        public string UprightLable
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.tbUpRightLable.Text;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.tbUpRightLable.Text = value;
            }
        }

        public bool IsLeftRight
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // No selection means true, so left-to-right is the default.
                return this.cmbLeftRight.SelectedItem == null || (bool)this.cmbLeftRight.SelectedItem;
            }
        }

        public bool IsDownUp
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // No selection means true, so bottom-to-top is the default.
                return this.cmbUpDown.SelectedItem == null || (bool)this.cmbUpDown.SelectedItem;
            }
        }

        public GridType GridType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Throws if no grid type is listed or selected, because the cast result is used
                // directly.
                return (this.autoCMBGridType.SelectedItem as LZGridType).MGridType;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ShrinkForm()
        {
            this.lbUpRight.Visible = false;
            this.tbUpRightLable.Visible = false;
            // Hiding the upright row moves the sort group and grid type picker up 40 pixels; the
            // group heights are then reset from the form height.
            this.grpSortLable.Height -= 40;
            this.grpSortLable.Top -= 40;
            this.lbGridType.Top -= 40;
            this.autoCMBGridType.Top -= 40;
            this.grpSortLable.Height = this.Height - 50;
            this.grbStartLable.Height = this.Height - 20;
            this.grbStartLable.SuspendLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetGridType(Document doc)
        {
            List<AutoSizeComboBoxItem> list = new List<AutoSizeComboBoxItem>();
            // Lists every grid type in the document, sorted by display text with an ordinal
            // compare so the order does not depend on culture.
            foreach (GridType current in new FilteredElementCollector(doc).OfClass(typeof(GridType)).Cast<GridType>())
            {
                list.Add(new LZGridType(current));
            }
            // With no grid types, the combo stays empty and nothing is selected.
            bool flag = list.Count > 0;
            if (flag)
            {
                list.Sort((x, y) => string.Compare(x.ToString(), y.ToString(), StringComparison.Ordinal));
                this.autoCMBGridType.Items.AddRange(list.ToArray());
                AutoSizeComboBox autoSizeComboBox = this.autoCMBGridType;
                int selectedIndex = 0;
                autoSizeComboBox.SelectedIndex = selectedIndex;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetTbEnable(bool? isLevel)
        {
            // Null disables both groups; true enables only the sort group and false only the
            // start-label group.
            this.grpSortLable.Enabled = (isLevel.HasValue && isLevel.Value);
            this.grbStartLable.Enabled = (isLevel.HasValue && !isLevel.Value);
            this.lbLevel.Enabled = this.grpSortLable.Enabled;
            this.lbUpRight.Enabled = this.grbStartLable.Enabled;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void tbLevelLable_MouseLeave(object sender, EventArgs e)
        {
            // Clears earlier errors first so only the current emptiness check is reported.
            this.ValidatorTB.Reset();
            // Only an empty string counts; whitespace passes.
            this.LableIsNull = (this.tbLevelLable.Text == "");
            bool lableIsNull = this.LableIsNull;
            if (lableIsNull)
            {
                this.errorProviderTb.SetError(this.tbLevelLable, "轴线编号不能为空");
                this.ValidatorTB.AddControlError("轴线编号不能为空", typeof(RequiredError));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void tbUpRightLable_MouseLeave(object sender, EventArgs e)
        {
            // Same check as the level box, for the upright label; both share one LableIsNull flag,
            // so the last box left decides it.
            this.ValidatorTB.Reset();
            this.LableIsNull = (this.tbUpRightLable.Text == "");
            bool lableIsNull = this.LableIsNull;
            if (lableIsNull)
            {
                this.errorProviderTb.SetError(this.tbUpRightLable, "轴线编号不能为空");
                this.ValidatorTB.AddControlError("轴线编号不能为空", typeof(RequiredError));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            bool flag = disposing && this.components != null;
            if (flag)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
