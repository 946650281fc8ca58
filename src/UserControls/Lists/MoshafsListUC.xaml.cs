using System.Linq;
using System.Windows.Controls;
using QuranWindows.Sqlite.DataModel;
using QuranWindows.Sqlite.Engine;
using QuranWindows.Sqlite.UserEngine;
using QuranWindows.Views.Home;

namespace QuranWindows.UserControls.Lists;

/// <summary>The editions whose content is installed (a masahef_download row), by their resource names.</summary>
public partial class MoshafsListUC : UserControl
{
    public MoshafsListUC()
    {
        InitializeComponent();
        foreach (var moshaf in new SqliteDContextServiceUser().masahef_download.OrderBy(m => m.masahef_id).ToList())
        {
            lstMoshaf.Items.Add(new ListBoxItem { Content = Properties.Resources.ResourceManager.GetString(moshaf.short_name) ?? moshaf.short_name, Tag = moshaf });
        }
    }

    /// <summary>
    /// Switches the reader to the chosen edition: its rewaya (kept when the edition has no
    /// masahef row) and last page, the footer's title, the saved setting, and the view reloaded in
    /// the layout shown.
    /// </summary>
    private void lstMoshaf_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        if ((lstMoshaf.SelectedItem as ListBoxItem)?.Tag is not masahef_download moshaf)
        {
            return;
        }
        App.QuranSetting.MoshafID = moshaf.masahef_id;
        App.QuranSetting.RewayID = new SqliteDContextService().masahef.Where(m => m.masahef_id == moshaf.masahef_id)
            .Select(m => (long?)m.rewaya_id).FirstOrDefault() ?? App.QuranSetting.RewayID;
        App.QuranSetting.SetMoshafLastPage(moshaf.masahef_id);
        FooterUC.DisplayMoshafTitle(moshaf.short_name);
        HomePage.FooterMainUCCode.SaveMoshafPageID();
        FooterUC.LoadQuranView(HomePage.ActivePage == HomePage.PageType.QuranListPage ? 3 : 1);
        HomePage.DrawerHostBodyCode.IsRightDrawerOpen = false;
    }
}
