using System.Windows.Controls;
using QuranWindows.UserControls.Main;

namespace QuranWindows.Views;

/// <summary>The two-page view: the spread of App.QuranSetting.PageID.</summary>
public partial class QuranView1 : Page
{
    /// <summary>The spread's odd page.</summary>
    public static QuranViewUC QuranViewUCCodeRight;

    /// <summary>The page after it.</summary>
    public static QuranViewUC QuranViewUCCodeLeft;

    public QuranView1()
    {
        InitializeComponent();
        LoadData();
    }

    /// <summary>
    /// Loads the spread of the current page. Text editions append to a page control's document,
    /// so every load builds new page controls.
    /// </summary>
    public void LoadData()
    {
        long right = App.QuranSetting.PageID % 2 == 0 ? App.QuranSetting.PageID - 1 : App.QuranSetting.PageID;
        rightPage.Content = QuranViewUCCodeRight = new QuranViewUC();
        leftPage.Content = QuranViewUCCodeLeft = new QuranViewUC();
        QuranViewUCCodeRight.SetValue(QuranViewUC.PageIDProperty, right);
        QuranViewUCCodeLeft.SetValue(QuranViewUC.PageIDProperty, right + 1);
    }
}
