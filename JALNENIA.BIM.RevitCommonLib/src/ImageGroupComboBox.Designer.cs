namespace JALNENIA.BIM.RevitCommonLib
{
    partial class ImageGroupComboBox
    {
        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.imgs = new System.Windows.Forms.ImageList();
            // 
            // ImageGroupComboBox
            // 
            this.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.FlatStyle = System.Windows.Forms.FlatStyle.System;

        }
        #endregion

        private System.Windows.Forms.ImageList imgs;
    }
}
