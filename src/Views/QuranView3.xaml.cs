using System.Windows;
using System.Windows.Controls;
using QuranWindows.UserControls.Main;

namespace QuranWindows.Views;

/// <summary>The one-page view: a list holding the page's QuranViewUC.</summary>
public partial class QuranView3 : Page
{
    /// <summary>The newest list; the footer, the zoom and the page mark walk its pages.</summary>
    public static ListBox ItemsControlCodeQuranPage;

    public QuranView3() : this(App.QuranSetting.PageID, App.QuranSetting.AyahSelect, 1)
    {
    }

    public QuranView3(long pageId, long ayah, int type)
    {
        InitializeComponent();
        ItemsControlCodeQuranPage = LstBox;
        CallPageNumer(pageId, ayah, type);
    }

    /// <summary>
    /// Shows the page with the ayah marked. Type 1 is the Quran list page, whose page buttons turn
    /// the page; the commentary and translation panes (type 2) leave that to the footer.
    /// </summary>
    public void CallPageNumer(long pageId, long ayah, int type)
    {
        var page = new QuranViewUC();
        page.SetValue(QuranViewUC.PageIDProperty, pageId);
        page.AyaSelectNumber = ayah;
        page.BtnBackNext.Visibility = Visibility.Collapsed;
        page.BtnBack.Visibility = page.BtnNext.Visibility = type == 1 ? Visibility.Visible : Visibility.Collapsed;
        LstBox.Items.Clear();
        LstBox.Items.Add(page);
    }
}
