using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using QuranWindows.UserControls.Lists;
using QuranWindows.Views.Home;

namespace QuranWindows.UserControls;

public partial class HeaderUC : UserControl
{
    /// <summary>The settings icon; MainSettingsUc deselects it when it closes the drawer.</summary>
    public static ListBoxItem accountCircleIcone;

    private readonly SurahListUC surahListUC = new();

    public HeaderUC()
    {
        InitializeComponent();
        accountCircleIcone = accountCircle;
    }

    /// <summary>Opens the settings menu in the right drawer, over the lists.</summary>
    private void accountCircle_Click(object sender, MouseButtonEventArgs e)
    {
        HomePage.frameLeftSideMainCode.Navigate(new MainSettingsUc());
        HomePage.DrawerHostBodyCode.IsRightDrawerOpen = true;
    }

    /// <summary>Toggles the right drawer with the surah list, as the footer's edition button does.</summary>
    private void RdbtnSuraList_Click(object sender, RoutedEventArgs e)
    {
        if (HomePage.DrawerHostBodyCode.IsRightDrawerOpen)
        {
            HomePage.DrawerHostBodyCode.IsRightDrawerOpen = false;
            return;
        }
        HomePage.DrawerHostBodyCode.IsRightDrawerOpen = true;
        if (!(HomePage.frameLeftSideCode.Content is SurahListUC))
        {
            HomePage.frameLeftSideCode.Navigate(surahListUC);
        }
    }

    /// <summary>
    /// Back from a settings page to the Quran view, in the layout the footer's switch is on, with
    /// the footer and the header items the settings pages hid.
    /// </summary>
    private void rdbQuran_Click(object sender, RoutedEventArgs e)
    {
        if (HomePage.FooterMainUCCode.TabIcon3RadBtn.IsChecked == true)
        {
            HomePage.FooterMainUCCode.Tab3IconOpration();
        }
        else
        {
            HomePage.FooterMainUCCode.TabIconOpration();
        }
        HomePage.FooterMainUCCode.Visibility = Visibility.Visible;
        RdbtnSuraList.Visibility = Visibility.Visible;
        BorderMainSearchXAML.Visibility = Visibility.Visible;
    }
}
