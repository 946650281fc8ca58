/*
 * Drives the footer bar of the Quran screen: page stepping, switching between the two-page view
 * and the scrolling list view, zoom, the language picker and the drawer that lists moshafs. Page
 * state is read from and written to App.QuranSetting (PageID, SuraID, AyaID, AyahSelect,
 * MoshafID), and HomePage.ActivePage decides which branch NextPage, BackPage and ZoomQuranPage
 * take. The static NextPage and BackPage step PageID and look up the first verse of the new page.
 * They then rebuild or refresh the matching view, highlight that verse, update the footer page
 * label and reset the audio player. The label is reached through static TextBlock handles set in
 * the constructor, so a FooterUC must be built before the static display helpers run; the Next and
 * Back clicks then persist the moshaf and page to the user settings table.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Globalization;
using System.Windows.Controls;
using System.Windows.Automation.Peers;
using System.Diagnostics;
using System.Threading;


using MaterialDesignThemes.Wpf;
using WPFLocalizeExtension.Engine;
using QuranWindows.Views.Home;
using QuranWindows.Core.Helpers;

using QuranWindows.UserControls.Lists;
using QuranWindows.UserControls.Main;
using QuranWindows.Sqlite.DataModel;
using QuranWindows.APIs;
using QuranWindows.Views;
using QuranWindows.Views.TafseerView;
using QuranWindows.Views.TarjamaView;
using QuranWindows.Services;
using QuranWindows.Sqlite.Engine;
using QuranWindows.Sqlite.UserEngine;
using QuranWindows.Models;
using QuranWindows.Properties;
using QuranWindows.PdfiumViewer;


namespace QuranWindows.UserControls
{
    public partial class FooterUC : UserControl
    {
        /// <summary>
        /// Static handle on the page-number TextBlock so the static navigation helpers can write
        /// the footer label without an instance; every FooterUC constructor reassigns it, so the
        /// most recently built footer is the one updated.
        /// </summary>
        public  static TextBlock txtStaticBock;
        /// <summary>
        /// Static handle on the title TextBlock, written by DisplayMoshafTitle.
        /// </summary>
        public  static TextBlock txtStaticMoshafTitle;
        // The commentary and translation views whose Quran pane the footer turns. Nothing in this
        // program opens them yet, so they stay null and their ActivePage branches never run.
        public static TafseerOpenUC TafseerOpenUCCode;
        public static TarjamaOpenUC TarjamaOpenUCCode;
        /// <summary>
        /// Context for the Quran text database (masahef, languages, ayah); the static methods open
        /// their own new contexts because they cannot reach this instance field.
        /// </summary>
        SqliteDContextService sqliteDContext = new SqliteDContextService();


        /// <summary>
        /// Context for the user database (Settings, highlights, markerRectangles); SelectLang,
        /// SaveMoshafPageID and the language handler update Settings rows through this same tracked
        /// instance before SaveChanges.
        /// </summary>
        SqliteDContextServiceUser sqliteDContextUser = new SqliteDContextServiceUser();
        /// <summary>
        /// Created once per footer and reused each time the drawer opens, so the list control keeps
        /// its state between openings.
        /// </summary>
        MoshafsListUC moshafsListUC = new();
        /// <summary>
        /// The static TextBlock handles are assigned before DisplayForTwoPages, so it writes to
        /// this footer's label instead of skipping on null; SelectLang then restores the saved
        /// moshaf and language.
        /// </summary>
        public FooterUC()
        {
            InitializeComponent();
            // LanguageId is a string setting; short.Parse throws if it is empty or not numeric, so
            // the constructor needs a numeric id there.
            QuranView.Language_Defult = short.Parse(App.AppSettings.LanguageId);
            txtStaticBock = TxtPageId;
            txtStaticMoshafTitle = txtSuraName;
            // Shows the spread that starts at the stored page, e.g. PageID 5 shows "5 - 6".
            DisplayForTwoPages(App.QuranSetting.PageID, App.QuranSetting.PageID + 1);
            SelectLang();
            // In left-to-right resources the arrow buttons are mirrored: BtnNext steps back and
            // BtnBack steps forward (see the click handlers), so their tooltips are swapped to
            // match.
            if (Properties.Resources.FlowDirection == "LeftToRight")
            {
                BtnNext.ToolTip = Properties.Resources.BeforePage;
                BtnBack.ToolTip = Properties.Resources.NextPage;
            }
            else
            {
                BtnNext.ToolTip = Properties.Resources.NextPage;
                BtnBack.ToolTip = Properties.Resources.BeforePage;

            }

        }


        /// <summary>
        /// After SelectLang runs, holds the tracked 'LangName' row; the language handler compares
        /// against its setting_value to restore the selection and edits it when a new language is
        /// saved.
        /// </summary>
        Sqlite.DataModel.settings Setting = new Sqlite.DataModel.settings();

        /// <summary>
        /// Both the 'defultMoshafIDPageID' and 'LangName' rows must exist and the stored moshaf id
        /// must match a masahef row; otherwise FirstOrDefault yields null and the next member
        /// access throws.
        /// </summary>
        private void SelectLang()
        {
            var defultmoshaf = sqliteDContextUser.Settings.Where(d => d.setting_name == "defultMoshafIDPageID").FirstOrDefault();
            // setting_value of this row holds the moshaf id written by SaveMoshafPageID;
            // Int32.Parse throws on a non-numeric value.
            var moshaf = sqliteDContext.masahef.Where(g => g.masahef_id == Int32.Parse(defultmoshaf.setting_value)).FirstOrDefault();
            // NextPage and BackPage make the same SetMoshafLastPage call before comparing PageID
            // with MoshafLastPage.
            App.QuranSetting.SetMoshafLastPage(moshaf.masahef_id);
            // The title is a resource lookup keyed by the moshaf's short_name, not the short_name
            // text itself.
            txtSuraName.Text = Properties.Resources.ResourceManager.GetString(moshaf.short_name);
            // Only active languages are offered, in their sort order.
            var Language = sqliteDContext.languages.Where(x => x.isActive == true).OrderBy(x=>x.sort).ToList();
            CmbLanguage.ItemsSource = Language;
            Setting = sqliteDContextUser.Settings.Where(x => x.setting_name == "LangName").FirstOrDefault();
            // Setting SelectedItem here raises SelectionChanged, but the handler skips its prompt
            // because IsLoaded is still false inside the constructor.
            foreach (var item in CmbLanguage.Items)
            {
                if (Setting.setting_value == (item as languages).short_name)
                {
                    CmbLanguage.SelectedItem = item;
                    // The row's type column carries the language id; if no item matches,
                    // LanguageId keeps its earlier value.
                    App.AppSettings.LanguageId = Setting.type;
                }
            }
        }

        /// <summary>
        /// In LeftToRight layouts this button goes back a page, otherwise forward. The moshaf and
        /// page are saved afterwards even when the step returned early at a boundary.
        /// </summary>
        private void BtnNext_Click(object sender, RoutedEventArgs e)
        {
            if (Properties.Resources.FlowDirection == "LeftToRight")
            {
                BackPage();
            }
            else
            {
                NextPage();
            }
            SaveMoshafPageID();
        }

        /// <summary>
        /// Type 1 reuses a QuranView1 already in the frame by calling LoadData and only navigates
        /// to a new one when another page is shown; type 3 navigates to a new QuranView3 in both
        /// cases. Any other value does nothing.
        /// </summary>
        public static void LoadQuranView(int typeView)
        {
            if (typeView == 1)
            {
                if (QuranView.frameBodyCode.Content is QuranView1)
                {
                    (QuranView.frameBodyCode.Content as QuranView1).LoadData();
                }
                else
                {
                    QuranView.frameBodyCode.Navigate(new QuranView1());
                }
            }
                    if (typeView == 3)
                    {
                        if (QuranView.frameBodyCode.Content is QuranView3)
                        {
                            QuranView.frameBodyCode.Navigate(new QuranView3());
                        }
                        else
                        {
                            QuranView.frameBodyCode.Navigate(new QuranView3());
                        }

                    }


                }

        /// <summary>
        /// In the two-page view PageID moves by a spread and is kept odd; in the list, Tafseer and
        /// Tarjama views it moves by one page and stops at MoshafLastPage. After the step the first
        /// verse on the new page sets SuraID, QuarterID, AyaID and AyahSelect, and the matching
        /// view is rebuilt with that verse highlighted.
        /// </summary>
        public static void NextPage()
        {
            App.QuranSetting.SetMoshafLastPage(App.QuranSetting.MoshafID);


            if (HomePage.ActivePage == HomePage.PageType.QuranOnePage)
            {
                // Moves to the next spread and forces an odd left-page number. Example: 5 becomes
                // 7; 6 becomes 8 and then 7.
                App.QuranSetting.PageID = App.QuranSetting.PageID + 2;
                if (App.QuranSetting.PageID % 2 == 0)
                {
                    App.QuranSetting.PageID--;
                }

                // Clamps at the end: with MoshafLastPage 604 and PageID 603, the step gives 605,
                // which is clamped to 604 and lowered to the odd 603, so the last spread stays
                // shown; with an odd last page such as 605 the page stays 605.
                if (App.QuranSetting.PageID >= App.QuranSetting.MoshafLastPage)
                {
                    App.QuranSetting.PageID = App.QuranSetting.MoshafLastPage;
                    if (App.QuranSetting.MoshafLastPage % 2 == 0)
                    {
                        App.QuranSetting.PageID--;
                    }
                }





                // Moshaf ids up to 4 take their verse from the ayah table of the Quran database;
                // higher ids take it from verse-type rows of the user highlights table and are
                // drawn as image highlights.
                if (App.QuranSetting.MoshafID <= 4)
                {


                    // The first ayah row of the page supplies SuraID and QuarterID; a page with no
                    // rows leaves ayah null and the next line throws.
                    var ayah = new SqliteDContextService().ayah.Where(x => x.page_id == App.QuranSetting.PageID).FirstOrDefault();
                    App.QuranSetting.SuraID = ayah.surah_id;
                    App.QuranSetting.QuarterID = ayah.quarter_id;

                    if (App.QuranSetting.MoshafID == 4)
                    {
                        // For moshaf 4 the verse comes from ayah_madina, filtered by page and
                        // moshaf and ordered by ayah_number, so the lowest-numbered verse on the
                        // page is chosen.
                        var ayah_madina = new SqliteDContextService().ayah_madina.OrderBy(a => a.ayah_number).Where(x => x.page_id == App.QuranSetting.PageID && x.Masahef_id == App.QuranSetting.MoshafID).FirstOrDefault();
                        App.QuranSetting.AyaID = App.QuranSetting.AyahSelect = ayah_madina.ayah_number;
                        QuranView.frameBodyCode.Navigate(new QuranView1());
                        // Highlights on the right pane through the static QuranViewUCCodeRight
                        // handle, passing a new ayah with only ayah_number and surah_id set.
                        QuranView1.QuranViewUCCodeRight.HighliteAya(new ayah { ayah_number = ayah_madina.ayah_number, surah_id = ayah_madina.surah_id });
                    }
                    else if (App.QuranSetting.MoshafID < 4)
                    {
                        App.QuranSetting.AyaID = App.QuranSetting.AyahSelect = ayah.ayah_number;
                        QuranView.frameBodyCode.Navigate(new QuranView1());
                        QuranView1.QuranViewUCCodeRight.HighliteAya(new ayah { ayah_number = ayah.ayah_number, surah_id = ayah.surah_id });
                    }
                }



                else
                {
                    // Lowest aya_id among verse-type highlight rows on this page for this moshaf;
                    // the whole row is passed to HighliteAyaImag.
                    var hit = new SqliteDContextServiceUser().highlights.OrderBy(a => a.aya_id).Where(x => x.page_id == App.QuranSetting.PageID&&x.type == (int)PageOverlayType.Verse && x.moshaf_id == App.QuranSetting.MoshafID).FirstOrDefault();

                    if (App.QuranSetting.MoshafID != 11 && App.QuranSetting.MoshafID != 12 && App.QuranSetting.MoshafID != 19&&App.QuranSetting.MoshafID!=21)
                    {
                        App.QuranSetting.AyaID = App.QuranSetting.AyahSelect = hit.aya_id;

                    }
                    else
                    {
                        App.QuranSetting.AyaID = App.QuranSetting.AyahSelect = hit.aya_id;
                    }
                    // LoadQuranView reloads an existing QuranView1 instead of replacing it before
                    // the highlight is applied.
                    LoadQuranView(1);
                    QuranView1.QuranViewUCCodeRight.HighliteAyaImag(hit);
                }

                // For moshafs 11, 12 and 19, landing on the last page shows that number alone;
                // every other case shows a pair such as "603 - 604".
                if (App.QuranSetting.MoshafID == 11 || App.QuranSetting.MoshafID == 12||App.QuranSetting.MoshafID == 19)
                {
                    if (App.QuranSetting.MoshafLastPage == App.QuranSetting.PageID)
                    {
                        DisplayForOnePage(App.QuranSetting.PageID);
                    }
                    else
                    {
                        DisplayForTwoPages(App.QuranSetting.PageID, App.QuranSetting.PageID + 1);
                    }
                }
                else
                {
                    DisplayForTwoPages(App.QuranSetting.PageID, App.QuranSetting.PageID + 1);
                }

                // Reloads the player for the new page and leaves it collapsed, with the play
                // button showing and pause hidden.
                QuranView.PlayerUCCode.Load();
                QuranView.PlayerUCCode.Visibility = Visibility.Collapsed;
                QuranView.PlayerUCCode.BtnPlayr.Visibility = Visibility.Visible;
                QuranView.PlayerUCCode.BtnPause.Visibility = Visibility.Collapsed;
                // IsChecked is a nullable bool, so this also unchecks the panel toggle when it is
                // in the null state.
                if(QuranView.btnOpenPlayerPanalCode.IsChecked != false)
                {
                    QuranView.btnOpenPlayerPanalCode.IsChecked = false;
                }
            
            }

            if (HomePage.ActivePage == HomePage.PageType.QuranListPage)
            {

                // At or past the last page the method returns before the page label and player
                // reset.
                if (App.QuranSetting.PageID >= App.QuranSetting.MoshafLastPage)
                {
                    return;
                }

                App.QuranSetting.PageID = App.QuranSetting.PageID + 1;

                if (App.QuranSetting.PageID > App.QuranSetting.MoshafLastPage)
                {
                    App.QuranSetting.PageID--;
                }


                // Moshaf ids 5 to 10 match neither branch here, so for them only the page label
                // and player change.
                if (App.QuranSetting.MoshafID <= 4)
                {



                    var ayah = new SqliteDContextService().ayah.Where(x => x.page_id == App.QuranSetting.PageID).FirstOrDefault();
                    App.QuranSetting.SuraID = ayah.surah_id;
                    App.QuranSetting.QuarterID = ayah.quarter_id;


                    if (App.QuranSetting.MoshafID == 4)
                    {
                        var ayah_madina = new SqliteDContextService().ayah_madina.OrderBy(a => a.ayah_number).Where(x => x.page_id == App.QuranSetting.PageID && x.Masahef_id == App.QuranSetting.MoshafID).FirstOrDefault();

                        App.QuranSetting.AyaID = App.QuranSetting.AyahSelect = ayah_madina.ayah_number;
                        LoadQuranView(3);
                        // The list view can hold several QuranViewUC items; the same verse
                        // highlight is applied to each.
                        foreach (QuranViewUC item in QuranView3.ItemsControlCodeQuranPage.Items)
                        {
                            item.HighliteAya(new ayah { ayah_number = ayah_madina.ayah_number, surah_id = ayah_madina.surah_id });
                        }
                    }
                    else if (App.QuranSetting.MoshafID < 4)
                    {
                        App.QuranSetting.AyaID = App.QuranSetting.AyahSelect = ayah.ayah_number;
                        LoadQuranView(3);
                        foreach (QuranViewUC item in QuranView3.ItemsControlCodeQuranPage.Items)
                        {
                            item.HighliteAya(new ayah { ayah_number = ayah.ayah_number, surah_id = ayah.surah_id });
                        }
                    }
                }
                else if (App.QuranSetting.MoshafID >= 11)
                {
                    // Lowest-aya_id verse highlight on the page for this moshaf; its aya_id,
                    // sura_id and moshaf_id are copied into a new highlights object for each list
                    // item below.
                    var hit = new SqliteDContextServiceUser().highlights.OrderBy(a => a.aya_id).Where(x => x.page_id == App.QuranSetting.PageID&&x.type == (int)PageOverlayType.Verse && x.moshaf_id == App.QuranSetting.MoshafID).FirstOrDefault();
                    App.QuranSetting.AyaID = App.QuranSetting.AyahSelect = hit.aya_id;
                    if (App.QuranSetting.MoshafID != 11 && App.QuranSetting.MoshafID != 12 && App.QuranSetting.MoshafID != 19&&App.QuranSetting.MoshafID!=21)
                    {
                        App.QuranSetting.AyaID = App.QuranSetting.AyahSelect = hit.aya_id;

                    }
                    else
                    {
                        App.QuranSetting.AyaID = App.QuranSetting.AyahSelect = hit.aya_id;
                    }
                    LoadQuranView(3);
                    foreach (QuranViewUC item in QuranView3.ItemsControlCodeQuranPage.Items)
                    {
                        item.HighliteAyaImag(new Sqlite.DataModel.highlights { aya_id = hit.aya_id, sura_id = hit.sura_id, moshaf_id = hit.moshaf_id });
                    }
                }

                // The list view shows a single page number.
                DisplayForOnePage(App.QuranSetting.PageID);
                QuranView.PlayerUCCode.Load();
                QuranView.PlayerUCCode.Visibility = Visibility.Collapsed;
                QuranView.PlayerUCCode.BtnPlayr.Visibility = Visibility.Visible;
                QuranView.PlayerUCCode.BtnPause.Visibility = Visibility.Collapsed;
                if (QuranView.btnOpenPlayerPanalCode.IsChecked != false)
                {
                    QuranView.btnOpenPlayerPanalCode.IsChecked = false;
                }
            }

            // Tafseer and Tarjama steps move one page within 1 to MoshafLastPage and take the
            // verse from the ayah table whatever moshaf is selected.
            if (HomePage.ActivePage == HomePage.PageType.Tafseer)
            {
                if (App.QuranSetting.PageID >= App.QuranSetting.MoshafLastPage)
                {
                    return;
                }
                App.QuranSetting.PageID = App.QuranSetting.PageID + 1;
                var hit = new SqliteDContextService().ayah.Where(x => x.page_id == App.QuranSetting.PageID).FirstOrDefault();
                App.QuranSetting.SuraID = hit.surah_id;
                App.QuranSetting.QuarterID = hit.quarter_id;
                App.QuranSetting.AyaID = App.QuranSetting.AyahSelect = hit.ayah_number;
                // Loads the page and its selected verse into the view's QuranView3 (passing 2 as
                // the third argument), shows it in the view's frame, then loads the Tafseer text
                // for the same page.
                TafseerOpenUCCode.QuranView3.CallPageNumer(App.QuranSetting.PageID, App.QuranSetting.AyahSelect, 2);
                TafseerOpenUCCode.FrameQuranView3Code.Navigate(TafseerOpenUCCode.QuranView3);
                TafseerOpenUCCode.DisplayTafseerPageByPageId(App.QuranSetting.PageID);
                DisplayForOnePage(App.QuranSetting.PageID);
            }


            // Same sequence as the Tafseer branch, driving the Tarjama view instead.
            if (HomePage.ActivePage == HomePage.PageType.Tarjama)
            {
                if (App.QuranSetting.PageID >= App.QuranSetting.MoshafLastPage)
                {
                    return;
                }
                App.QuranSetting.PageID = App.QuranSetting.PageID + 1;
                var hit = new SqliteDContextService().ayah.Where(x => x.page_id == App.QuranSetting.PageID).FirstOrDefault();
                App.QuranSetting.SuraID = hit.surah_id;
                App.QuranSetting.QuarterID = hit.quarter_id;
                App.QuranSetting.AyaID = App.QuranSetting.AyahSelect = hit.ayah_number;
                TarjamaOpenUCCode.QuranView3.CallPageNumer(App.QuranSetting.PageID, App.QuranSetting.AyahSelect, 2);
                TarjamaOpenUCCode.FrameQuranView3Code.Navigate(TarjamaOpenUCCode.QuranView3);
                TarjamaOpenUCCode.DisplayTarjamaPageByPageId(App.QuranSetting.PageID);
                DisplayForOnePage(App.QuranSetting.PageID);

            }




        }

        /// <summary>
        /// setting_value gets MoshafID and type gets the page rounded down to odd, e.g. PageID 8 is
        /// stored as "7" and 9 as "9". SelectLang reads setting_value back as the moshaf id. The
        /// row must exist or the assignment throws.
        /// </summary>
        public void SaveMoshafPageID()
        {
            var defultmoshaf = sqliteDContextUser.Settings.Where(d => d.setting_name == "defultMoshafIDPageID").FirstOrDefault();

            defultmoshaf.setting_value = App.QuranSetting.MoshafID.ToString();
            var PageID = App.QuranSetting.PageID;
            if (PageID % 2 == 0)
            {
                PageID--;
            }
            defultmoshaf.type = PageID.ToString();
            sqliteDContextUser.Update(defultmoshaf);
            sqliteDContextUser.SaveChanges();
        }

        /// <summary>
        /// Forward in LeftToRight layouts, back otherwise, then saves.
        /// </summary>
        private void BtnBack_Click(object sender, RoutedEventArgs e)
        {
            if (Properties.Resources.FlowDirection == "LeftToRight")
            {
                NextPage();
            }
            else
            {
                BackPage();
            }
            SaveMoshafPageID();
        }

        /// <summary>
        /// Steps backward by view mode with the same lookups as NextPage; every branch returns at
        /// page 1, so PageID does not go below 1 here.
        /// </summary>
        public static void BackPage()
        {
            App.QuranSetting.SetMoshafLastPage(App.QuranSetting.MoshafID);

            if (HomePage.ActivePage == HomePage.PageType.QuranOnePage)
            {
                if (App.QuranSetting.PageID <= 1)
                {
                    return;
                }

                // Moves back a spread, keeps the page odd and floors it at 1. Example: 7 becomes
                // 5; 4 becomes 2, then 1; 2 becomes 0, then -1, then 1.
                App.QuranSetting.PageID = App.QuranSetting.PageID - 2;
                if (App.QuranSetting.PageID % 2 == 0)
                {
                    App.QuranSetting.PageID--;
                }
                if (App.QuranSetting.PageID <= 0)
                {
                    App.QuranSetting.PageID = 1;
                }

                // Verse lookup and highlight follow the same moshaf-id split as NextPage's
                // two-page branch.
                if (App.QuranSetting.MoshafID <= 4)
                {
                    var ayah = new SqliteDContextService().ayah.Where(x => x.page_id == App.QuranSetting.PageID).FirstOrDefault();
                    App.QuranSetting.SuraID = ayah.surah_id;
                    App.QuranSetting.QuarterID = ayah.quarter_id;
                

                    if (App.QuranSetting.MoshafID == 4)
                    {
                        var ayah_madina = new SqliteDContextService().ayah_madina.OrderBy(a => a.ayah_number).Where(x => x.page_id == App.QuranSetting.PageID && x.Masahef_id == App.QuranSetting.MoshafID).FirstOrDefault();
                        App.QuranSetting.AyaID = ayah_madina.ayah_number;
                        App.QuranSetting.AyahSelect = ayah_madina.ayah_number;
                        QuranView.frameBodyCode.Navigate(new QuranView1());
                        QuranView1.QuranViewUCCodeRight.HighliteAya(new ayah { ayah_number = ayah_madina.ayah_number, surah_id = ayah_madina.surah_id });
                    }
                    else if (App.QuranSetting.MoshafID < 4)
                    {
                        App.QuranSetting.AyaID = App.QuranSetting.AyahSelect = ayah.ayah_number;
                        QuranView.frameBodyCode.Navigate(new QuranView1());
                        QuranView1.QuranViewUCCodeRight.HighliteAya(new ayah { ayah_number = ayah.ayah_number, surah_id = ayah.surah_id });
                    }
                }
                else
                {
                    var hit = new SqliteDContextServiceUser().highlights.OrderBy(a => a.aya_id).Where(x => x.page_id == App.QuranSetting.PageID && x.type == (int)PageOverlayType.Verse && x.moshaf_id == App.QuranSetting.MoshafID).FirstOrDefault();

                    if (App.QuranSetting.MoshafID != 11 && App.QuranSetting.MoshafID != 12 && App.QuranSetting.MoshafID!=19&& App.QuranSetting.MoshafID!=21)
                    {
                        App.QuranSetting.AyaID = App.QuranSetting.AyahSelect = hit.aya_id;
                    }
                    else
                    {
                        App.QuranSetting.AyaID = App.QuranSetting.AyahSelect = hit.aya_id;
                    }
                    LoadQuranView(1);
                    QuranView1.QuranViewUCCodeRight.HighliteAyaImag(hit);
                }
                // Shows a page pair, e.g. "5 - 6".
                DisplayForTwoPages(App.QuranSetting.PageID, App.QuranSetting.PageID + 1);
                QuranView.PlayerUCCode.Load();
                QuranView.PlayerUCCode.Visibility = Visibility.Collapsed;
                QuranView.PlayerUCCode.BtnPlayr.Visibility = Visibility.Visible;
                QuranView.PlayerUCCode.BtnPause.Visibility = Visibility.Collapsed;
                if (QuranView.btnOpenPlayerPanalCode.IsChecked != false)
                {
                    QuranView.btnOpenPlayerPanalCode.IsChecked = false;

                }
            }





            // One page back per step; moshaf ids 5 to 10 again skip the verse lookup.
            if (HomePage.ActivePage == HomePage.PageType.QuranListPage)
            {
                if (App.QuranSetting.PageID <= 1)
                {
                    return;
                }

                App.QuranSetting.PageID = App.QuranSetting.PageID - 1;
                if (App.QuranSetting.PageID == 0)
                {
                    App.QuranSetting.PageID++;
                }

                // Every moshaf id up to 4 takes its verse from the ayah table in this branch.
                if (App.QuranSetting.MoshafID <= 4)
                {

                    var ayah = new SqliteDContextService().ayah.Where(x => x.page_id == App.QuranSetting.PageID).FirstOrDefault();
                    App.QuranSetting.SuraID = ayah.surah_id;
                    App.QuranSetting.QuarterID = ayah.quarter_id;
                    App.QuranSetting.AyaID = App.QuranSetting.AyahSelect = ayah.ayah_number;
                    LoadQuranView(3);
                    foreach (QuranViewUC item in QuranView3.ItemsControlCodeQuranPage.Items)
                    {
                        item.HighliteAya(new ayah { ayah_number = ayah.ayah_number, surah_id = ayah.surah_id });

                    }
                }
                else if (App.QuranSetting.MoshafID >= 11)
                {
                    // Same highlight source as NextPage's list branch: the lowest-aya_id verse
                    // highlight on the page for this moshaf.
                    var hit = new SqliteDContextServiceUser().highlights.OrderBy(a => a.aya_id).Where(x => x.page_id == App.QuranSetting.PageID &&x.type == (int)PageOverlayType.Verse && x.moshaf_id == App.QuranSetting.MoshafID).FirstOrDefault();
                    App.QuranSetting.AyaID = App.QuranSetting.AyahSelect = hit.aya_id;
                    LoadQuranView(3);
                    if (App.QuranSetting.MoshafID != 11 && App.QuranSetting.MoshafID != 12 && App.QuranSetting.MoshafID != 19&& App.QuranSetting.MoshafID!=21)
                    {
                        App.QuranSetting.AyaID = App.QuranSetting.AyahSelect = hit.aya_id;

                    }
                    else
                    {
                        App.QuranSetting.AyaID = App.QuranSetting.AyahSelect = hit.aya_id;
                    }
                    LoadQuranView(3);
                    foreach (QuranViewUC item in QuranView3.ItemsControlCodeQuranPage.Items)
                    {
                        item.HighliteAyaImag(new Sqlite.DataModel.highlights { aya_id = hit.aya_id, sura_id = hit.sura_id, moshaf_id = hit.moshaf_id });
                    }
                }

                DisplayForOnePage(App.QuranSetting.PageID);
                QuranView.PlayerUCCode.Load();
                QuranView.PlayerUCCode.Visibility = Visibility.Collapsed;
                QuranView.PlayerUCCode.BtnPlayr.Visibility = Visibility.Visible;
                QuranView.PlayerUCCode.BtnPause.Visibility = Visibility.Collapsed;
                if (QuranView.btnOpenPlayerPanalCode.IsChecked != false)
                {
                    QuranView.btnOpenPlayerPanalCode.IsChecked = false;

                }
            }


            // One page back; the first verse comes from the ayah table, then the view's Quran pane
            // and Tafseer text are reloaded for that page.
            if (HomePage.ActivePage == HomePage.PageType.Tafseer)
            {
                if (App.QuranSetting.PageID <= 1)
                {
                    return;
                }
                App.QuranSetting.PageID = App.QuranSetting.PageID - 1;
                var hit = new SqliteDContextService().ayah.Where(x => x.page_id == App.QuranSetting.PageID).FirstOrDefault();
                App.QuranSetting.SuraID = hit.surah_id;
                App.QuranSetting.QuarterID = hit.quarter_id;
                App.QuranSetting.AyaID = App.QuranSetting.AyahSelect = hit.ayah_number;
                TafseerOpenUCCode.QuranView3.CallPageNumer(App.QuranSetting.PageID, App.QuranSetting.AyahSelect, 2);
                TafseerOpenUCCode.FrameQuranView3Code.Navigate(TafseerOpenUCCode.QuranView3);
                TafseerOpenUCCode.DisplayTafseerPageByPageId(App.QuranSetting.PageID);

                DisplayForOnePage(App.QuranSetting.PageID);

            }


            // Tarjama counterpart of the branch above.
            if (HomePage.ActivePage == HomePage.PageType.Tarjama)
            {
                if (App.QuranSetting.PageID <= 1)
                {
                    return;
                }
                App.QuranSetting.PageID = App.QuranSetting.PageID - 1;
                var hit = new SqliteDContextService().ayah.Where(x => x.page_id == App.QuranSetting.PageID).FirstOrDefault();
                App.QuranSetting.SuraID = hit.surah_id;
                App.QuranSetting.QuarterID = hit.quarter_id;
                App.QuranSetting.AyaID = App.QuranSetting.AyahSelect = hit.ayah_number;
                TarjamaOpenUCCode.QuranView3.CallPageNumer(App.QuranSetting.PageID, App.QuranSetting.AyahSelect, 2);
                TarjamaOpenUCCode.FrameQuranView3Code.Navigate(TarjamaOpenUCCode.QuranView3);
                TarjamaOpenUCCode.DisplayTarjamaPageByPageId(App.QuranSetting.PageID);
                DisplayForOnePage(App.QuranSetting.PageID);
            }


        }

        /// <summary>
        /// Tab3IconOpration ends by setting TabIcon1RadBtn to false, and this test reads that value
        /// afterwards.
        /// </summary>
        private void TabIcon3RadBtn_Checked(object sender, RoutedEventArgs e)
        {
            Tab3IconOpration();

            if (TabIcon1RadBtn.IsChecked == true)
            {
                TabIconOpration();
            }
            else
            {
                Tab3IconOpration();
            }
        }

        /// <summary>
        /// Switches to the scrolling list view. The static QuranView1 pane handles are touched
        /// first, so they must already exist; then ActivePage becomes QuranListPage, the shared
        /// QuranView is shown, and a new QuranView3 opens at the page of the selected verse.
        /// </summary>
        public void Tab3IconOpration()
        {
            // Hides the combined BtnBackNext and shows separate Back and Next buttons on both
            // panes; TabIconOpration does the reverse.
            QuranView1.QuranViewUCCodeRight.BtnBackNext.Visibility = Visibility.Collapsed;
            QuranView1.QuranViewUCCodeLeft.BtnBackNext.Visibility = Visibility.Collapsed;
            QuranView1.QuranViewUCCodeRight.BtnBack.Visibility = Visibility.Visible;
            QuranView1.QuranViewUCCodeRight.BtnNext.Visibility = Visibility.Visible;
            QuranView1.QuranViewUCCodeLeft.BtnBack.Visibility = Visibility.Visible;
            QuranView1.QuranViewUCCodeLeft.BtnNext.Visibility = Visibility.Visible;

            
            HomePage.ActivePage = HomePage.PageType.QuranListPage;
            // Both view switches navigate the home frame to Singleton<QuranView>.Instance and then
            // replace only its inner frameBodyXaml content.
            var QuranViewPage = Singleton<QuranView>.Instance;
            HomePage.frameBodyCode.Navigate(QuranViewPage);
            // Ids up to 4 find the page from the ayah row matching SuraID and AyahSelect.
            if (App.QuranSetting.MoshafID <= 4)
            {
                var hit = sqliteDContext.ayah.Where(s => s.ayah_number == App.QuranSetting.AyahSelect && s.surah_id == App.QuranSetting.SuraID).FirstOrDefault();
                App.QuranSetting.PageID = hit.page_id;
                App.QuranSetting.AyaID = App.QuranSetting.AyahSelect = hit.ayah_number;
            }
            else
            {

                // Two lookups for other moshafs: the first verse marker rectangle for the selected
                // sura, aya and moshaf gives a page_id, then the lowest-aya_id highlight of that
                // sura on that page gives PageID and the verse to select. If either finds nothing,
                // the following access throws.
                var ayahtInfo = sqliteDContextUser.markerRectangles.OrderBy(a => a.aya_id).Where(x => x.sura_id == App.QuranSetting.SuraID
                && x.type == (int)PageOverlayType.Verse && x.aya_id == App.QuranSetting.AyahSelect && x.moshaf_id == App.QuranSetting.MoshafID).FirstOrDefault();
                var hit = sqliteDContextUser.highlights.OrderBy(a => a.aya_id).Where(x => x.sura_id == App.QuranSetting.SuraID && x.page_id == ayahtInfo.page_id && x.moshaf_id == App.QuranSetting.MoshafID).FirstOrDefault();
                App.QuranSetting.PageID = hit.page_id;
                if (App.QuranSetting.MoshafID != 11 && App.QuranSetting.MoshafID != 12 && App.QuranSetting.MoshafID != 19&&App.QuranSetting.MoshafID!=21)
                {
                    App.QuranSetting.AyaID = App.QuranSetting.AyahSelect = hit.aya_id;

                }
                else
                {
                    App.QuranSetting.AyaID = App.QuranSetting.AyahSelect = hit.aya_id;
                }
            }


            // The new QuranView3 is built with the page, the selected verse and 1 as its third
            // argument.
            QuranViewPage.frameBodyXaml.Navigate(new QuranView3(App.QuranSetting.PageID, App.QuranSetting.AyahSelect, 1));
            DisplayForOnePage(App.QuranSetting.PageID);
            QuranView.PlayerUCCode.Load();
            QuranView.PlayerUCCode.Visibility = Visibility.Collapsed;
            if (QuranView.btnOpenPlayerPanalCode.IsChecked != false)
            {
                QuranView.btnOpenPlayerPanalCode.IsChecked = false;

            }
            // Keeps the radio buttons in step when this method is called directly, as from the key
            // tip handler.
            TabIcon3RadBtn.IsChecked = true;
            TabIcon1RadBtn.IsChecked = false;
        }
        private void TabIcon1RadBtn_Checked(object sender, RoutedEventArgs e)
        {
            TabIconOpration();
        }

        /// <summary>
        /// Switches to the two-page view. A new SurahListUC fills the view from the selected verse,
        /// and PageID is pulled inside the moshaf's range before the pair is shown.
        /// </summary>
        public void TabIconOpration()
        {
            // ActivePage is set before the null check, so it changes even when the frame is
            // missing and the method returns early.
            HomePage.ActivePage = HomePage.PageType.QuranOnePage;
          
            if (QuranView.frameBodyCode==null)
            {
                return;
            }
            var QuranViewPage = Singleton<QuranView>.Instance;
            // Ayah row for the selected sura and verse, looked up in the ayah table whatever the
            // moshaf and handed to FillView below.
            var hit = sqliteDContext.ayah.Where(s => s.surah_id == App.QuranSetting.SuraID && s.ayah_number == App.QuranSetting.AyahSelect).FirstOrDefault();
            var surahList = new SurahListUC();
            HomePage.ActivePage = HomePage.PageType.QuranOnePage;
            HomePage.frameBodyCode.Navigate(QuranViewPage);
            QuranViewPage.frameBodyXaml.Navigate(new QuranView1());
            surahList.FillView(hit);
            // Leaves room for a second page: with MoshafLastPage 604, PageID 604 becomes 603 and
            // the footer shows "603 - 604"; a PageID of 0 becomes 1.
            if (App.QuranSetting.PageID >= App.QuranSetting.MoshafLastPage)
            {
                App.QuranSetting.PageID--;
            }
            else if (App.QuranSetting.PageID < 1)
            {
                App.QuranSetting.PageID++;
            }
            DisplayForTwoPages(App.QuranSetting.PageID, App.QuranSetting.PageID + 1);
            QuranView.PlayerUCCode.Load();
            QuranView.PlayerUCCode.Visibility = Visibility.Collapsed;
            if (QuranView.btnOpenPlayerPanalCode.IsChecked != false)
            {
                QuranView.btnOpenPlayerPanalCode.IsChecked = false;
            }
            TabIcon1RadBtn.IsChecked = true;
            TabIcon3RadBtn.IsChecked = false;

            QuranView1.QuranViewUCCodeRight.BtnBackNext.Visibility = Visibility.Visible;
            QuranView1.QuranViewUCCodeLeft.BtnBackNext.Visibility = Visibility.Visible;
            QuranView1.QuranViewUCCodeRight.BtnBack.Visibility = Visibility.Collapsed;
            QuranView1.QuranViewUCCodeRight.BtnNext.Visibility = Visibility.Collapsed;
            QuranView1.QuranViewUCCodeLeft.BtnBack.Visibility = Visibility.Collapsed;
            QuranView1.QuranViewUCCodeLeft.BtnNext.Visibility = Visibility.Collapsed;
        }






        /// <summary>
        /// Unlike DisplayForTwoPages there is no null check, so a FooterUC must have been
        /// constructed first.
        /// </summary>
        public static void DisplayForOnePage(long pageId)
        {

            txtStaticBock.Text = pageId.ToString();
        }
        /// <summary>
        /// moshafTitle is a resource key; the label shows the localized string stored under it.
        /// </summary>
        public static void DisplayMoshafTitle(string moshafTitle)
        {

            txtStaticMoshafTitle.Text = Properties.Resources.ResourceManager.GetString(moshafTitle);
        }
        /// <summary>
        /// Writes a pair such as "5 - 6"; skipped while no footer has set txtStaticBock.
        /// </summary>
        public static void DisplayForTwoPages(long pageId1, long pageId2)
        {
            if (txtStaticBock != null)
            {
                txtStaticBock.Text = pageId1 + " - " + pageId2;
            }
        }




        /// <summary>
        /// Picking the current language does nothing. For a language FontService accepts, the user
        /// confirms: No restores the stored selection, Yes saves the choice, applies its culture
        /// and restarts the program. Otherwise the stored selection is restored.
        /// </summary>
        private void CmbLanguage_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // IsLoaded is false while the constructor's SelectLang sets the selection, so that
            // first selection skips the prompt.
            if (CmbLanguage != null && this.IsLoaded)
            {
                var hit = (CmbLanguage.SelectedItem as languages).short_name;
                var id = (CmbLanguage.SelectedItem as languages).languages_id;

                if (hit == App.AppSettings.LanguageName)
                {
                    return;
                }


                if (FontService.IsInstallAppFontsByLang(hit))
                {

                    // MessageBoxResult.No is the default button, so pressing Enter keeps the
                    // current language.
                    if (MessageBox.Show(Properties.Resources.choseLangauge, Properties.Resources.Langauge, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No) == MessageBoxResult.No)
                    {
                        // Puts back the language stored in the 'LangName' row; setting
                        // SelectedItem raises this handler again.
                        foreach (var item in CmbLanguage.Items)
                        {
                            if (Setting.setting_value == (item as languages).short_name)
                            {
                                CmbLanguage.SelectedItem = item;
                            }
                        }

                    }
                    else
                    {


                        App.AppSettings.LanguageName = hit;
                        // short_name must be a culture name; GetCultureInfo throws
                        // CultureNotFoundException otherwise.
                        var culture = CultureInfo.GetCultureInfo(hit);

                        LocalizeDictionary.Instance.SetCurrentThreadCulture = true;
                        LocalizeDictionary.Instance.Culture = culture;
                        Setting.setting_value = hit;
                        // type stores the language id, which SelectLang reads back into
                        // LanguageId.
                        Setting.type = id.ToString();
                        sqliteDContextUser.Update(Setting);
                        sqliteDContextUser.SaveChanges();

                        // Swaps .dll for .exe in the resource assembly's location, starts that
                        // file, waits a second, then shuts this instance down so the new culture
                        // takes effect in a fresh process.
                        Process.Start(Application.ResourceAssembly.Location.Replace(".dll", ".exe"));
                        Thread.Sleep(1000);
                        Application.Current.Shutdown();
                    }
                }
                else
                {
                    foreach (var item in CmbLanguage.Items)
                    {
                        if (Setting.setting_value == (item as languages).short_name)
                        {
                            CmbLanguage.SelectedItem = item;
                        }
                    }

                }
            }
            // Runs on every selection change, loaded or not: in LeftToRight resources the back and
            // forward icons are drawn right-to-left.
            if (Properties.Resources.FlowDirection == "LeftToRight")
            {
                ICoBack.FlowDirection = FlowDirection.RightToLeft;
                ICoFarward.FlowDirection = FlowDirection.RightToLeft;

            }
        }

        private void IconLang(object sender, MouseButtonEventArgs e)
        {
            CmbLanguage.IsDropDownOpen = true;
        }
        /// <summary>
        /// When opening the drawer, the left-side frame navigates to this footer's cached
        /// moshafsListUC unless a MoshafsListUC is already displayed there.
        /// </summary>
        private void RdbtnMoshafList_Click(object sender, RoutedEventArgs e)
        {

            if (HomePage.DrawerHostBodyCode.IsRightDrawerOpen)
            {
                HomePage.DrawerHostBodyCode.IsRightDrawerOpen = false;
            }
            else
            {
                HomePage.DrawerHostBodyCode.IsRightDrawerOpen = true;
                if (!(HomePage.frameLeftSideCode.Content is MoshafsListUC))
                {
                    HomePage.frameLeftSideCode.Navigate(moshafsListUC);
                }
            }
        }

        private void sldZoom_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // The cast to long truncates the slider value to a whole zoom step, e.g. 3.7 becomes
            // 3.
            App.QuranSetting.SliderZoom = (long)sldZoom.Value;
            ZoomQuranPage();
        }
        private void btnZoomDecrease_Click(object sender, RoutedEventArgs e)
        {
            // The buttons keep the step within 0 to 10: decrease stops once SliderZoom is below 1,
            // increase once it is above 9.
            if (App.QuranSetting.SliderZoom < 1)
            {
                return;

            }
            App.QuranSetting.SliderZoom--;
            // Assigning sldZoom.Value raises ValueChanged when the value changes, so the slider
            // handler applies the zoom as well.
            sldZoom.Value = App.QuranSetting.SliderZoom;
            ZoomQuranPage();
        }

        private void btnZoomIncrease_Click(object sender, RoutedEventArgs e)
        {
            if (App.QuranSetting.SliderZoom > 9)
            {
                return;
            }
            App.QuranSetting.SliderZoom++;
            sldZoom.Value = App.QuranSetting.SliderZoom;
            ZoomQuranPage();
        }

        /// <summary>
        /// Zoom is 100 plus 10 per step percent; width grows by 25 per step from
        /// App.QuranSetting.Width and height is reset to Hight. Example: step 3 gives Zoom 130,
        /// Width plus 75 and the label " 130 % ".
        /// </summary>
        public void ZoomQuranPage()
        {

            // The two-page panes are updated whenever the two-page radio button is checked,
            // whatever ActivePage is.
            if (TabIcon1RadBtn.IsChecked == true)
            {
                QuranView1.QuranViewUCCodeRight.flowDocumentScrollViewer.Zoom = 100 + (10 * App.QuranSetting.SliderZoom);
                QuranView1.QuranViewUCCodeRight.flowDocumentScrollViewer.Width = App.QuranSetting.Width + (25 * App.QuranSetting.SliderZoom);
                QuranView1.QuranViewUCCodeRight.flowDocumentScrollViewer.Height = App.QuranSetting.Hight;

                QuranView1.QuranViewUCCodeLeft.flowDocumentScrollViewer.Zoom = 100 + (10 * App.QuranSetting.SliderZoom);
                QuranView1.QuranViewUCCodeLeft.flowDocumentScrollViewer.Width = App.QuranSetting.Width + (25 * App.QuranSetting.SliderZoom);
                QuranView1.QuranViewUCCodeLeft.flowDocumentScrollViewer.Height = App.QuranSetting.Hight;
            }

            if (HomePage.ActivePage== HomePage.PageType.QuranListPage)
            {
                if (QuranView3.ItemsControlCodeQuranPage != null)
                {
                    foreach (QuranViewUC item in QuranView3.ItemsControlCodeQuranPage.Items)
                    {
                        // A step above 10 returns from the whole method, leaving the remaining
                        // panes and the percentage label unchanged.
                        if (App.QuranSetting.SliderZoom > 10)
                        {
                            return;
                        }
                        item.flowDocumentScrollViewer.Zoom = 100 + (10 * App.QuranSetting.SliderZoom);
                        item.flowDocumentScrollViewer.Width = App.QuranSetting.Width + (25 * App.QuranSetting.SliderZoom);
                        item.flowDocumentScrollViewer.Height = App.QuranSetting.Hight;
                    }
                }
            }
            // Tafseer and Tarjama panes are the QuranViewUC items in their QuranView3's LstBox.
            if (HomePage.ActivePage == HomePage.PageType.Tafseer )
            {
                if (TafseerOpenUCCode.QuranView3.LstBox != null)
                {
                    foreach (QuranViewUC item in TafseerOpenUCCode.QuranView3.LstBox.Items)
                    {
                        if (App.QuranSetting.SliderZoom > 10)
                        {
                            return;
                        }
                        item.flowDocumentScrollViewer.Zoom = 100 + (10 * App.QuranSetting.SliderZoom);
                        item.flowDocumentScrollViewer.Width = App.QuranSetting.Width + (25 * App.QuranSetting.SliderZoom);
                        item.flowDocumentScrollViewer.Height = App.QuranSetting.Hight;
                    }
                }
            }

            if (HomePage.ActivePage == HomePage.PageType.Tarjama)
            {
                if (TarjamaOpenUCCode.QuranView3.LstBox != null)
                {
                    foreach (QuranViewUC item in TarjamaOpenUCCode.QuranView3.LstBox.Items)
                    {
                        if (App.QuranSetting.SliderZoom > 10)
                        {
                            return;
                        }
                        item.flowDocumentScrollViewer.Zoom = 100 + (10 * App.QuranSetting.SliderZoom);
                        item.flowDocumentScrollViewer.Width = App.QuranSetting.Width + (25 * App.QuranSetting.SliderZoom);
                        item.flowDocumentScrollViewer.Height = App.QuranSetting.Hight;
                    }
                }
            }
            txtZoomSize.Text = " " + (100 + (10 * App.QuranSetting.SliderZoom)) + " % ";

        }

        private void CmbLanguage_KeyTipAccessed(object sender, KeyTipAccessedEventArgs e)
        {
            CmbLanguage.IsDropDownOpen = true;
        }

        /// <summary>
        /// Invokes the button through its automation peer's Invoke pattern, which raises Click so
        /// the normal click handler runs; the Next, Back and zoom key tips below do the same.
        /// </summary>
        private void RdbtnMoshafList_KeyTipAccessed(object sender, KeyTipAccessedEventArgs e)
        {
            (new ButtonAutomationPeer(RdbtnMoshafList).GetPattern(PatternInterface.Invoke) as System.Windows.Automation.Provider.IInvokeProvider).Invoke();
        }

        private void BtnNext_KeyTipAccessed(object sender, KeyTipAccessedEventArgs e)
        {
            (new ButtonAutomationPeer(BtnNext).GetPattern(PatternInterface.Invoke) as System.Windows.Automation.Provider.IInvokeProvider).Invoke();
        }

        private void BtnBack_KeyTipAccessed(object sender, KeyTipAccessedEventArgs e)
        {
            (new ButtonAutomationPeer(BtnBack).GetPattern(PatternInterface.Invoke) as System.Windows.Automation.Provider.IInvokeProvider).Invoke();
        }

        /// <summary>
        /// The view-switch key tips call the switch methods directly instead of checking the radio
        /// buttons.
        /// </summary>
        private void TabIcon3RadBtn_KeyTipAccessed(object sender, KeyTipAccessedEventArgs e)
        {
            Tab3IconOpration();
        }

        private void TabIcon1RadBtn_KeyTipAccessed(object sender, KeyTipAccessedEventArgs e)
        {
            TabIconOpration();
        }

        private void btnZoomDecrease_KeyTipAccessed(object sender, KeyTipAccessedEventArgs e)
        {
            (new ButtonAutomationPeer(btnZoomDecrease).GetPattern(PatternInterface.Invoke) as System.Windows.Automation.Provider.IInvokeProvider).Invoke();
        }
        private void btnZoomIncrease_KeyTipAccessed(object sender, KeyTipAccessedEventArgs e)
        {
            (new ButtonAutomationPeer(btnZoomIncrease).GetPattern(PatternInterface.Invoke) as System.Windows.Automation.Provider.IInvokeProvider).Invoke();
        }
    }
}
