namespace JALNENIA.BIM.RevitCommonLib
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;

    /// <summary>
    /// Pager.xaml 的交互逻辑
    /// </summary>
    public partial class Pager : UserControl
    {
        private int currentIndex;
        private int pageSize;
        private int totalPages;
        private int totalRecords;
        private ThumbnailCollection thumbnails;

        /// <summary>
        /// 初始化类Pager
        /// </summary>
        public Pager()
        {
            this.InitializeComponent();
            // Fixed page size; PageSize has no setter.
            this.pageSize = 20;
        }

        /// <summary>
        /// 预览图的集合
        /// </summary>
        public ThumbnailCollection Thumbnails
        {
            set
            {
                this.thumbnails = value;
            }
        }


        #region PropertieS

        /// <summary>
        /// 获取或设置当前页码
        /// </summary>
        public int CurrentIndex
        {
            get
            {
                return this.currentIndex;
            }

            set
            {
                // Negative values clamp to 0; there is no upper clamp, so the index is kept below
                // totalPages by disabling Next and Last on the last page.
                if (value < 0)
                    this.currentIndex = 0;
                else
                    this.currentIndex = value;

                if (this.thumbnails != null)
                {
                    // Zero-based: with 20 per page, page index 2 shows items 40 to 59.
                    var page = this.PageSize * (this.currentIndex);
                    // 只显示当前页的预览图
                    var items = new HashSet<object>(this.thumbnails.Cast<object>().Skip(page).Take(this.pageSize));
                    // The main window binds its list to the same collection, so filtering the
                    // shared default view shows only this page there.
                    var view = CollectionViewSource.GetDefaultView(this.thumbnails);
                    view.Filter = item => items.Contains(item);
                }

                this.UpdateState();
            }
        }

        /// <summary>
        /// 获取每页显示的个数
        /// </summary>
        public int PageSize { get { return this.pageSize; } }

        /// <summary>
        /// 记录数
        /// </summary>
        public int TotalRecords
        {
            set
            {
                this.totalRecords = value;
                // Rounds up: 45 records give 45 / 20 = 2, plus 1 for the remainder of 5, so 3
                // pages.
                int count = this.totalRecords / this.pageSize;
                if (this.totalRecords % this.pageSize != 0)
                    count += 1;

                if (count > this.totalPages)
                {
                    // The combo holds one 1-based page number per page, grown or trimmed to the
                    // new count.
                    for (int i = this.totalPages; i < count; i++)
                    {
                        this.cmbPageNumber.Items.Add(i + 1);
                    }
                }
                else
                {
                    for (int i = this.cmbPageNumber.Items.Count - 1; i >= count; i--)
                    {
                        this.cmbPageNumber.Items.RemoveAt(i);
                    }
                }
                this.totalPages = count;
                // With 0 records the index becomes -1 here, and the CurrentIndex setter below
                // clamps it back to 0.
                if (this.currentIndex >= this.totalPages)
                    this.currentIndex = this.totalPages - 1;

                // May fire cmbPageNumber_SelectionChanged, which already applies the page; the
                // next line applies it again for when the selection did not change.
                this.cmbPageNumber.SelectedIndex = this.CurrentIndex;

                this.CurrentIndex = this.CurrentIndex;
            }
        }
        #endregion

        #region Events Handlers
        /// <summary>
        /// 跳转至第一页
        /// </summary>
        /// <param name="sender">引发事件的对象</param>
        /// <param name="e">事件数据</param>
        private void btnFirst_Click(object sender, RoutedEventArgs e)
        {
            this.CurrentIndex = 0;
        }

        /// <summary>
        /// 跳转至最后一页
        /// </summary>
        /// <param name="sender">引发事件的对象</param>
        /// <param name="e">事件数据</param>
        private void btnLast_Click(object sender, RoutedEventArgs e)
        {
            this.CurrentIndex = this.totalPages - 1;
        }

        /// <summary>
        /// 跳转至下一页
        /// </summary>
        /// <param name="sender">引发事件的对象</param>
        /// <param name="e">事件数据</param>
        private void btnNext_Click(object sender, RoutedEventArgs e)
        {
            this.CurrentIndex++;
        }

        /// <summary>
        /// 跳转至上一页
        /// </summary>
        /// <param name="sender">引发事件的对象</param>
        /// <param name="e">事件数据</param>
        private void btnPrev_Click(object sender, RoutedEventArgs e)
        {
            this.CurrentIndex--;
        }

        /// <summary>
        /// 更新按钮当前可用状态
        /// </summary>
        private void UpdateState()
        {
            if (this.currentIndex <= 0)
            {
                this.btnFirst.IsEnabled = false;
                this.btnPrev.IsEnabled = false;
            }
            else
            {
                this.btnFirst.IsEnabled = true;
                this.btnPrev.IsEnabled = true;
            }
            // With 0 pages, index 0 is past the last page, so all four buttons are disabled.
            if (this.currentIndex >= this.totalPages - 1)
            {
                this.btnNext.IsEnabled = false;
                this.btnLast.IsEnabled = false;
            }
            else
            {
                this.btnNext.IsEnabled = true;
                this.btnLast.IsEnabled = true;
            }
        }

        /// <summary>
        /// 页码改变，跳转至选择的页
        /// </summary>
        /// <param name="sender">引发事件的对象</param>
        /// <param name="e">事件数据</param>
        private void cmbPageNumber_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.cmbPageNumber.SelectedItem == null)
                return;
            // Combo items are 1-based page numbers; CurrentIndex is 0-based.
            this.CurrentIndex = ((Int32)this.cmbPageNumber.SelectedItem) - 1;
        }
        #endregion
    }
}
