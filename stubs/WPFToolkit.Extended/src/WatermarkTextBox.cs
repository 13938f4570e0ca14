// Small working replacement of the WPF Toolkit Extended library: a text box that shows a hint (the watermark) while it
// is empty and has no focus.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Microsoft.Windows.Controls
{
    public class WatermarkTextBox : TextBox
    {
        public static readonly DependencyProperty WatermarkProperty = DependencyProperty.Register("Watermark", typeof(object),
            typeof(WatermarkTextBox), new FrameworkPropertyMetadata(null, (d, e) => ((WatermarkTextBox)d).ShowWatermark()));

        /// <summary>The hint shown while the box is empty.</summary>
        public object Watermark
        {
            get { return GetValue(WatermarkProperty); }
            set { SetValue(WatermarkProperty, value); }
        }

        public WatermarkTextBox()
        {
            TextChanged += (s, e) => ShowWatermark();
            GotKeyboardFocus += (s, e) => ShowWatermark();
            LostKeyboardFocus += (s, e) => ShowWatermark();
        }

        /// <summary>The watermark is drawn as the box's background, in grey, while the box is empty and not focused.</summary>
        void ShowWatermark()
        {
            if (Watermark == null || Text.Length > 0 || IsKeyboardFocused)
            {
                ClearValue(BackgroundProperty);
                return;
            }
            var hint = new TextBlock { Text = Watermark.ToString(), Foreground = Brushes.Gray, Margin = new Thickness(2, 0, 0, 0) };
            Background = new VisualBrush(hint) { Stretch = Stretch.None, AlignmentX = AlignmentX.Left, AlignmentY = AlignmentY.Center };
        }
    }
}
