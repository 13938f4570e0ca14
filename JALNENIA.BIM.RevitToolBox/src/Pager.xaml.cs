/*
 * Splits a ThumbnailCollection into pages of 20 and pushes the current page into the owning
 * MainWindow's thumbnailListBox. Setting Thumbnails triggers UpdateState, which computes the page
 * count, sets the navigation buttons, fills the page-number combo and shows small collections
 * directly. The first, previous, next and last buttons load a page and then set the combo's value.
 * When that value changes, the combo's handler recomputes the buttons and reloads the list from
 * the collection again. Thumbnails has to be set before any button is used, since every handler
 * reads the collection.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Collections.ObjectModel;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 分页控件
    /// </summary>
    public partial class Pager : UserControl
    {
        /// <summary>
        /// One-based page number; 0 until the first collection is shown.
        /// </summary>
        private int currentIndex;

        /// <summary>
        /// 每页显示的数量
        /// </summary>
        private int pageSize;

        /// <summary>
        /// Ceiling of totalRecords over pageSize; not recomputed when there are no records.
        /// </summary>
        private int totalPages;


        /// <summary>
        /// 数据总量
        /// </summary>
        private int totalRecords;

        // Fields
        private ThumbnailCollection thumbnails;

        /// <summary>
        /// Setter only: it copies the count and assigns TotalRecords, whose setter runs
        /// UpdateState.
        /// </summary>
        public ThumbnailCollection Thumbnails
        {
            set
            {
                
                this.thumbnails = value;
                this.totalRecords = this.thumbnails.Count;
                this.TotalRecords = this.totalRecords;
            }
        }

        /// <summary>
        /// 当前分页（页码）
        /// </summary>
        public int CurrentIndex
        {
            get { return currentIndex; }
            // Only stores the number; it doesn't change the shown page, the buttons or the combo.
            set
            {
                currentIndex = value;
            }
        }

        /// <summary>
        /// 每页显示的数量
        /// </summary>
        public int PageSize
        {
            get { return pageSize; }
        }

        /// <summary>
        /// 数据总量
        /// </summary>
        public int TotalRecords
        {
            set
            {
                totalRecords = value;
                UpdateState();
            }
        }

        public Pager()
        {
            this.InitializeComponent();
            // The page size is fixed here and has no setter.
            this.pageSize = 20;
        }

        /// <summary>
        /// Walks pageSize nodes from First through Next, so it needs at least pageSize items.
        /// UpdateState disables this button when there is a single page.
        /// </summary>
        private void btnFirst_Click(object sender, RoutedEventArgs e)
        {
            var first = this.thumbnails.First;
            var thumbCollec = new ObservableCollection<Thumbnail>();
            for (int i = 0; i < this.pageSize; i++)
            {
                thumbCollec.Add(first.Value);
                first = first.Next;
            }
            ((MainWindow)Window.GetWindow(this)).thumbnailListBox.ItemsSource = thumbCollec;
            this.currentIndex = 1;
            btnFirst.IsEnabled = false;
            btnPrev.IsEnabled = false;
            btnNext.IsEnabled = true;
            btnLast.IsEnabled = true;
            this.cmbPageNumber.SelectedValue = this.currentIndex;
        }

        private void btnLast_Click(object sender, RoutedEventArgs e)
        {
            // FindLast supplies the last pageSize thumbnails, and the page number jumps to
            // totalPages.
            var list = this.thumbnails.FindLast(this.pageSize).ToList<Thumbnail>();
            ObservableCollection<Thumbnail> thumbCollec = new ObservableCollection<Thumbnail>(list);
            ((MainWindow)Window.GetWindow(this)).thumbnailListBox.ItemsSource = thumbCollec;
            this.currentIndex = this.totalPages;
            btnFirst.IsEnabled = true;
            btnPrev.IsEnabled = true;
            btnNext.IsEnabled = false;
            btnLast.IsEnabled = false;
            this.cmbPageNumber.SelectedValue = this.currentIndex;
        }

        private void btnNext_Click(object sender, RoutedEventArgs e)
        {
            // The argument is the next page number times the page size, e.g. on page 1 with size
            // 20 it passes 40 to load page 2.
            int currentTotalMax = (this.currentIndex + 1) * pageSize;
            var result = this.thumbnails.Find(currentTotalMax, this.pageSize).ToList<Thumbnail>();
            var thumbnailCollection = new ObservableCollection<Thumbnail>(result);

            ((MainWindow)Window.GetWindow(this)).thumbnailListBox.ItemsSource = thumbnailCollection;
            this.currentIndex++;
            btnFirst.IsEnabled = true;
            btnPrev.IsEnabled = true;
            if (currentIndex == this.totalPages)
            {
                btnNext.IsEnabled = false;
                btnLast.IsEnabled = false;
            }

            this.cmbPageNumber.SelectedValue = this.currentIndex;
        }

        private void btnPrev_Click(object sender, RoutedEventArgs e)
        {
            // Mirrors btnNext: on page 3 with size 20 it passes 40 to load page 2.
            int currentTotalMax = (this.currentIndex - 1) * pageSize;
            var result = this.thumbnails.Find(currentTotalMax, this.pageSize).ToList<Thumbnail>();

            var thumbnailCollection = new ObservableCollection<Thumbnail>(result);
            ((MainWindow)Window.GetWindow(this)).thumbnailListBox.ItemsSource = thumbnailCollection;
            this.currentIndex--;
            btnNext.IsEnabled = true;
            btnLast.IsEnabled = true;
            if (this.currentIndex == 1)
            {
                btnFirst.IsEnabled = false;
                btnPrev.IsEnabled = false;
            }

            this.cmbPageNumber.SelectedValue = this.currentIndex;
        }

        /// <summary>
        /// 更新状态,分页控件不可见
        /// </summary>
        private void UpdateState()
        {
            // With no records, all navigation is disabled and the page controls hidden, and
            // totalPages keeps its old value.
            if (totalRecords == 0)
            {
                // 如果没有数据 禁用所有按钮
                btnFirst.IsEnabled = false;
                btnPrev.IsEnabled = false;
                btnNext.IsEnabled = false;
                btnLast.IsEnabled = false;

                // 禁用总页数控件
                lbPageNumber2.Visibility = Visibility.Hidden;
                cmbPageNumber.Visibility = Visibility.Hidden;

            }
            else
            {
                // 计算总页数
                totalPages = (int)Math.Ceiling(totalRecords / (double)pageSize);
                // E.g. 45 records with size 20 give Math.Ceiling(2.25) = 3 pages. Exactly 20
                // records give one page, which hides the page controls.
                if (totalPages == 1)
                {
                    btnFirst.IsEnabled = false;
                    btnPrev.IsEnabled = false;
                    btnNext.IsEnabled = false;
                    btnLast.IsEnabled = false;
                    lbPageNumber2.Visibility = Visibility.Hidden;
                    cmbPageNumber.Visibility = Visibility.Hidden;
                }
                else
                {
                    btnFirst.IsEnabled = false;
                    btnPrev.IsEnabled = false;
                    btnNext.IsEnabled = true;
                    btnLast.IsEnabled = true;
                    cmbPageNumber.Visibility = Visibility.Visible;
                    lbPageNumber2.Visibility = Visibility.Visible;
                }

                // Clearing the items can raise the combo's SelectionChanged with no value, which
                // its handler ignores.
                cmbPageNumber.Items.Clear();
                for (int i = 1; i <= totalPages; i++)
                {
                    cmbPageNumber.Items.Add(i);
                }
                // On the first collection currentIndex is 0, so this sets -1. The null check below
                // then selects page 1, which raises the combo handler to load that page.
                cmbPageNumber.SelectedIndex = this.currentIndex - 1;
                lbPageNumber2.Content = totalPages;
            }



            // Collections that fit on one page are copied straight from First without Find; an
            // empty one clears the list.
            if (totalRecords <= pageSize)
            {
                if (totalRecords == 0)
                    ((MainWindow)Window.GetWindow(this)).thumbnailListBox.ItemsSource = null;
                else
                {
                    ObservableCollection<Thumbnail> thumbCollec = new ObservableCollection<Thumbnail>();
                    var first = this.thumbnails.First;
                    for (int i = 0; i < totalRecords; i++)
                    {
                        thumbCollec.Add(first.Value);
                        first = first.Next;
                    }
                    ((MainWindow)Window.GetWindow(this)).thumbnailListBox.ItemsSource = thumbCollec;
                }
                this.currentIndex = 1;
            }

            // Ensures a page is selected when the index set above was -1.
            if (cmbPageNumber.SelectedValue == null)
            {
                this.currentIndex = 1;
                cmbPageNumber.SelectedIndex = this.currentIndex - 1;
            }
        }

        private void cmbPageNumber_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Skips the no-selection state raised while Items is cleared or filled.
            if (this.cmbPageNumber.SelectedValue != null && this.cmbPageNumber.SelectedIndex != -1)
            {
                this.currentIndex = (int)this.cmbPageNumber.SelectedItem;

                if (this.currentIndex == 1)
                {
                    btnFirst.IsEnabled = false;
                    btnPrev.IsEnabled = false;
                    btnNext.IsEnabled = true;
                    btnLast.IsEnabled = true;
                }
                else if (this.currentIndex == this.totalPages)
                {
                    btnFirst.IsEnabled = true;
                    btnPrev.IsEnabled = true;
                    btnNext.IsEnabled = false;
                    btnLast.IsEnabled = false;
                }
                else
                {
                    btnFirst.IsEnabled = true;
                    btnPrev.IsEnabled = true;
                    btnNext.IsEnabled = true;
                    btnLast.IsEnabled = true;
                }

                // Reloads from currentIndex * pageSize, e.g. page 2 with size 20 passes 40, the
                // same value btnNext and btnPrev pass for that page.
                var list = this.thumbnails.Find(this.currentIndex * this.pageSize, this.pageSize).ToList<Thumbnail>();
                ObservableCollection<Thumbnail> thumbCollec = new ObservableCollection<Thumbnail>(list);
                ((MainWindow)Window.GetWindow(this)).thumbnailListBox.ItemsSource = thumbCollec;
            }
        }
    }
}
