using System.Globalization;
using System.Linq;
using System.Windows;
using QuranWindows.Helpers;
using QuranWindows.Models;
using QuranWindows.Services;
using QuranWindows.Sqlite.DataModel;
using QuranWindows.Sqlite.Engine;
using QuranWindows.Sqlite.UserEngine;
using QuranWindows.Views.Home;
using WPFLocalizeExtension.Engine;

namespace QuranWindows;

public partial class App : Application
{
    /// <summary>Where the reader is: edition, page, selected ayah, zoom.</summary>
    public static QuranSetting QuranSetting = new QuranSetting();

    /// <summary>The saved language.</summary>
    public static AppSettings AppSettings = new AppSettings();

    /// <summary>
    /// Creates both databases, reads the saved edition, page and language, takes the page's first
    /// ayah as the selected one, applies the language's culture (so the resources are read in it),
    /// starts the book catalogue's auto-update, then opens the main window.
    /// </summary>
    private void Application_Startup(object sender, StartupEventArgs e)
    {
        var content = new SqliteDContextService();
        var user = new SqliteDContextServiceUser();
        content.Database.EnsureCreated();
        user.Database.EnsureCreated();
        GeneralSetting.Load();

        // The edition is kept in setting_value and its page in type.
        var saved = user.Settings.First(s => s.setting_name == "defultMoshafIDPageID");
        QuranSetting.MoshafID = long.Parse(saved.setting_value);
        QuranSetting.PageID = long.Parse(saved.type);
        QuranSetting.RewayID = content.masahef.Where(m => m.masahef_id == QuranSetting.MoshafID).Select(m => m.rewaya_id).FirstOrDefault();
        // Text editions (up to 4) find the ayah in the ayah table, image editions (from 11) in
        // their highlights rows, as the footer does when it turns a page.
        if (QuranSetting.MoshafID <= 4)
        {
            var ayah = content.ayah.Where(a => a.page_id == QuranSetting.PageID).FirstOrDefault();
            if (ayah != null)
            {
                QuranSetting.SuraID = ayah.surah_id;
                QuranSetting.QuarterID = ayah.quarter_id;
                QuranSetting.AyaID = QuranSetting.AyahSelect = ayah.ayah_number;
            }
        }
        else
        {
            var area = user.highlights.OrderBy(h => h.aya_id)
                .Where(h => h.page_id == QuranSetting.PageID && h.type == (int)PageOverlayType.Verse && h.moshaf_id == QuranSetting.MoshafID).FirstOrDefault();
            if (area != null)
            {
                QuranSetting.SuraID = area.sura_id;
                QuranSetting.AyaID = QuranSetting.AyahSelect = area.aya_id;
            }
        }

        // The language's short name is kept in setting_value and its languages_id in type.
        var language = user.Settings.First(s => s.setting_name == "LangName");
        AppSettings.LanguageName = language.setting_value;
        AppSettings.LanguageId = language.type;
        LocalizeDictionary.Instance.SetCurrentThreadCulture = true;
        LocalizeDictionary.Instance.Culture = CultureInfo.GetCultureInfo(language.setting_value);

        // The book catalogue is updated in the background when the auto-update setting is on.
        DownloadBooksCategoriesAuthorsInfo.AutoUpdateBooksAsync();

        new HomePage().Show();
    }
}
