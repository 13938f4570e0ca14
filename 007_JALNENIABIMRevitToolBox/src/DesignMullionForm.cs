using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Autodesk.Revit.DB;

using JALNENIA.BIM.RevitCommonLib;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// Dialog that chooses mullion types for the inner grid lines (X and Y) and for the four
    /// boundary edges.
    /// </summary>
    public class DesignMullionForm : RevitToolFormBase
    {
        /// <summary>
        /// No arguments are passed, so subscribers read the chosen types from the properties below.
        /// </summary>
        public delegate void SetMullionTypeHandler();

        private List<Family> m_mullionFamilies;
        private OperateCurtainData m_operateCurtainData;
        /// <summary>
        /// The four boundary types live in fields, so their getters return the last stored value,
        /// not the live combo selection.
        /// </summary>
        private MullionType m_leftMullionType;
        private MullionType m_rightMullionType;
        private MullionType m_upMullionType;
        private MullionType m_downMullionType;

        public event SetMullionTypeHandler SetMullionTypeEvent;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button btnApply;
        private System.Windows.Forms.Button btnExit;
        private GroupCombo grpcmbXMullionType;
        private GroupCombo grpcmbYMullionType;
        private GroupCombo grpcmbLeftMullionType;
        private System.Windows.Forms.Label lbHorizo;
        private System.Windows.Forms.HelpProvider helpProvider1;
        private System.Windows.Forms.Label lbVerticalMullion;
        private System.Windows.Forms.Label lbLeftMullion;
        private System.Windows.Forms.Label lbRightMulllion;
        private GroupCombo grpcmbRightMullionType;
        private System.Windows.Forms.Label lbUpMullion;
        private GroupCombo grpcmbUpMullionType;
        private System.Windows.Forms.Label lbDownMullion;
        private GroupCombo grpcmbDownMullionType;
        private System.Windows.Forms.GroupBox grpBoundMullion;

        public MullionType LeftMullionType { get { return m_leftMullionType; } }
        public MullionType RightMullionType { get { return m_rightMullionType; } }
        public MullionType UpMullionType { get { return m_upMullionType; } }
        public MullionType DownMullionType { get { return m_downMullionType; } }

        /// <summary>
        /// Unlike the boundary types, these read the combo on every access. The as cast yields null
        /// when the selection is not a MullionType, so callers must handle null.
        /// </summary>
        public MullionType XMullionType { get { return GroupCmb.GetSelectedObject(this.grpcmbXMullionType) as MullionType; } }
        public MullionType YMullionType { get { return GroupCmb.GetSelectedObject(this.grpcmbYMullionType) as MullionType; } }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public DesignMullionForm()
        {
            
        }

        /// <summary>
        /// 构造函数;
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public DesignMullionForm(List<Family> mullionFamilies, OperateCurtainData operateCurtainData, List<GridLine2D> boundLine2d)
        {
            
        }

        /// <summary>
        /// 初始化界面;
        /// </summary>
        private void InitializeUI()
        {
            
        }

        private void DesignMullionForm_FormClosed(object sender, FormClosedEventArgs e)
        {
        }

        private void btnApply_Click(object sender, EventArgs e)
        {
            
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            
        }

        private void DesignMullionForm_Load(object sender, EventArgs e)
        {
            
        }

        private void InitializeBoundMullionType()
        {
            
        }

        /// <summary>
        /// 根据幕墙竖梃类型,获得对应的下拉框选项;
        /// </summary>
        /// <param name="mullionType">幕墙竖梃类型;</param>
        private int SetGrpcmbIndex(MullionType mullionType)
        {
            return 0;
        }

        /// <summary>
        /// Components are freed only on explicit disposal and before the base class releases the
        /// form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
