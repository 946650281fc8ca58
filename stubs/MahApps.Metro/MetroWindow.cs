// Stand-in for MahApps.Metro's MetroWindow: a Window whose own title bar (Themes/Generic.xaml)
// takes its background from WindowTitleBrush and its text colour from TitleForeground. The bar
// is the window's caption (WindowChrome), so it drags the window; its button closes it.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace MahApps.Metro.Controls
{
    public class MetroWindow : Window
    {
        public static readonly DependencyProperty WindowTitleBrushProperty = DependencyProperty.Register(
            nameof(WindowTitleBrush), typeof(Brush), typeof(MetroWindow),
            new FrameworkPropertyMetadata(SystemColors.ActiveCaptionBrush));

        public static readonly DependencyProperty TitleForegroundProperty = DependencyProperty.Register(
            nameof(TitleForeground), typeof(Brush), typeof(MetroWindow),
            new FrameworkPropertyMetadata(SystemColors.ActiveCaptionTextBrush));

        static MetroWindow()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(MetroWindow), new FrameworkPropertyMetadata(typeof(MetroWindow)));
        }

        public Brush WindowTitleBrush
        {
            get => (Brush)GetValue(WindowTitleBrushProperty);
            set => SetValue(WindowTitleBrushProperty, value);
        }

        public Brush TitleForeground
        {
            get => (Brush)GetValue(TitleForegroundProperty);
            set => SetValue(TitleForegroundProperty, value);
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            if (GetTemplateChild("PART_Close") is Button close)
            {
                close.Click += (sender, e) => Close();
            }
        }
    }
}
