/*
 * Options form for the wall elevation tool, with vertical and horizontal checkboxes, a reverse
 * option, a mark type combo box and OK and Cancel buttons.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using JALNENIA.BIM.RevitCommonLib;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 墙体画立面
    /// </summary>
    public class WallUnfoldForm : JALNENIA.BIM.RevitCommonLib.RevitToolFormBase
    {
        private System.ComponentModel.IContainer components;
        Label label1;
        CheckBox chkVertical;
        CheckBox chkHorizonal;
        Button btnCancel;
        Button btnOK;
        Label lbMarkType;
        GroupBox groupBox1;
        AutoSizeComboBox cmbType;
        CheckBox chkReverse;

        private bool m_IsCancel;
        /// <summary>
        /// Wraps m_IsCancel, which stays false until something sets it.
        /// </summary>
        public bool Cancel
        {
            get { return m_IsCancel; }
            set { m_IsCancel = value; }
        }
    }
}
