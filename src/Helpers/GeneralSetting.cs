using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using QuranWindows.Sqlite.DataModel;
using QuranWindows.Sqlite.UserEngine;

namespace QuranWindows.Helpers;

/// <summary>
/// The fonts the pages draw in: surah titles, the text of the general layout and the third
/// edition's titles. Each is kept in the Settings table under its own name once chosen on the font
/// settings page; until then a font that comes with Windows is used.
/// </summary>
public static class GeneralSetting
{
    public static FontFamily QuranTitlesFont = new FontFamily("Traditional Arabic");
    public static FontFamily HafsFont = new FontFamily("Traditional Arabic");
    public static FontFamily NewMadina3HafsFont = new FontFamily("Arabic Typesetting");

    /// <summary>Reads the chosen fonts at start-up.</summary>
    public static void Load()
    {
        var saved = new SqliteDContextServiceUser().Settings
            .Where(s => s.setting_name == nameof(QuranTitlesFont) || s.setting_name == nameof(HafsFont) || s.setting_name == nameof(NewMadina3HafsFont))
            .ToDictionary(s => s.setting_name, s => new FontFamily(s.setting_value));
        QuranTitlesFont = saved.GetValueOrDefault(nameof(QuranTitlesFont), QuranTitlesFont);
        HafsFont = saved.GetValueOrDefault(nameof(HafsFont), HafsFont);
        NewMadina3HafsFont = saved.GetValueOrDefault(nameof(NewMadina3HafsFont), NewMadina3HafsFont);
    }

    /// <summary>Keeps the three fonts in the Settings table, adding their rows the first time.</summary>
    public static void Save()
    {
        using var db = new SqliteDContextServiceUser();
        foreach (var (name, font) in new[] { (nameof(QuranTitlesFont), QuranTitlesFont), (nameof(HafsFont), HafsFont), (nameof(NewMadina3HafsFont), NewMadina3HafsFont) })
        {
            var row = db.Settings.Find(name);
            if (row == null)
            {
                db.Settings.Add(new settings { setting_name = name, setting_value = font.Source, type = "font" });
            }
            else
            {
                row.setting_value = font.Source;
            }
        }
        db.SaveChanges();
    }
}
