namespace JALNENIA.BIM.RevitCommonLib
{
    using System;
    using System.Collections.Generic;
    using Autodesk.Revit.UI;
    using System.Windows.Media;
    using System.Windows.Controls;
    using System.Windows;
    
    /// <summary>
    /// ParameterWindow.xaml 的交互逻辑
    /// </summary>
    public partial class ParameterWindow : Window
    {
        /// <summary>
        /// 族文件
        /// </summary>
        private RfaFile _file;
        /// <summary>
        /// 介入到revit中的uiapplication对象
        /// </summary>
        private UIApplication app;
        /// <summary>
        /// 族库的类型集合
        /// </summary>
        private IList<string> typeNames;
        /// <summary>
        /// 所有族库所在的组名及以字典的方式包含的所有的族参数集合
        /// </summary>
        private Dictionary<string, System.Collections.ObjectModel.ObservableCollection<RfaParam>> typeParams;

        /// <summary>
        /// 初始化对象类ParamWindows
        /// </summary>
        /// <param name="app">UIApplication对象</param>
        /// <param name="file">族</param>
        /// <param name="icon">预览图</param>
        public ParameterWindow(UIApplication app, RfaFile file, ImageSource icon)
        {
            this.InitializeComponent();

            this._file = file;
            this.app = app;
            // The preview is built here, before Window_Loaded opens the document.
            this.bdrPreview.Child = new Image() { Source = icon, Margin = new System.Windows.Thickness(2) };
        }

        /// <summary>
        /// 窗体的加载事件
        /// </summary>
        /// <param name="sender">引发事件的对象</param>
        /// <param name="e">事件数据</param>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Opens the family document; it stays open until Window_Closed closes it without
            // saving.
            this._file.GetParamInfo(out this.typeNames, out this.typeParams);

            this.FillFamilyTypeComboBox();

            this.FillFamlyViewComboBox();
        }

        /// <summary>
        /// 根据族类型刷新族参数列表
        /// </summary>
        /// <param name="sender">引发事件的对象</param>
        /// <param name="e">事件数据</param>
        private void familyTypeComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Bounds come from typeParams, which holds one entry per name in typeNames.
            if (this.familyTypeComboBox.SelectedIndex < 0 || this.familyTypeComboBox.SelectedIndex >= this.typeParams.Count)
                return;

            string key = this.typeNames[this.familyTypeComboBox.SelectedIndex];
            this.paraDataGrid.DataContext = this.typeParams[key];
        }

        /// <summary>
        /// 窗体关闭事件
        /// </summary>
        /// <param name="sender">引发事件的对象</param>
        /// <param name="e">事件数据</param>
        private void Window_Closed(object sender, EventArgs e)
        {
            if (this._file != null && this._file.RfaDoc != null)
                this._file.RfaDoc.Close(false);
        }

        /// <summary>
        /// 填充族类型下拉选择列表
        /// </summary>
        private void FillFamilyTypeComboBox()
        {
            this.familyTypeComboBox.Items.Clear();
            foreach (var item in this.typeNames)
                this.familyTypeComboBox.Items.Add(item);
            // Selecting the first type fires familyTypeComboBox_SelectionChanged, which fills the
            // grid.
            this.familyTypeComboBox.SelectedIndex = 0;
        }

        /// <summary>
        /// 填充族视图的下拉选择列表
        /// </summary>
        private void FillFamlyViewComboBox()
        {
            var printedViews = this._file.GetPrintedViews();

            this.familyViewComboBox.Items.Clear();

            // With no printable views a single placeholder is shown, and picking it changes
            // nothing because the handler finds an empty list.
            if (printedViews.Count == 0)
            {
                this.familyViewComboBox.Items.Add("[无关联图纸]");
                return;
            }

            // No item is preselected, so the active view only changes once the user picks one.
            foreach (var item in printedViews)
                this.familyViewComboBox.Items.Add(item.Name);
        }

        /// <summary>
        /// 视图下拉选项变更时，切换到revit中的指定的视图中
        /// </summary>
        /// <param name="sender">引发事件的对象</param>
        /// <param name="e">事件数据</param>
        private void familyViewComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var printedViews = this._file.GetPrintedViews();
            if (printedViews.Count == 0)
                return;
            // The combo index maps to a list position, so this relies on the collector returning
            // views in the same order as when the combo was filled.
            this.app.ActiveUIDocument.ActiveView = printedViews[this.familyViewComboBox.SelectedIndex];
        }
    }
}
