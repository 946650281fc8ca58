// Stand-in for MaterialDesignThemes' PaletteHelper and ITheme: the app has one fixed palette,
// held here, which the callers read for dialog title bars.
using System.Windows.Media;

namespace MaterialDesignThemes.Wpf
{
    /// <summary>A palette colour, read through its Color.</summary>
    public readonly record struct ThemeColor(Color Color);

    public interface ITheme
    {
        ThemeColor PrimaryDark { get; }
        Color Selection { get; }
    }

    public class PaletteHelper
    {
        private sealed record Theme(ThemeColor PrimaryDark, Color Selection) : ITheme;

        // The app palette: a dark teal for title bars and a light teal for selections.
        private static readonly ITheme AppTheme = new Theme(
            new ThemeColor(Color.FromRgb(0x00, 0x4D, 0x40)),
            Color.FromRgb(0xB2, 0xDF, 0xDB));

        public ITheme GetTheme() => AppTheme;
    }
}
