namespace JALNENIA.BIM.RevitCommonLib
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using Autodesk.Revit.UI;
    using Microsoft.Win32;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media.Imaging;

    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// 默认族库路径
        /// </summary>
        private const string DEFAULT_FAMILY_PATH = @"C:\族库";
        /// <summary>
        /// UiApplication
        /// </summary>
        private UIApplication m_uiapp;
        /// <summary>
        /// 符合条件的族文件集合
        /// </summary>
        private System.Collections.IList files;
        /// <summary>
        /// 符合条件的族文件预览图集合
        /// </summary>
        private ThumbnailCollection thumbnails;
        /// <summary>
        /// 类型RfaFolder的集合
        /// </summary>
        private FolderManager folderManager;
        /// <summary>
        /// 搜索模式 
        /// </summary>
        private SearchMode searchMode;
        /// <summary>
        /// 关键字字符集
        /// </summary>
        private HashSet<string> keys;
        /// <summary>
        /// 搜索关键字
        /// </summary>
        private string m_searchKey;
        /// <summary>
        /// 族库路径
        /// </summary>
        private string m_familyPath;


        /// <summary>
        /// 搜索模式
        /// </summary>
        private SearchMode m_searchMode;

        /// <summary>
        /// 初始化类MainWindow类
        /// </summary>
        public MainWindow()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// 初始化类MainWindow类
        /// </summary>
        /// <param name="uiapp">资操Revit族的接口</param>
        /// <param name="familyPath">族库路径</param>
        /// <param name="searchKey">关键字</param>
        /// <param name="searchMode">搜索模式</param>
        public MainWindow(UIApplication uiapp, string familyPath = DEFAULT_FAMILY_PATH, string searchKey = "", SearchMode searchMode = SearchMode.Folder)
        {
            this.m_uiapp = uiapp;
            this.m_searchMode = searchMode;
            this.m_searchKey = searchKey;
            this.m_familyPath = familyPath;
            // 初始化窗体界面，加载界面控件
            this.InitializeComponent();
        }

        /// <summary>
        /// 对话框显示
        /// </summary>
        public new bool? ShowDialog()
        {
            bool? dr = base.ShowDialog();
            return dr;
        }

        /// <summary>
        /// 窗体显示
        /// </summary>
        public new void Show()
        {
            base.Show();
        }

        /// <summary>
        /// 窗体的加载事件
        /// </summary>
        /// <param name="sender">引发事件的对象</param>
        /// <param name="e">事件数据</param>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // A missing library path leaves folderManager null, and DoSearch then returns without
            // searching.
            // The handler is detached so setting the initial mode does not start a search; the
            // combo item order must match the SearchMode values cast here.
            this.searchComboBox.SelectionChanged -= this.searchComboBox_SelectionChanged;
            this.searchComboBox.SelectedIndex = (int)this.m_searchMode;
            this.searchComboBox.SelectionChanged += this.searchComboBox_SelectionChanged;
            if (Directory.Exists(this.m_familyPath))
                this.SetLibPath(this.m_familyPath);
            // Setting the text fires TextChanged, which runs the first search with the initial key
            // when it differs from the current text.
            this.keyTextBox.Text = this.m_searchKey;
        }

        /// <summary>
        /// 当前搜索目录变更时，处理ListView及Pagger显示状态
        /// </summary>
        /// <param name="sender">引发事件的对象</param>
        /// <param name="e">事件数据</param>
        private void folderListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // With no folder selected the left label is reset and both the thumbnails and the
            // pager are hidden.
            if (this.folderListBox.SelectedIndex >= 0)
            {
                this.DoSearch();
            }
            else
            {
                this.ResetLeftLable();
                this.pager.Visibility = System.Windows.Visibility.Hidden;
                this.thumbnailListBox.Visibility = System.Windows.Visibility.Hidden;
            }
        }

        /// <summary>
        /// 预览图Selection变更时，实在右下方label对应显示当前选择的文件;
        /// </summary>
        /// <param name="sender">引发事件的对象</param>
        /// <param name="e">事件数据</param>
        private void thumbnailListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ListBox lb = (ListBox)sender;
            // files holds every match across all pages, so the label shows the selection against
            // the full match count, not the current page.
            this.lbRight.Content = lb.SelectedItems.Count + " 在项“" + this.files.Count + "”中";
        }

        /// <summary>
        /// 搜索模式变更时重新确认当前选择目录下的符合条件的文件及子目录
        /// </summary>
        /// <param name="sender">引发事件的对象</param>
        /// <param name="e">事件数据</param>
        private void searchComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.searchMode = this.searchComboBox.SelectedIndex == 0 ? SearchMode.Folder : SearchMode.All;

            this.DoSearch();
        }

        /// <summary>
        /// 搜索关键字变更后的搜索及重新检测右下角label的显示
        /// </summary>
        /// <param name="sender">引发事件的对象</param>
        /// <param name="e">事件数据</param>
        private void keyTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            this.DoSearch();
        }

        /// <summary>
        /// 打开右键菜单响应事件
        /// </summary>
        /// <param name="sender">引发事件的对象</param>
        /// <param name="e">事件数据</param>
        private void openFolderMenuItem_Click(object sender, RoutedEventArgs e)
        {
            if (this.folderListBox.SelectedItem == null)
                return;
            var folder = this.folderListBox.SelectedItem as RfaFolder;
            var info = new System.Diagnostics.ProcessStartInfo();
            // The path is quoted so a folder with spaces reaches Explorer as one argument.
            info.Arguments = "\"" + folder.FullPath + "\"";
            info.FileName = "explorer.exe";
            System.Diagnostics.Process.Start(info);
        }

        /// <summary>
        /// 预览图的双击加载事件
        /// </summary>
        /// <param name="sender">引发事件的对象</param>
        /// <param name="e">事件数据</param>
        private void thumbnailListBox_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var o = this.thumbnailListBox.SelectedItem;
            this.thumbnailListBox.SelectedItem = o;

            // The event arguments are passed as null; loadButton_Click does not read them.
            this.loadButton_Click(null, null);
        }

        /// <summary>
        /// 全选按钮点击事件
        /// </summary>
        /// <param name="sender">引发事件的对象</param>
        /// <param name="e">事件数据</param>
        private void selectAllButton_Click(object sender, RoutedEventArgs e)
        {
            this.thumbnailListBox.SelectAll();
        }

        /// <summary>
        /// 全不选按钮点击事件
        /// </summary>
        /// <param name="sender">引发事件的对象</param>
        /// <param name="e">事件数据</param>
        private void unSelectAll_Click(object sender, RoutedEventArgs e)
        {
            this.thumbnailListBox.UnselectAll();
        }

        /// <summary>
        /// 加载当前选择的文件；
        /// </summary>
        /// <param name="sender">引发事件的对象</param>
        /// <param name="e">事件数据</param>
        private void loadButton_Click(object sender, RoutedEventArgs e)
        {
            // Loading needs at least one selected thumbnail; otherwise only a Revit task dialog is
            // shown.
            if (this.thumbnailListBox.SelectedItems.Count == 0)
            {
                TaskDialog.Show("提示", "请先选择文件!");
                return;
            }

            // DialogResult can only be set on a window opened with ShowDialog; WPF throws
            // InvalidOperationException otherwise.
            this.DialogResult = true;
            this.Close();
        }

        /// <summary>
        /// 关闭当前窗体
        /// </summary>
        /// <param name="sender">引发事件的对象</param>
        /// <param name="e">事件数据</param>
        private void exitButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            this.Close();
        }

        /// <summary>
        /// 预览当前选择的文件的族参数
        /// </summary>
        /// <param name="sender">引发事件的对象</param>
        /// <param name="e">事件数据</param>
        private void openParaMenuItem_Click(object sender, RoutedEventArgs e)
        {
            this.ShowParaWin();
        }


        /// <summary>
        /// 库路径的设置
        /// </summary>
        /// <param name="sender">引发事件的对象</param>
        /// <param name="e">事件数据</param>
        private void setPathButton_Click(object sender, RoutedEventArgs e)
        {
            var dlg = new System.Windows.Forms.FolderBrowserDialog() { ShowNewFolderButton = false };
            // Cancel, or a path that no longer exists, leaves the current library in place.
            if (System.Windows.Forms.DialogResult.OK != dlg.ShowDialog())
                return;
            if (!Directory.Exists(dlg.SelectedPath))
                return;
            this.SetLibPath(dlg.SelectedPath);
        }

        /// <summary>
        /// 根据传入的路径搜索文件并初始化集合
        /// </summary>
        /// <param name="libPath">库路径</param>
        private void SetLibPath(string libPath)
        {
            this.folderManager = new FolderManager(libPath);
            // Passing true creates the LibraryCache folder, so every library scan also writes its
            // cache file.
            this.folderManager.FillPath(true);
            this.folderListBox.ItemsSource = this.folderManager.Folders;
            // Selecting the root fires folderListBox_SelectionChanged and a search; the explicit
            // call covers the case where the index does not change.
            this.folderListBox.SelectedIndex = 0;
            this.DoSearch();
        }

        /// <summary>
        /// 搜索功能
        /// </summary>
        private void DoSearch()
        {
            if (this.folderManager == null)
                return;

            // files and thumbnails are rebuilt on every search; the pager receives the new
            // collection below.
            this.files = new List<string>();
            this.thumbnails = new ThumbnailCollection();
            this.searchMode = this.searchComboBox.SelectedIndex == 0 ? SearchMode.Folder : SearchMode.All;
            this.keys = new HashSet<string>();
            keys.Add(this.keyTextBox.Text);

            var folders = this.folderListBox.SelectedItems.Cast<RfaFolder>();
            var key = this.keyTextBox.Text.Trim().ToLower();
            // Folder mode matches only the first selected folder, or none when nothing is
            // selected; All mode takes every scanned folder regardless of selection.
            Func<RfaFolder, bool> filter = f => false;
            switch (this.searchMode)
            {
                case SearchMode.Folder:
                    filter = f => f.FullPath == (folders.Count() > 0 ? folders.First().FullPath : string.Empty);
                    break;
                case SearchMode.All:
                    filter = f => true;
                    break;
                default:
                    break;
            }

            // The predicate runs on worker threads; without AsOrdered, PLINQ may return the
            // folders in any order, and the thumbnails follow that order.
            var finded = this.folderManager.Folders
                .AsParallel()
                .Where(item =>
                {
                    // 对应选定目录及模式；
                    if (!filter(item))
                        return false;

                    // 根据关键字匹配
                    if (string.IsNullOrEmpty(key))
                        return true;

                    // Reached only with a key: the folder is kept if any of its own .rfa names
                    // contains it, case-insensitively.
                    var files = System.IO.Directory.GetFiles(item.FullPath, "*.rfa", System.IO.SearchOption.TopDirectoryOnly);
                    var file = files.FirstOrDefault(item1 => System.IO.Path.GetFileNameWithoutExtension(item1).ToLower().Contains(key));
                    return file != null;
                })
                .ToArray();

            this.ResetLeftLable();

            // 收集符合条件的族文件
            foreach (var folder in finded)
            {
                // Each folder is read top-level only; in All mode every scanned folder is in the
                // list, so each file is listed once.
                var rfaFiles = System.IO.Directory.GetFiles(folder.FullPath, "*.rfa", System.IO.SearchOption.TopDirectoryOnly);
                foreach (var rfaFile in rfaFiles)
                {
                    // Same test as the folder filter: a blank key keeps every file.
                    if (!string.IsNullOrEmpty(key) && !System.IO.Path.GetFileNameWithoutExtension(rfaFile).ToLower().Contains(key))
                        continue;

                    this.files.Add(rfaFile);
                    this.thumbnails.Add(new RfaFile(rfaFile));
                }
            }

            this.thumbnailListBox.ItemsSource = this.thumbnails;
            // Thumbnails must be set before TotalRecords, whose setter applies the page filter to
            // this collection.
            this.pager.Thumbnails = this.thumbnails;
            this.pager.TotalRecords = this.files.Count;
            this.pager.Visibility = System.Windows.Visibility.Visible;
            this.thumbnailListBox.Visibility = System.Windows.Visibility.Visible;
        }

        /// <summary>
        /// 左下角显示目录下符合条件的文件总数
        /// </summary>
        private void ResetLeftLable()
        {
            SearchMode mode = this.searchComboBox.SelectedIndex == 0 ? SearchMode.Folder : SearchMode.All;
            var folders = this.folderListBox.SelectedItems.Cast<RfaFolder>().ToArray();

            int sum = 0;
            var key = this.keyTextBox.Text.Trim().ToLower();
            foreach (var f in folders)
            {
                // The delegate captures the outer f, the selected folder, for the Folder mode
                // check.
                Func<RfaFolder, bool> filter = delegate (RfaFolder folder)
                {
                    if (mode == SearchMode.Folder && f.FullPath != folder.FullPath)
                        return false;

                    if (string.IsNullOrEmpty(key))
                        return true;

                    var files = System.IO.Directory.GetFiles(folder.FullPath, "*.rfa", System.IO.SearchOption.TopDirectoryOnly);
                    var file = files.FirstOrDefault(item1 => System.IO.Path.GetFileNameWithoutExtension(item1).ToLower().Contains(key));
                    return file != null;
                }; 

                // This counts the matching files of each matching folder; in All mode every
                // scanned folder is counted once.
                int count = this.folderManager.Folders.Where(filter).Sum(folder => System.IO.Directory
                    .GetFiles(folder.FullPath, "*.rfa", System.IO.SearchOption.TopDirectoryOnly)
                    .Count(file => string.IsNullOrEmpty(key) || System.IO.Path.GetFileNameWithoutExtension(file).ToLower().Contains(key)));
                sum += count;
                if (mode == SearchMode.All)
                    break;
            }
            this.lbLeft.Content = sum + " 项";
        }

        /// <summary>
        /// 查看族参数的打开窗体方法 
        /// </summary>
        private void ShowParaWin()
        {
            if (this.thumbnailListBox.SelectedIndex < 0)
                return;
            if (null == this.m_uiapp)
                return;

            // GetParamInfo needs UiApp; it opens the file in the ParameterWindow's Loaded handler.
            RfaFile rf = (RfaFile)this.thumbnailListBox.SelectedItem;
            rf.UiApp = this.m_uiapp;
            // Until that handler has opened the document, rfaDoc is null and the getter falls back
            // to noThumb.
            var image = (BitmapSource)rf.Thumbnail;
            if (image != null)
                image.Freeze();
            ParameterWindow pm = new ParameterWindow(this.m_uiapp, rf, image);
            pm.ShowDialog();
        }
    }
}
