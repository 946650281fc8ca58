using System.Linq;
using QuranWindows.Sqlite.Engine;
using QuranWindows.Sqlite.UserEngine;

namespace QuranWindows.Models;

/// <summary>
/// Where the reader is (App.QuranSetting): edition, page, selected ayah, zoom and page size.
/// </summary>
public class QuranSetting
{
    public long PageID { get; set; }
    public long MoshafID { get; set; }
    public long RewayID { get; set; }
    public long AyaID { get; set; }
    public long AyahSelect { get; set; }
    public long SuraID { get; set; }
    public long QuarterID { get; set; }
    public long SliderZoom { get; set; }
    public long PageWidth { get; set; }
    public long MoshafLastPage { get; set; }
    public double Width { get; set; } = 600;
    public double Hight { get; set; } = 900;

    /// <summary>
    /// The edition's last page, from its installed content: text editions (ids up to 4) from
    /// ayah_madina, image editions (ids from 11) from highlights; 0 when it has none.
    /// </summary>
    public void SetMoshafLastPage(long moshafId)
    {
        MoshafLastPage = moshafId <= 4
            ? new SqliteDContextService().ayah_madina.Where(a => a.Masahef_id == moshafId).Max(a => (long?)a.page_id) ?? 0
            : new SqliteDContextServiceUser().highlights.Where(h => h.moshaf_id == moshafId).Max(h => (long?)h.page_id) ?? 0;
    }
}

/// <summary>The saved language (App.AppSettings): LanguageId is its languages_id as text.</summary>
public class AppSettings
{
    public string LanguageId { get; set; }
    public string LanguageName { get; set; }
}
