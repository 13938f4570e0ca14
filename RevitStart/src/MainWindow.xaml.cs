/*
 * Loads the launch settings from RevitStartInfo.xml beside the executable, lists the installed
 * Revit versions that the settings allow, and starts the chosen one with the add-in either on a
 * button click or when a one-second countdown ends. The timer and the seconds field are shared by
 * the seconds selector, the tick handler and StartRevit.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace RevitStart
{
    /// <summary>
    /// 启动窗口：显示启动配置，在检测到的Revit版本中选择，倒数结束后加载插件启动Revit
    /// </summary>
    public partial class MainWindow : Window
    {
        private readonly RevitStartInfo info;
        private readonly DispatcherTimer timer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(1) };
        private int seconds;

        public MainWindow()
        {
            InitializeComponent();
            info = RevitStartInfo.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RevitStartInfo.xml"));
            DataContext = info;
            timer.Tick += timer_Tick;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            Left = info.Left;
            Top = info.Top;
            // A product is kept only if DetectRevitVer contains its Version; a null DetectRevitVer
            // keeps none.
            List<IxreZoProduct> products = IxreZoProduct.GetAllInstalledRevitProducts()
                .Where(p => info.DetectRevitVer != null && info.DetectRevitVer.Contains(p.Version)).ToList();
            cbProducts.ItemsSource = products;
            // Falls back to the first product when none matches StartRevitVer, and to null on an
            // empty list.
            cbProducts.SelectedItem = products.FirstOrDefault(p => p.Version == info.StartRevitVer) ?? products.FirstOrDefault();
            cbSeconds.SelectedItem = info.StartSeconds;
        }

        /// <summary>
        /// 选择倒数秒数后重新倒数；不是数字时不倒数，等待用户启动
        /// </summary>
        private void cbSeconds_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            timer.Stop();
            // TryParse leaves seconds at 0 when it fails, and a non-string item fails, so the
            // timer stays stopped.
            if (int.TryParse(cbSeconds.SelectedItem as string, out seconds))
            {
                tbHint.Text = seconds + "秒后启动";
                timer.Start();
            }
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            // With 3 seconds the hint shows 2, 1, then 0, and Revit starts on the third tick.
            seconds--;
            tbHint.Text = seconds + "秒后启动";
            if (seconds <= 0)
            {
                StartRevit();
            }
        }

        private void btnStart_Click(object sender, RoutedEventArgs e)
        {
            StartRevit();
        }

        private void StartRevit()
        {
            // Stopping first keeps a later tick from calling StartRevit again.
            timer.Stop();
            IxreZoProduct product = cbProducts.SelectedItem as IxreZoProduct;
            if (product == null)
            {
                tbHint.Text = "未检测到可启动的Revit版本";
                return;
            }
            product.Start(info.StartAddinFile);
            Close();
        }
    }
}
