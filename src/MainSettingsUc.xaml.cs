/*
 * Builds the settings side menu and sends each menu choice to the main page. The constructor fills
 * a list box from three parallel arrays and shows the running program's version. Selecting an item
 * resets the shared browser views of the help, about and live broadcast pages to a local address.
 * It then picks a page by the item's tag and loads it into the main page's body frame through
 * HomePage's static controls. It also hides the footer and parts of the header, except for the
 * settings dialog and contact cases.
 */
using Microsoft.Web.WebView2.Wpf;
using QuranWindows.Models;
using QuranWindows.Properties;
using QuranWindows.Views;
using QuranWindows.Views.Home;
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using static QuranWindows.Views.Home.HomePage;

namespace QuranWindows.UserControls
{
    /// <summary>
    /// Interaction logic for MainSettingsUc.xaml
    /// </summary>
    public partial class MainSettingsUc : UserControl
    {
        /// <summary>
        /// Bound as the list box's ItemsSource, so items added here appear in the menu without
        /// rebinding.
        /// </summary>
        ObservableCollection<MenuList> listofMenuItems = new ObservableCollection<MenuList>();
        /// <summary>
        /// Display texts come from localized resources. The menuImgs and menuItemTags arrays must
        /// stay aligned with this array index by index, because LoadMenuItems reads all three with
        /// the same index.
        /// </summary>
        string[] menuItems = 
        { 
            QuranWindows.Properties.Resources.LiveBrodcast, 
            QuranWindows.Properties.Resources.DownloadMangment,
            QuranWindows.Properties.Resources.News,
            QuranWindows.Properties.Resources.FQsAsks,
            QuranWindows.Properties.Resources.Help,
            QuranWindows.Properties.Resources.AboutUs,
            QuranWindows.Properties.Resources.ContactWithUS,
            QuranWindows.Properties.Resources.UpdateProgram,
            QuranWindows.Properties.Resources.UpdateContent,
            QuranWindows.Properties.Resources.privacy,
            QuranWindows.Properties.Resources.TermsAndConditions,
            QuranWindows.Properties.Resources.ShowSettingsThemesList 
        };
        /// <summary>
        /// Icon file names without extension. LoadMenuItems turns each into a pack URI under
        /// Assets/HamburgerMenuIcons.
        /// </summary>
        string[] menuImgs = { "FavBooksIcon", "libraryIcon", "bookShopIcon", "explanationBookIcon", "helpIcon", "aboutLibraryIcon", "authorsListIcon", "allBooksIcon", "groupIcon", "libraryIcon", "libraryIcon", "settingsIcon" };
        /// <summary>
        /// Tags that ListOfSelectMenu compares against to choose a page. A tag with no matching
        /// branch still closes the drawer and unchecks the header buttons but navigates nowhere.
        /// </summary>
        string[] menuItemTags = { "liveBrodcast", "download", "news", "FQs", "help", "about", "contact", "update", "UpdateContent", "privacy", "TermsAndConditions", "setting" };
        public MainSettingsUc()
        {
            // The list box and version text block are created by InitializeComponent, so the menu
            // can only be loaded after it.
            InitializeComponent();
            LoadMenuItems();
            txtVer.Text = QuranWindows.Properties.Resources.VersionNumberNow + ": " +
            Assembly.GetEntryAssembly().GetName().Version.Major.ToString() + "." + Assembly.GetEntryAssembly().GetName().Version.Minor.ToString() + "." +
            Assembly.GetEntryAssembly().GetName().Version.Build.ToString();

        }
        /// <summary>
        /// Adds one MenuList per entry of menuItems. If menuItems gains an entry without a matching
        /// tag and icon, the indexed reads throw an IndexOutOfRangeException. Calling this twice
        /// appends duplicates, because the collection is never cleared.
        /// </summary>
        public void LoadMenuItems()
        {
            int i;

            for (i = 0; i < menuItems.Length; i++)
            {
                // For index 0 this yields the first resource text, tag "liveBrodcast" and the
                // image FavBooksIcon.png.
                listofMenuItems.Add(new MenuList() { MenuName = menuItems[i], MenuTag = menuItemTags[i], MenuImg = "pack://application:,,,/QuranWindows;component/Assets/HamburgerMenuIcons/" + menuImgs[i] + ".png" });
            }


            lbHamburgerMenuItems.ItemsSource = listofMenuItems;




        }

        #region ListOfSelectMenu

        /// <summary>
        /// Leaving the control with the pointer empties HomePage's left-side frame by navigating it
        /// to null.
        /// </summary>
        private void UserControl_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            HomePage.frameLeftSideMainCode.Navigate(null);
        }
        private void lbHamburgerMenuItems_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A list box raises SelectionChanged only when the selection changes, so clicking the
            // already selected item does not run this again.
            ListOfSelectMenu();
        }
        /// <summary>
        /// Shared by the selection handler and the key tip handler, so both routes behave the same.
        /// </summary>
        public void ListOfSelectMenu()
        {
            // Closes HomePage's right drawer before acting on the choice.
            if (HomePage.DrawerHostBodyCode.IsRightDrawerOpen == true)
            {
                HomePage.DrawerHostBodyCode.IsRightDrawerOpen = false;
            }
            // The as-cast yields null when nothing is selected, and the whole dispatch is then
            // skipped.
            MenuList selectMenu = lbHamburgerMenuItems.SelectedItem as MenuList;
            if (selectMenu != null)
            {
                // Each page keeps its browser control in a static field. Pointing those that exist
                // at a local address stops whatever page they were showing before the next page
                // loads.
                if (HelpAppUC.WebView2Code != null)
                {
                    HelpAppUC.WebView2Code.Source = new Uri("http://localhost");
                }
                if (About.WebView2Code != null)
                {
                    About.WebView2Code.Source = new Uri("http://localhost");
                }
                if (liveBrodcast.WebView2Code != null)
                {
                    liveBrodcast.WebView2Code.Source = new Uri("http://localhost");
                }
                #region SelectedItems
                // Branches compare tags with exact, case-sensitive string equality.
                if (selectMenu.MenuTag == "download")
                {
                    // ActivePage is set before navigating, and a new page instance is created on
                    // every selection.
                    HomePage.ActivePage = PageType.Download;
                    HomePage.frameBodyCode.Navigate(new DownloadMangment());
                    // Hides the footer, the sura list button and the search border so the
                    // full-page screen stands alone.
                    HomePage.FooterMainUCCode.Visibility = Visibility.Hidden;
                    HomePage.HeaderMainUCCode.RdbtnSuraList.Visibility = Visibility.Hidden;
                    HomePage.HeaderMainUCCode.BorderMainSearchXAML.Visibility = Visibility.Hidden;
                }
                else if (selectMenu.MenuTag == "news")
                {
                    HomePage.ActivePage = PageType.News;
                    HomePage.frameBodyCode.Navigate(new UserControls.Settings.NewsUC());
                    HomePage.FooterMainUCCode.Visibility = Visibility.Hidden;
                    HomePage.HeaderMainUCCode.RdbtnSuraList.Visibility = Visibility.Hidden;
                    HomePage.HeaderMainUCCode.BorderMainSearchXAML.Visibility = Visibility.Hidden;

                }
                else if (selectMenu.MenuTag == "FQs")
                {
                    HomePage.ActivePage = PageType.FQsAsks;
                    HomePage.frameBodyCode.Navigate(new FQSAppUC());
                    HomePage.FooterMainUCCode.Visibility = Visibility.Hidden;
                    HomePage.HeaderMainUCCode.RdbtnSuraList.Visibility = Visibility.Hidden;
                    HomePage.HeaderMainUCCode.BorderMainSearchXAML.Visibility = Visibility.Hidden;

                }
                else if (selectMenu.MenuTag == "help")
                {


                    HomePage.ActivePage = PageType.Help;
                    HomePage.frameBodyCode.Navigate(new HelpAppUC());
                    HomePage.FooterMainUCCode.Visibility = Visibility.Hidden;
                    HomePage.HeaderMainUCCode.RdbtnSuraList.Visibility = Visibility.Hidden;
                    HomePage.HeaderMainUCCode.BorderMainSearchXAML.Visibility = Visibility.Hidden;
                    // Unlike the earlier reset, this creates the about and live broadcast browser
                    // fields when they are still null, so the following Source assignments have an
                    // instance to set.
                    if (Views.About.WebView2Code == null)
                    {
                        Views.About.WebView2Code = new WebView2();
                    }
                    Views.About.WebView2Code.Source = new Uri("http://localhost");
                    if (liveBrodcast.WebView2Code == null)
                    {
                        liveBrodcast.WebView2Code = new WebView2();
                    }
                    liveBrodcast.WebView2Code.Source = new Uri("http://localhost");
                }
                else if (selectMenu.MenuTag == "setting")
                {
                    // The settings choice opens a modal window on the font setting page instead of
                    // navigating the frame. ShowDialog blocks until the window closes, so
                    // UncheckHeaderIcon runs only afterwards.
                    new QuranWindows.Views.Popup.SettingsPopupWindow(pageName: "fontSetting", parameter: null)
                    {
                        // Title bar colors come from the current Material Design theme: the
                        // primary dark color and the selection color. Each is converted to a
                        // string and parsed back into a brush.
                        Width = 455,
                        Height = 480,
                        WindowTitleBrush = (System.Windows.Media.Brush)new System.Windows.Media.BrushConverter().ConvertFrom(new MaterialDesignThemes.Wpf.PaletteHelper().GetTheme().PrimaryDark.Color.ToString()),
                        TitleForeground = (System.Windows.Media.Brush)new System.Windows.Media.BrushConverter().ConvertFrom(new MaterialDesignThemes.Wpf.PaletteHelper().GetTheme().Selection.ToString())

                    }.ShowDialog();
                }
                else if (selectMenu.MenuTag == "contact")
                {
                    // Sets the static flag to 1 before the page is built, so ContactUs sees it
                    // when constructed with a null argument. This branch leaves the footer and
                    // header visible.
                    ContactUs.CheckISErrorORCallUs = 1;
                    HomePage.ActivePage = PageType.ContactUs;
                    HomePage.frameBodyCode.Navigate(new ContactUs(null));
                }
                else if (selectMenu.MenuTag == "update")
                {
                    HomePage.ActivePage = PageType.update;
                    HomePage.frameBodyCode.Navigate(new Update());
                    HomePage.FooterMainUCCode.Visibility = Visibility.Hidden;
                    HomePage.HeaderMainUCCode.RdbtnSuraList.Visibility = Visibility.Hidden;
                    HomePage.HeaderMainUCCode.BorderMainSearchXAML.Visibility = Visibility.Hidden;
                }
                else if (selectMenu.MenuTag == "UpdateContent")
                {
                    HomePage.ActivePage = PageType.UpdateContent;
                    HomePage.frameBodyCode.Navigate(new UserControls.Settings.UpdateAppUC());
                    HomePage.FooterMainUCCode.Visibility = Visibility.Hidden;
                    HomePage.HeaderMainUCCode.RdbtnSuraList.Visibility = Visibility.Hidden;
                    HomePage.HeaderMainUCCode.BorderMainSearchXAML.Visibility = Visibility.Hidden;
                }
                else if (selectMenu.MenuTag == "privacy")
                {
                    HomePage.ActivePage = PageType.privacy;
                    HomePage.frameBodyCode.Navigate(new UserControls.Settings.PrivacyUC());
                    HomePage.FooterMainUCCode.Visibility = Visibility.Hidden;
                    HomePage.HeaderMainUCCode.RdbtnSuraList.Visibility = Visibility.Hidden;
                    HomePage.HeaderMainUCCode.BorderMainSearchXAML.Visibility = Visibility.Hidden;
                }
                else if (selectMenu.MenuTag == "TermsAndConditions")
                {
                    HomePage.ActivePage = PageType.TermsAndConditions;
                    HomePage.frameBodyCode.Navigate(new UserControls.Settings.TermsAndConditionsUC());
                    HomePage.FooterMainUCCode.Visibility = Visibility.Hidden;
                    HomePage.HeaderMainUCCode.RdbtnSuraList.Visibility = Visibility.Hidden;
                    HomePage.HeaderMainUCCode.BorderMainSearchXAML.Visibility = Visibility.Hidden;
                }
                else if (selectMenu.MenuTag == "about")
                {

                    HomePage.ActivePage = PageType.about;
                    HomePage.frameBodyCode.Navigate(new Views.About());
                    HomePage.FooterMainUCCode.Visibility = Visibility.Hidden;
                    HomePage.HeaderMainUCCode.RdbtnSuraList.Visibility = Visibility.Hidden;
                    HomePage.HeaderMainUCCode.BorderMainSearchXAML.Visibility = Visibility.Hidden;
                    //To Hide WebView !!
                    if (liveBrodcast.WebView2Code == null)
                    {
                        liveBrodcast.WebView2Code = new WebView2();
                    }
                    liveBrodcast.WebView2Code.Source = new Uri("http://localhost");

                    // Same pattern as the help branch: the two other pages' browser fields are
                    // created if null and set to the local address.
                    if (HelpAppUC.WebView2Code == null)
                    {
                        HelpAppUC.WebView2Code = new WebView2();
                    }
                    HelpAppUC.WebView2Code.Source = new Uri("http://localhost");
                }
                else if (selectMenu.MenuTag == "liveBrodcast")
                {

                    HomePage.ActivePage = PageType.liveBrodcast;
                    HomePage.frameBodyCode.Navigate(new Views.liveBrodcast());
                    HomePage.FooterMainUCCode.Visibility = Visibility.Hidden;
                    HomePage.HeaderMainUCCode.RdbtnSuraList.Visibility = Visibility.Hidden;
                    HomePage.HeaderMainUCCode.BorderMainSearchXAML.Visibility = Visibility.Hidden;
                    //To Hide WebView !!
                    if (About.WebView2Code == null)
                    {
                        About.WebView2Code = new WebView2();
                    }
                    About.WebView2Code.Source = new Uri("http://localhost");

                    if (HelpAppUC.WebView2Code == null)
                    {
                        HelpAppUC.WebView2Code = new WebView2();
                    }
                    HelpAppUC.WebView2Code.Source = new Uri("http://localhost");
                }
                #endregion
                //turn off ToolBar Checked !!
                UncheckHeaderIcon();
            }
        }
        /// <summary>
        /// Clears the five header radio buttons so none appears selected while a settings page is
        /// shown.
        /// </summary>
        public void UncheckHeaderIcon()
        {
            HomePage.HeaderMainUCCode.rdbQuran.IsChecked = false;
            HomePage.HeaderMainUCCode.rdbTafseer.IsChecked = false;
            HomePage.HeaderMainUCCode.rdbTarjama.IsChecked = false;
            HomePage.HeaderMainUCCode.rdbTelawa.IsChecked = false;
            HomePage.HeaderMainUCCode.rdbAlomQurn.IsChecked = false;
        }
        #endregion

        private void BtnSocial_Click(object sender, RoutedEventArgs e)
        {
            // Each button's Tag selects a fixed social profile address. Tags are compared exactly
            // as written.
            string address = "";
            Button button = sender as Button;
            if (button.Tag.ToString() == "facebook")
            {
                address = "https://www.facebook.com/ExamplePage";
            }
            if (button.Tag.ToString() == "twitter")
            {
                address = "https://twitter.com/ExamplePage";
            }
            if (button.Tag.ToString() == "youtube")
            {
                address = "https://youtube.com/c/ExamplePage";
            }
            if (button.Tag.ToString() == "instagram")
            {
                address = "https://www.instagram.com/examplepage/";
            }
            // UseShellExecute makes the shell open the address in the default browser rather than
            // treating it as an executable path.
            Process.Start(new ProcessStartInfo
            {
                FileName = address,
                UseShellExecute = true
            });
        }

        /// <summary>
        /// Keyboard key tip access runs the same dispatch as a mouse selection.
        /// </summary>
        private void ListOfTools_KeyTipAccessed(object sender, System.Windows.Controls.KeyTipAccessedEventArgs e)
        {
            ListOfSelectMenu();
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            // Closes the drawer only when it is open, and at the same time deselects the account
            // icon in the header.
            if (HomePage.DrawerHostBodyCode.IsRightDrawerOpen == true)
            {
                HomePage.DrawerHostBodyCode.IsRightDrawerOpen = false;
                HeaderUC.accountCircleIcone.IsSelected = false;
            }
        }
    }
}
