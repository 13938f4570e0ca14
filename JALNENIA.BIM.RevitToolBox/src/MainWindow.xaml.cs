/*
 * Drives the family library browser inside Revit. On load it builds a FolderManager over
 * FamilyPath, from the cache unless a new library was chosen, binds its folders to the left list
 * and runs a search. Selecting a folder hands a ThumbnailCollection to the pager, which fills
 * thumbnailListBox page by page. Typing in the key box filters folders and recomputes the count
 * label through FolderManager's static helpers. Double-clicking or loading collects .rfa paths
 * into SelectFiles and closes the window, and the parameter menu opens ParameterWindow for the
 * selected family.
 */
using Autodesk.Revit.UI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using Forms =  System.Windows.Forms;
using JALNENIA.BIM.Common;

namespace JALNENIA.BIM.RevitToolBox

{
    public partial class MainWindow : Window
    {

        Autodesk.Revit.UI.UIApplication app = null;
        /// <summary>
        /// Holds the list box's live SelectedItems collection, not a copy.
        /// </summary>
        System.Collections.IList files = null;
        ThumbnailCollection thumbnails = null;

        FolderManager folderManager = null;

        /// <summary>
        /// 族库重新选择后，下次载入窗口时重新扫描族库
        /// </summary>
        static bool s_IsRefresh = false;

        /// <summary>
        /// Search mode picked in searchComboBox; it decides how DoSearch builds keys and how files
        /// are counted.
        /// </summary>
        SearchMode searchMode = SearchMode.Name;

        HashSet<string> keys;
        string searchkey = null;
        /// <summary>
        /// Set only through the SearchMode property. DoSearch reads it to decide whether to drop
        /// the keys after a match.
        /// </summary>
        SearchMode searchmode = SearchMode.Name;

        /// <summary>
        /// Root of the family library before the window loads. After a double-click it holds the
        /// chosen file's full path, and after Load only the chosen file's name.
        /// </summary>
        public string FamilyPath { private get; set; }
        public string LastAccessed { private get; set; }

        public string SearchKey { set { searchkey = value; } }

        public SearchMode SearchMode { set { searchmode = value; } }
        /// <summary>
        /// 加载族后，用户选择的族集合
        /// </summary>
        public List<string> SelectFiles;

        public MainWindow(UIApplication app)
        {
            this.app = app;
            this.InitializeComponent();
        }

        /// <summary>
        /// Builds the folder list from the cache unless s_IsRefresh is set, in which case the
        /// library is rescanned. The combo index maps 0 to Name, 1 to Category and anything else to
        /// Model. DoSearch then applies any text already in the key box.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            folderManager = new FolderManager(FamilyPath);

            this.Title = string.Format("族库管理-{0}", FamilyPath);

            folderManager.FillPath(!s_IsRefresh);

            this.folderListBox.ItemsSource = folderManager.Folders;

            keys = new HashSet<string>();
            if (this.searchComboBox.SelectedIndex == 0)
            {
                this.searchMode = SearchMode.Name;
            }
            else if (this.searchComboBox.SelectedIndex == 1)
            {
                this.searchMode = SearchMode.Category;
            }
            else
            {
                this.searchMode = SearchMode.Model;
            }

            this.SearchKey = searchkey;
            this.SearchMode = searchmode;

            this.DoSearch();
        }

        private void folderListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Called before the new thumbnails are set, so the right-hand label still shows the
            // previous folder's count.
            this.ResetLeftLable();
            int index = this.folderListBox.SelectedIndex;
            if (index < 0)
                return;
            var folder = this.folderListBox.SelectedItem as RfaFolder;
            // Assigning the collection to the pager makes it compute pages and fill
            // thumbnailListBox; CurrentIndex only stores the number.
            this.thumbnails = new ThumbnailCollection(folder);

            pager.Thumbnails = thumbnails;
            pager.CurrentIndex = 1;

        }

        private void thumbnailListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            int totalCount = this.thumbnailListBox.SelectedItems.Count;
            this.files = this.thumbnailListBox.SelectedItems;
            this.ResetLeftLable();
        }

        /// <summary>
        /// Changing the mode doesn't rerun the search; it applies on the next text change. An index
        /// outside 0 to 2, including -1 when nothing is selected, throws.
        /// </summary>
        private void searchComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            switch (this.searchComboBox.SelectedIndex)
            {
                case 0:
                    this.searchMode = SearchMode.Name;
                    break;
                case 1:
                    this.searchMode = SearchMode.Category;
                    break;
                case 2:
                    this.searchMode = SearchMode.Model;
                    break;
                default:
                    throw new ApplicationException();

            }
        }


        private void keyTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Every keystroke reruns DoSearch, which lists .rfa files on disk for each folder.
            this.DoSearch();
        }

        private void openFolderMenuItem_Click(object sender, RoutedEventArgs e)
        {
            Forms.FolderBrowserDialog dialog = new Forms.FolderBrowserDialog();
            dialog.SelectedPath = FamilyPath;
            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // Static, so later windows in the same session rescan on load instead of reading
                // the old cache.
                s_IsRefresh = true;//重新选择的族库导入
                this.FamilyPath = dialog.SelectedPath;
                this.Title = string.Format("族库管理器(v2.0)-{0}", this.FamilyPath);

                this.folderManager = new FolderManager(FamilyPath);
                // Rescans at once, rewriting AccessFiles.txt in the chosen folder.
                this.folderManager.FillPath(false);

                this.folderListBox.ItemsSource = folderManager.Folders;
                HashSet<RfaFolder> fs = new HashSet<RfaFolder>(folderManager.Folders);
                int len = FolderManager.GetCurrentRfaCount(this.keys, fs, this.searchMode);
                this.lbLeft.Content = "族库文件共计" + len + "个，你选择了：0个";
            }

        }

        private void thumbnailListBox_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var selectedRfa = this.thumbnailListBox.SelectedItem as RfaFile;
            if (selectedRfa == null)
                return;
            // The full path is the selected folder's path plus the file name. It is appended to
            // any paths already in SelectFiles.
            this.FamilyPath = ((RfaFolder)folderListBox.SelectedItem).FullPath + @"\" + selectedRfa.Name;
            this.LastAccessed = this.FamilyPath;
            string selectFile = this.FamilyPath;
            if (this.SelectFiles == null)
                this.SelectFiles = new List<string>();

            this.SelectFiles.Add(selectFile);
            this.Close();
        }

        private void selectAllButton_Click(object sender, RoutedEventArgs e)
        {
            this.thumbnailListBox.SelectAll();
            this.ResetLeftLable();
        }

        private void unSelectAll_Click(object sender, RoutedEventArgs e)
        {
            this.thumbnailListBox.UnselectAll();
            this.ResetLeftLable();
        }

        private void loadButton_Click(object sender, RoutedEventArgs e)
        {
            // SelectedItem is the first selected item, so a non-null selection has a count above
            // zero and adds every selected file's full path to SelectFiles.
            if (this.thumbnailListBox.SelectedItem != null)
            {

                //如果多选状态
                if (this.thumbnailListBox.SelectedItems.Count > 0)
                {

                    foreach (var item in this.thumbnailListBox.SelectedItems)
                    {
                        string tempPath = ((RfaFolder)folderListBox.SelectedItem).FullPath + @"\" + ((RfaFile)item).Name;
                        if (this.SelectFiles == null)
                            this.SelectFiles = new List<string>();
                        this.SelectFiles.Add(tempPath);
                        
                    }
                    // FamilyPath and LastAccessed receive only the first selected file's name, not
                    // its folder.
                    this.FamilyPath = ((RfaFile)this.thumbnailListBox.SelectedItem).Name;
                    this.LastAccessed = this.FamilyPath;
                    
                }
                else
                {
                    string selectFile = ((RfaFolder)folderListBox.SelectedItem).FullPath + @"\" + ((RfaFile)this.thumbnailListBox.SelectedItem).Name;

                    this.FamilyPath = ((RfaFile)this.thumbnailListBox.SelectedItem).Name;
                    this.LastAccessed = this.FamilyPath;
     
                    this.SelectFiles = new List<string>();
                    this.SelectFiles.Add(selectFile);
                }
               
                this.Close();
            }
            else
            {
                System.Windows.MessageBox.Show("请先选择要载入的族库文件！");
            }
        }


        private void exitButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// With an empty box the keys are cleared and all folders shown. Otherwise the trimmed,
        /// lowercased text becomes the key in Name mode. In Category and Model modes it is kept
        /// when some folder path contains it; otherwise the keys come from
        /// LayoutVariables.familyCategories.Select.
        /// </summary>
        private void DoSearch()
        {
            if (this.keyTextBox.Text == string.Empty)
            {
                this.keys.Clear();
                this.folderListBox.ItemsSource = folderManager.Folders;
                HashSet<RfaFolder> fs = new HashSet<RfaFolder>(folderManager.Folders);
                int len = FolderManager.GetCurrentRfaCount(this.keys, fs, this.searchMode);
                this.lbLeft.Content = "族库文件共计" + len + "个，你选择了：0个";
                return;
            }
            this.keys.Clear();
            HashSet<RfaFolder> folders;

            string key = this.keyTextBox.Text.Trim();
            string key1 = key.ToLower();
            List<RfaFolder> matches;
            HashSet<string> fams;
            switch (this.searchMode)
            {
                case SearchMode.Name:
                    keys.Add(key1);
                    break;
                case SearchMode.Category:
                    matches = folderManager.Folders.FindAll((f) => f.FullPath.ToLower().Contains(key1));
                    folders = new HashSet<RfaFolder>(matches);
                    if (folders.Count == 0)
                    {
                        fams = LayoutVariables.familyCategories.Select(key1);
                        foreach (var item in fams)
                        {
                            keys.Add(item);
                        }
                    }
                    else
                        keys.Add(key1);
                    break;
                case SearchMode.Model:
                    matches = folderManager.Folders.FindAll((f) => f.FullPath.ToLower().Contains(key1));
                    folders = new HashSet<RfaFolder>(matches);
                    if (folders.Count == 0)
                    {
                        fams = LayoutVariables.familyCategories.Select(key1);
                        foreach (var item in fams)
                        {
                            keys.Add(item);
                        }
                    }
                    else
                        keys.Add(key1);

                    break;
                default:
                    throw new ApplicationException();
            }

            // A folder matches when its lowercased path contains a key, or it holds an .rfa whose
            // name contains one. The join pairs every key with every folder, so Distinct removes
            // folders matched by several keys. HasFileAbout compares file names case-sensitively
            // against the lowercased keys, e.g. key "door" doesn't match "Door.rfa".
            var folderMatches = (from key2 in this.keys
                                 from f in folderManager.Folders
                                 where f.FullPath.ToLower().Contains(key2) || FolderManager.HasFileAbout(this.keys, f.FullPath)
                                 select f).Distinct().ToList();

            if (folderMatches.Count() > 0)
            {
                // This tests searchmode, the field set through the SearchMode property, not the
                // combo's searchMode. Clearing keys here makes a Name-mode count include every
                // .rfa file of the matched folders.
                if (searchmode != SearchMode.Name)
                    this.keys.Clear();

                this.folderListBox.ItemsSource = folderMatches;
            }
            else
            {
                this.folderListBox.ItemsSource = null;
            }
            HashSet<RfaFolder> fs2 = new HashSet<RfaFolder>(folderMatches);
            // In Category and Model modes GetCurrentRfaCount returns 0, so the label shows 0
            // files.
            int len2 = FolderManager.GetCurrentRfaCount(this.keys, fs2, this.searchMode);
            this.lbLeft.Content = "族库文件共计" + len2 + "个，你选择了：0个";

        }

        /// <summary>
        /// The left label counts over every folder with the current keys, not only the filtered
        /// list. The category part of the right label is fixed at 0.
        /// </summary>
        private void ResetLeftLable()
        {

            int totalCount = this.thumbnailListBox.SelectedItems.Count;
            int thumbnailCount = this.thumbnails == null ? 0 : this.thumbnails.Count;
            this.lbRight.Content = "族名称：共有" + thumbnailCount + "个，你选择了：" + this.thumbnailListBox.SelectedItems.Count + "个；\r\n" + "族类别：共有0个，你选择了：0个";

            HashSet<RfaFolder> fs = new HashSet<RfaFolder>(folderManager.Folders);
            int len = FolderManager.GetCurrentRfaCount(this.keys, fs, this.searchMode);
            this.lbLeft.Content = "族库文件共计" + len + "个，你选择了：" + totalCount + "个";
        }

        private void openParaMenuItem_Click(object sender, RoutedEventArgs e)
        {
            this.ShowParaWin();
        }

        /// <summary>
        /// Opens ParameterWindow modally at this window's size, placed directly to its right. Does
        /// nothing when no family is selected.
        /// </summary>
        void ShowParaWin()
        {
            RfaFile selectItem = this.thumbnailListBox.SelectedItem as RfaFile;
            if (selectItem == null)
                return;
            BitmapSource icon = (BitmapSource)this.Icon;
            ParameterWindow pWimdw = new ParameterWindow(app, selectItem, icon);
            pWimdw.Owner = this;
            pWimdw.Width = this.ActualWidth;
            pWimdw.Height = this.ActualHeight;
            pWimdw.Top = this.Top;
            pWimdw.Left = this.Left + this.Width;

            pWimdw.ShowDialog();

        }
    }


}
