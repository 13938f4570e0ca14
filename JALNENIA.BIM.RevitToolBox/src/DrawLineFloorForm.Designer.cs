using System;
using Autodesk.Revit.DB;
using JALNENIA.BIM.RevitCommonLib;

namespace JALNENIA.BIM.RevitToolBox
{
    partial class DrawLineFloorForm
    {
        private ControlValidator m_validator;
        private RevitModalLessEvent m_modalLessEvent;
        /// <summary>
        /// 获取是否创建结构楼板
        /// </summary>
        public bool IsCreateStructural
        {
            get
            {
                return this.radSturcturalFloor.Checked;
            }
        }
        public ControlValidator Validator
        {
            get
            {
                return this.m_validator;
            }
        }
        public RevitModalLessEvent RVTModLessEvent
        {
            get
            {
                return this.m_modalLessEvent;
            }
            set
            {
                this.m_modalLessEvent = value;
            }
        }
        public bool IsKeepLine
        {
            get
            {
                return this.chkKeepLine.Checked;
            }
        }
        public Object FloorType
        {
            get
            {
                return this.cmbFloorType.SelectedItem;
            }
        }
        public Object FloorLevel
        {
            get
            {
                return this.cmbFloorLevel.SelectedItem;
            }
        }
        public int FloorOffset
        {
            get
            {
                return Convert.ToInt32(this.txtOffset.Text);
            }
        }
    }
}

namespace JALNENIA.BIM.RevitToolBox
{
    using Autodesk.Revit.DB;
    using JALNENIA.BIM.RevitCommonLib;

    partial class DrawLineFloorForm
    {
        private System.Windows.Forms.RadioButton radSturcturalFloor;
        private System.Windows.Forms.RadioButton radbuiltFloor;
        private System.Windows.Forms.CheckBox chkKeepLine;
        private System.Windows.Forms.Button btnOK;
        private WaterMarkTextBox txtOffset;
        private AutoSizeComboBox cmbFloorLevel;
        private AutoSizeComboBox cmbFloorType;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ErrorProvider errorProvider1;
    }
}
