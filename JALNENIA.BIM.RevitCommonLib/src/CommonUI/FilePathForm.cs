using System;
using System.Windows.Forms;
using Autodesk.Revit.UI;
using SourceGrid;
using SourceGrid.Cells.Controllers;

namespace JALNENIA.BIM.RevitCommonLib.CommonUI
{
    public partial class FilePathForm : RevitToolFormBase
    {
        public FilePathForm()
        {
            InitializeComponent();
        }

        #region 事件处理 
        /// <summary>
        /// 确定事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // Tells the ShowDialog caller that OK was pressed. The caller then reads FamilyPath,
            // which is null if no default was set and nothing was browsed.
            DialogResult = System.Windows.Forms.DialogResult.OK;               
            Close();
        }        
        /// <summary>
        /// 获取族文件路径
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FilePathForm_Load(object sender, EventArgs e)
        {          
            // 若程序特别要求设置一个默认的族库
            if (!string.IsNullOrWhiteSpace(IxreZoApp.FamilyLibPath))
            {
                // A configured family library path pre-fills the dialog. It stays in place if
                // browsing returns nothing.
                FamilyPath = IxreZoApp.FamilyLibPath;
                txtFamilyPath.Text = FamilyPath;
            }          
        }
        /// <summary>
        /// 浏览族文件事件获取族文件的路径
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnFamilyPath_Click(object sender, EventArgs e)
        {
            var pathName = LzStreamFile.GetFolder();
            // An empty result keeps the previous path and text unchanged.
            if (pathName.Equals(string.Empty))
            {
                return;
            }
            FamilyPath = pathName;
            txtFamilyPath.Text = pathName;
        }

        /// <summary>
        /// 族库路径
        /// </summary>
        public string FamilyPath { get; set; }          

        #endregion
    }
}
