// Stand-in for MaterialDesignThemes' PackIcon: draws one Unicode symbol per kind as text, in the
// Foreground brush, as large as the icon's box (FontSize when no size is set).
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace MaterialDesignThemes.Wpf
{
    public class PackIcon : Control
    {
        public static readonly DependencyProperty KindProperty = DependencyProperty.Register(
            nameof(Kind), typeof(PackIconKind), typeof(PackIcon),
            new FrameworkPropertyMetadata(default(PackIconKind), FrameworkPropertyMetadataOptions.AffectsRender));

        private static readonly Typeface SymbolFont = new Typeface("Segoe UI Symbol");

        public PackIconKind Kind
        {
            get => (PackIconKind)GetValue(KindProperty);
            set => SetValue(KindProperty, value);
        }

        // The character drawn for each kind.
        private static string Glyph(PackIconKind kind) => kind switch
        {
            PackIconKind.Download => "\u2B07",
            PackIconKind.Pause => "\u23F8",
            PackIconKind.CheckBold => "\u2714",
            PackIconKind.ArrowLeft => "\u2190",
            PackIconKind.ArrowRight => "\u2192",
            PackIconKind.Play => "\u25B6",
            PackIconKind.Stop => "\u25A0",
            PackIconKind.Microphone => "\U0001F3A4",
            PackIconKind.Delete => "\U0001F5D1",
            PackIconKind.Account => "\U0001F464",
            PackIconKind.FormatListBulleted => "\u2630",
            PackIconKind.Bookmark => "\U0001F516",
            PackIconKind.Palette => "\U0001F3A8",
            _ => "?",
        };

        protected override Size MeasureOverride(Size constraint) => new Size(FontSize, FontSize);

        protected override void OnRender(DrawingContext drawingContext)
        {
            double size = Math.Min(ActualWidth, ActualHeight);
            if (size <= 0)
            {
                return;
            }
            var text = new FormattedText(Glyph(Kind), CultureInfo.InvariantCulture, FlowDirection.LeftToRight,
                SymbolFont, size * 0.8, Foreground ?? Brushes.Black, VisualTreeHelper.GetDpi(this).PixelsPerDip);
            // Centred in the box; a right-to-left FlowDirection mirrors it, as the footer arrows want.
            drawingContext.DrawText(text, new Point((ActualWidth - text.Width) / 2, (ActualHeight - text.Height) / 2));
        }
    }
}
