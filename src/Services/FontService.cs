using System;
using System.Linq;
using System.Windows.Media;
using QuranWindows.Helpers;

namespace QuranWindows.Services;

public static class FontService
{
    /// <summary>
    /// Whether the fonts the program draws a language in are installed: Arabic needs the page
    /// fonts of GeneralSetting, the other languages the interface font.
    /// </summary>
    public static bool IsInstallAppFontsByLang(string lang)
    {
        var needed = lang == "ar"
            ? new[] { GeneralSetting.QuranTitlesFont.Source, GeneralSetting.HafsFont.Source, GeneralSetting.NewMadina3HafsFont.Source }
            : new[] { "Segoe UI" };
        var installed = Fonts.SystemFontFamilies.Select(f => f.Source).ToHashSet(StringComparer.OrdinalIgnoreCase);
        return needed.All(installed.Contains);
    }
}
