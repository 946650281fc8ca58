using System.Linq;
using System.Windows.Controls;
using QuranWindows.Sqlite.DataModel;
using QuranWindows.Sqlite.Engine;
using QuranWindows.Sqlite.UserEngine;
using QuranWindows.Views;
using QuranWindows.Views.Home;

namespace QuranWindows.UserControls.Lists;

/// <summary>The surah list of the right drawer.</summary>
public partial class SurahListUC : UserControl
{
    public SurahListUC()
    {
        InitializeComponent();
        lstSurah.ItemsSource = new SqliteDContextService().surah.OrderBy(s => s.surah_id).ToList();
    }

    /// <summary>
    /// Choosing a surah selects its first ayah and switches to the two-page view, which shows the
    /// selected ayah's spread through FillView.
    /// </summary>
    private void lstSurah_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        if (lstSurah.SelectedItem is not surah chosen)
        {
            return;
        }
        App.QuranSetting.SuraID = chosen.surah_id;
        App.QuranSetting.AyaID = App.QuranSetting.AyahSelect = 1;
        HomePage.FooterMainUCCode.TabIconOpration();
    }

    /// <summary>
    /// Shows the ayah's spread in the two-page view and marks the ayah on its page. The page is the
    /// current edition's: from its highlights rows for image editions (from 11), from its
    /// ayah_madina rows for text editions, else the ayah table's. A null ayah (no content
    /// installed) changes nothing.
    /// </summary>
    public void FillView(ayah ayah)
    {
        if (ayah == null)
        {
            return;
        }
        long moshafId = App.QuranSetting.MoshafID;
        highlights area = null;
        long page = ayah.page_id;
        if (moshafId >= 11)
        {
            area = new SqliteDContextServiceUser().highlights.FirstOrDefault(h => h.moshaf_id == moshafId && h.sura_id == ayah.surah_id && h.aya_id == ayah.ayah_number);
            page = area?.page_id ?? page;
        }
        else
        {
            page = new SqliteDContextService().ayah_madina.Where(a => a.Masahef_id == moshafId && a.surah_id == ayah.surah_id && a.ayah_number == ayah.ayah_number)
                .Select(a => (long?)a.page_id).FirstOrDefault() ?? page;
        }
        App.QuranSetting.SuraID = ayah.surah_id;
        App.QuranSetting.QuarterID = ayah.quarter_id;
        App.QuranSetting.AyaID = App.QuranSetting.AyahSelect = ayah.ayah_number;
        // A spread starts on its odd page; an ayah on an even page is on its left.
        App.QuranSetting.PageID = page % 2 == 0 ? page - 1 : page;
        // A new view, as the footer turns pages: it is the frame's latest navigation, so it is the
        // one shown, and the ayah is marked on its pages.
        QuranView.frameBodyCode.Navigate(new QuranView1());
        var shown = page % 2 != 0 ? QuranView1.QuranViewUCCodeRight : QuranView1.QuranViewUCCodeLeft;
        if (area != null)
        {
            shown.HighliteAyaImag(area);
        }
        else
        {
            shown.HighliteAya(ayah);
        }
    }
}
