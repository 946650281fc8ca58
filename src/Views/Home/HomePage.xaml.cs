using System;
using System.Windows;
using System.Windows.Controls;
using MaterialDesignThemes.Wpf;
using QuranWindows.Core.Helpers;
using QuranWindows.UserControls;

namespace QuranWindows.Views.Home;

/// <summary>
/// The main window: header, body frame and footer, with the right and top drawers. Its parts are
/// kept in statics, which the footer, the header and the menus reach.
/// </summary>
public partial class HomePage : Window
{
    public enum PageType
    {
        QuranOnePage,
        QuranListPage,
        Tafseer,
        Tarjama,
        Download,
        News,
        FQsAsks,
        Help,
        ContactUs,
        update,
        UpdateContent,
        privacy,
        TermsAndConditions,
        about,
        liveBrodcast
    }

    /// <summary>What the body shows; QuranOnePage is the two-page view.</summary>
    public static PageType ActivePage;
    public static Frame frameBodyCode;
    public static Frame frameLeftSideCode;
    public static Frame frameLeftSideMainCode;
    public static DrawerHost DrawerHostBodyCode;
    public static HeaderUC HeaderMainUCCode;
    public static FooterUC FooterMainUCCode;

    /// <summary>
    /// Builds the shared Quran view, then checks the footer's two-page switch, which shows the
    /// saved page's spread in it.
    /// </summary>
    public HomePage()
    {
        InitializeComponent();
        FlowDirection = Enum.Parse<FlowDirection>(Properties.Resources.FlowDirection);
        frameBodyCode = frameBody;
        frameLeftSideCode = frameLeftSide;
        frameLeftSideMainCode = frameLeftSideMain;
        DrawerHostBodyCode = DrawerHostBody;
        HeaderMainUCCode = HeaderMainUC;
        FooterMainUCCode = FooterMainUC;

        _ = Singleton<QuranView>.Instance;
        FooterMainUC.TabIcon1RadBtn.IsChecked = true;
    }
}
