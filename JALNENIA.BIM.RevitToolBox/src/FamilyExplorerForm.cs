/*
 * Family browser window. The constructor builds two list boxes and scans the family library root,
 * ProcessSearch fills the folder list by keyword, and choosing a folder lists its family files.
 * ProcessSearch stores the search key and mode, and the selection handler reuses them, so the file
 * list follows the last search. Until ProcessSearch runs, the folder list stays empty.
 */
namespace JALNENIA.BIMPlat.Forms.Ctrl
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Windows.Forms;
    using JALNENIA.BIM.RevitToolBox;

    /// <summary>
    /// 族浏览器：左侧为族库中含族文件的文件夹，右侧为选中文件夹的族文件。
    /// 族库为程序指定的族库路径，否则为配置的族路径。
    /// </summary>
    public class FamilyExplorerForm : Form
    {
        private ListBox folderListBox;
        private ListBox familyListBox;
        private FolderManager folderManager;
        private string searchKey = "";
        private SearchMode? searchMode;

        public FamilyExplorerForm()
        {
            this.Text = "族浏览器";
            this.Width = 700;
            this.Height = 500;
            this.folderListBox = new ListBox { Name = "folderListBox", Dock = DockStyle.Left, Width = 250, DisplayMember = "ShotPath" };
            this.familyListBox = new ListBox { Name = "familyListBox", Dock = DockStyle.Fill };
            this.folderListBox.SelectedIndexChanged += this.folderListBox_SelectedIndexChanged;
            this.Controls.Add(this.familyListBox);
            // The Fill list is added first so that the Left-docked folder list is laid out before
            // it and the file list takes the remaining width.
            this.Controls.Add(this.folderListBox);

            // A null library path falls back to the configured one. If the folder does not exist,
            // folderManager stays null and every search shows nothing.
            string root = JALNENIA.BIM.RevitCommonLib.IxreZoApp.FamilyLibPath ?? CommonFunc.GetFamilyPathConfig();
            if (Directory.Exists(root))
            {
                this.folderManager = new FolderManager(root);
                this.folderManager.FillPath(false);
            }
        }

        /// <summary>
        /// 检索：按文件（或名称）列出有族文件名含关键字的文件夹，否则列出路径含关键字的文件夹；无关键字列出全部
        /// </summary>
        public void ProcessSearch(string searchKey, SearchMode? searchMode)
        {
            this.searchKey = searchKey ?? "";
            this.searchMode = searchMode;
            // File and Name modes match file names; any other mode, including null, matches folder
            // paths.
            bool byFile = searchMode == SearchMode.File || searchMode == SearchMode.Name;
            var keys = new HashSet<string> { this.searchKey };
            // Both lists are cleared before the null check, so results from an earlier search
            // never remain.
            this.folderListBox.Items.Clear();
            this.familyListBox.Items.Clear();
            if (this.folderManager == null || this.folderManager.Folders == null)
                return;
            foreach (var folder in this.folderManager.Folders)
            {
                // Path matching ignores case by lowercasing both sides, and an empty key keeps
                // every folder.
                if (this.searchKey == "" || (byFile ? FolderManager.HasFileAbout(keys, folder.FullPath)
                        : folder.FullPath.ToLower().Contains(this.searchKey.ToLower())))
                    this.folderListBox.Items.Add(folder);
            }
            // Selecting the first folder raises SelectedIndexChanged, which fills the file list.
            if (this.folderListBox.Items.Count > 0)
                this.folderListBox.SelectedIndex = 0;
        }

        private void folderListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.familyListBox.Items.Clear();
            var folder = this.folderListBox.SelectedItem as RfaFolder;
            if (folder == null)
                return;
            bool byFile = this.searchMode == SearchMode.File || this.searchMode == SearchMode.Name;
            foreach (var file in new ThumbnailCollection(folder))
            {
                // This file-name match is case-sensitive, unlike the path match. Outside the file
                // modes every file is listed.
                if (!byFile || file.Name.Contains(this.searchKey))
                    this.familyListBox.Items.Add(file.NameWithoutExtension);
            }
        }
    }
}
