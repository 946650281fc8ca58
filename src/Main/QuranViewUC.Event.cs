
/*
 * Handles the ayah context-menu and button events of the Quran page view, and converts stored mark
 * coordinates into on-screen rectangles. GetRect scales a marker or highlight from the page-image
 * coordinate space to the displayed pixel size. The click handlers read the current position from
 * App.QuranSetting and query the main Quran database through sqliteDContext and the user database
 * through SqliteDContextServiceUser. They write favourites and page marks, hand notes and
 * recordings to dialogs, and then redraw the affected ayah with HighliteAya or HighliteAyaImag.
 * Page marks and recording redraws go to the right or left half of the two-page view by page
 * parity: odd pages on the right, even pages on the left. The recording dialogs report their
 * result through static fields on RecordPupUpUC, which the handlers reset to "none" after reading.
 */
using MaterialDesignThemes.Wpf;

using Microsoft.EntityFrameworkCore;

using QuranWindows.Sqlite.DataModel;
using QuranWindows.Sqlite.Engine;
using QuranWindows.Sqlite.UserEngine;
using QuranWindows.UserControls.Dialog;
using QuranWindows.Views;
using QuranWindows.Views.Home;
using QuranWindows.Views.Popup;

using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Media;

namespace QuranWindows.UserControls.Main
{
    /// <summary>
    /// Interaction logic for QuranViewUC.xaml
    /// </summary>
    public partial class QuranViewUC : UserControl, INotifyPropertyChanged
    {
        #region DrawHighlights
        /// <summary>
        /// Returns the displayed rectangle for a marker or highlight. Both axes are scaled by the
        /// same factor, pixelWidth / page_width, because dividing by ppDFinalHeight cancels
        /// pixelHeight from the Y terms. Example: pixelWidth 500, pixelHeight 800 and page_width
        /// 1000 give ppDFinalHeight 1600, and marks (100, 200) and (300, 400) become corners (50,
        /// 100) and (150, 200).
        /// </summary>
        private Rect GetRect(object item, double pixelWidth, double pixelHeight, string type = "")
        {
            markerRectangles markerRectangles = item as markerRectangles;
            // A highlights row is copied into a markerRectangles so both kinds go through one
            // scaling path. A highlight page_width of zero or less falls back to the configured
            // page width.
            highlights highlights = item as highlights;
            if (highlights != null)
            {
                markerRectangles = new markerRectangles()
                {
                    id = highlights.id,
                    page_id = highlights.page_id,
                    sura_id = highlights.sura_id,
                    aya_id = highlights.aya_id,
                    markX1 = highlights.hX1,
                    markY1 = highlights.hY1,
                    markX2 = highlights.hX2,
                    markY2 = highlights.hY2,
                    page_width = highlights.page_width > 0 ? highlights.page_width : (decimal)App.QuranSetting.PageWidth,
                    moshaf_id = highlights.moshaf_id,
                    type = highlights.type
                };
            }
            if (markerRectangles == null)
            {
                return new Rect(new Point((double)highlights.hX1, (double)highlights.hY1),
                       new Point((double)highlights.hX2, (double)highlights.hY2));
            }
            // Widths under 10 are replaced by the configured page width. When item was passed in
            // as a markerRectangles, this overwrites page_width on the caller's own object,
            // because the as cast keeps the same reference.
            if (markerRectangles.page_width < 10)
            {
                markerRectangles.page_width = (decimal)App.QuranSetting.PageWidth;
            }
            double _posX, _posY, _width, _height;
            // Page height expressed in page_width units, keeping the displayed aspect ratio; for
            // 500 x 800 pixels and page_width 1000 it is 1600.
            double ppDFinalHeight = pixelHeight * (double)markerRectangles.page_width /
                                                  (double)pixelWidth;
            var rev = pixelWidth * (double)markerRectangles.markX1 / (double)markerRectangles.page_width;
            _posY = pixelHeight * (double)markerRectangles.markY1 / ppDFinalHeight;
            _posX = (double)rev;
            _width = pixelWidth * (double)markerRectangles.markX2 / (double)markerRectangles.page_width;
            _height = (pixelHeight * (double)markerRectangles.markY2 / ppDFinalHeight);
            // Rect(Point, Point) spans two corners, so markX2 and markY2 are scaled as far-corner
            // coordinates, not as a width and height.
            return new Rect(new Point(_posX, _posY), new Point(_width, _height));
        }
        #endregion

        #region EventHandler
        /// <summary>
        /// Sets the single page mark (user_fasil) for the current mushaf from one of the mark
        /// toggle buttons. Existing marks for this mushaf are deleted first, so unchecking a button
        /// leaves no mark and checking one replaces the old mark. The page comes from the list view
        /// (QuranView3), or for the two-page view (QuranView1) from the current PageID and the side
        /// that was clicked.
        /// </summary>
        private void RdbtnMuMarkOnPage_Click(object sender, RoutedEventArgs e)
        {
            if (popup.IsOpen)
            {
                popup.IsOpen = false;
            }
            ToggleButton chk = sender as ToggleButton;
            // The click time in ticks is stored on the button, so in the two-page view the more
            // recently clicked side has the larger Tag and wins the comparison below. A Tag of "0"
            // marks a button as cleared.
            chk.Tag = DateTime.Now.Ticks;
            using var fasilContext = new SqliteDContextServiceUser();
            var savedFasil = fasilContext.user_fasil.Where(f => f.mashaf_id == App.QuranSetting.MoshafID).ToList();
            // The removal is saved before anything else, so the early returns further down still
            // leave the mushaf with no mark.
            fasilContext.user_fasil.RemoveRange(savedFasil);
            fasilContext.SaveChanges();
            user_fasil userFasil = new user_fasil();
            userFasil.mashaf_id = App.QuranSetting.MoshafID;
            if (QuranView3.ItemsControlCodeQuranPage != null)
            {
                // In the list view only the clicked button can stay checked; every other page's
                // button is unchecked and its Tag reset to "0", so at most one page is marked.
                foreach (QuranViewUC item in QuranView3.ItemsControlCodeQuranPage.Items)
                {
                    if (item.RdbtnMuMarkOnPage == chk)
                    {
                        if ((item.RdbtnMuMarkOnPage.IsChecked ?? false) && item.RdbtnMuMarkOnPage.Tag.ToString() != "0")
                        {
                            userFasil.page_id = item.PageID;
                        }
                        else
                        {
                            item.RdbtnMuMarkOnPage.IsChecked = false;
                            item.RdbtnMuMarkOnPage.Tag = "0";
                        }
                    }
                    else
                    {
                        item.RdbtnMuMarkOnPage.IsChecked = false;
                        item.RdbtnMuMarkOnPage.Tag = "0";
                    }
                }
            }
            // The two-page branch runs only for QuranView1's side buttons; if neither side has a
            // Tag other than "0", nothing is added.
            if (sender == QuranView1.QuranViewUCCodeRight.RdbtnMuMarkOnPage ||
                sender == QuranView1.QuranViewUCCodeLeft.RdbtnMuMarkOnPage)
            {
                if (QuranView1.QuranViewUCCodeRight.RdbtnMuMarkOnPage.Tag.ToString() != "0" ||
                    QuranView1.QuranViewUCCodeLeft.RdbtnMuMarkOnPage.Tag.ToString() != "0")
                {
                    // Both sides unchecked means the user cleared the mark. The old rows are
                    // already gone, so the method stops without adding one.
                    if (QuranView1.QuranViewUCCodeRight.RdbtnMuMarkOnPage.IsChecked == false &&
                        QuranView1.QuranViewUCCodeLeft.RdbtnMuMarkOnPage.IsChecked == false)
                    {
                        return;
                    }
                    // The side with the larger tick stamp, the latest click, becomes the checked
                    // one. When the stamps are equal, the left side wins.
                    if (long.Parse(QuranView1.QuranViewUCCodeRight.RdbtnMuMarkOnPage.Tag.ToString()) >
                        long.Parse(QuranView1.QuranViewUCCodeLeft.RdbtnMuMarkOnPage.Tag.ToString()))
                    {
                        QuranView1.QuranViewUCCodeRight.RdbtnMuMarkOnPage.IsChecked = true;
                        QuranView1.QuranViewUCCodeLeft.RdbtnMuMarkOnPage.IsChecked = false;
                    }
                    else
                    {
                        QuranView1.QuranViewUCCodeRight.RdbtnMuMarkOnPage.IsChecked = false;
                        QuranView1.QuranViewUCCodeLeft.RdbtnMuMarkOnPage.IsChecked = true;
                    }

                    if ((QuranView1.QuranViewUCCodeRight.RdbtnMuMarkOnPage.IsChecked ?? false))
                    {
                        // The right page is the odd page of the spread, so an even current PageID
                        // is moved back one, for example 6 becomes 5.
                        userFasil.page_id = App.QuranSetting.PageID % 2 == 0 ? App.QuranSetting.PageID - 1 : App.QuranSetting.PageID;
                    }
                    else if ((QuranView1.QuranViewUCCodeLeft.RdbtnMuMarkOnPage.IsChecked ?? false))
                    {
                        // The left page is the even page of the spread, so an odd current PageID
                        // is moved forward one; for example, 5 becomes 6.
                        if (App.QuranSetting.PageID % 2 != 0)
                        {
                            userFasil.page_id = App.QuranSetting.PageID + 1;
                        }
                        else
                        {
                            userFasil.page_id = App.QuranSetting.PageID;
                        }
                    }
                }
                else
                {
                    return;
                }
            }
            // page_id stays 0 when no button ended up checked in either view, and then no new mark
            // is written.
            if(userFasil.page_id == 0) { return; }
            userFasil.ayah_number = App.QuranSetting.AyaID;
            userFasil.surah_id = App.QuranSetting.SuraID;
            // The ayah and sura set just above are replaced by the first ayah row returned for the
            // marked page in the main database, so the mark points at that page rather than at the
            // current position.
            var firstAyah = sqliteDContext.ayah.Where(s => s.page_id == userFasil.page_id).FirstOrDefault();
            userFasil.ayah_number = firstAyah.ayah_number;
            userFasil.surah_id = firstAyah.surah_id;
            // The insert uses the same context that deleted the old rows; the using declaration
            // disposes it when the method returns.
            fasilContext.user_fasil.Add(userFasil);
            fasilContext.SaveChanges();
        }
        /// <summary>
        /// Adds the selected ayah (AyahSelect within SuraID) to the favourites. Mushaf ids up to 4
        /// resolve the ayah from the main ayah table, and ids from 11 up resolve it from the user
        /// database's highlights table. Ids 5 to 10 take neither branch, so nothing happens.
        /// </summary>
        private void MuAddToFavor_Click(object sender, RoutedEventArgs e)
        {
            user_favorites user_Favorites = new user_favorites();
            using SqliteDContextServiceUser sqliteDContextUser = new SqliteDContextServiceUser();
            if (App.QuranSetting.MoshafID <= 4)
            {
                var ayasPage = sqliteDContext.ayah.Where(x => x.ayah_number == App.QuranSetting.AyahSelect && x.surah_id == App.QuranSetting.SuraID).FirstOrDefault();
                var recordUserFavorite = sqliteDContextUser.user_favorites.Where(a => a.favorite_ayah_id == ayasPage.ayah_number &&
                a.favorite_sura_id == ayasPage.surah_id && a.Rawaya_id == App.QuranSetting.RewayID).FirstOrDefault();
                // A favourite counts as a duplicate when ayah, sura and riwaya match, whatever the
                // mushaf, so the same ayah is added only once per riwaya.
                if (recordUserFavorite != null)
                {
                    System.Windows.MessageBox.Show(QuranWindows.Properties.Resources.AyahAddBeforFavor + " ... (" + QuranWindows.Properties.Resources.AyahMain +
                    " " + recordUserFavorite.favorite_ayah_id.ToString() + ")", QuranWindows.Properties.Resources.AddAyahToFovrite, MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }
                // ayah_madina holds the ayah's page in the current mushaf. When it has no row, the
                // page from the ayah table is used.
                var ayahmadina = sqliteDContext.ayah_madina.Where(g => g.ayah_number == ayasPage.ayah_number && g.surah_id == ayasPage.surah_id && g.Masahef_id == App.QuranSetting.MoshafID).FirstOrDefault();
                user_Favorites.favorite_ayah_id = ayasPage.ayah_number;
                user_Favorites.favorite_sura_id = ayasPage.surah_id;
                user_Favorites.favorite_mushaf_id = App.QuranSetting.MoshafID;
                user_Favorites.favorite_page_id = ayahmadina != null ? ayahmadina.page_id : ayasPage.page_id;
                user_Favorites.Rawaya_id = App.QuranSetting.RewayID;
                sqliteDContextUser.user_favorites.Update(user_Favorites);
                sqliteDContextUser.SaveChanges();
                // The new favourite is drawn on the page at once, before the confirmation box
                // appears.
                HighliteAya(new ayah() { ayah_number = user_Favorites.favorite_ayah_id, surah_id = user_Favorites.favorite_sura_id, page_id = user_Favorites.favorite_page_id }, user_Favorites);
                System.Windows.MessageBox.Show(QuranWindows.Properties.Resources.DoneAddAyahToFavor + " ... (" + QuranWindows.Properties.Resources.AyahMain +
                " " + user_Favorites.favorite_ayah_id.ToString() + ")", QuranWindows.Properties.Resources.AddAyahToFovrite, MessageBoxButton.OK, MessageBoxImage.Information);
            }
            else if (App.QuranSetting.MoshafID >= 11)
            {
                // In these mushafs the ayah and its page come from the highlights row stored for
                // this mushaf, so the saved page is that mushaf's own page.
                var ayasPage = sqliteDContextUser.highlights.Where(x => x.aya_id == App.QuranSetting.AyahSelect && x.moshaf_id == App.QuranSetting.MoshafID && x.sura_id == App.QuranSetting.SuraID).FirstOrDefault();
                var recordUserFavorite = sqliteDContextUser.user_favorites.Where(a => a.favorite_ayah_id == ayasPage.aya_id &&
                a.favorite_sura_id == ayasPage.sura_id && a.Rawaya_id == App.QuranSetting.RewayID).FirstOrDefault();
                if (recordUserFavorite != null)
                {
                    System.Windows.MessageBox.Show(QuranWindows.Properties.Resources.AyahAddBeforFavor + " ... (" + QuranWindows.Properties.Resources.AyahMain +
                    " " + recordUserFavorite.favorite_ayah_id.ToString() + ")", QuranWindows.Properties.Resources.AddAyahToFovrite, MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }
                user_Favorites.favorite_ayah_id = ayasPage.aya_id;
                user_Favorites.favorite_sura_id = ayasPage.sura_id;
                user_Favorites.favorite_mushaf_id = App.QuranSetting.MoshafID;
                user_Favorites.favorite_page_id = ayasPage.page_id;
                user_Favorites.Rawaya_id = App.QuranSetting.RewayID;
                sqliteDContextUser.user_favorites.Update(user_Favorites);
                sqliteDContextUser.SaveChanges();
                // HighliteAyaImag draws this branch's favourite, in the same way HighliteAya does
                // for the lower mushaf ids.
                HighliteAyaImag(new highlights() { aya_id = user_Favorites.favorite_ayah_id, sura_id = user_Favorites.favorite_sura_id, page_id = user_Favorites.favorite_page_id, moshaf_id = user_Favorites.favorite_mushaf_id }, user_Favorites);
                System.Windows.MessageBox.Show(QuranWindows.Properties.Resources.DoneAddAyahToFavor + " ... (" + QuranWindows.Properties.Resources.AyahMain +
                    " " + user_Favorites.favorite_ayah_id.ToString() + ")", QuranWindows.Properties.Resources.AddAyahToFovrite, MessageBoxButton.OK, MessageBoxImage.Information);

            }
        }
        /// <summary>
        /// Opens the error-report window for the current ayah, sura and page; CheckISErrorORCallUs
        /// is set to 2 before the window is created. The title bar uses the theme's PrimaryDark
        /// colour, and ShowDialog blocks until the window closes.
        /// </summary>
        private void MuErrorPage_Click(object sender, RoutedEventArgs e)
        {
            if (popup.IsOpen)
            {
                popup.IsOpen = false;
            }
            ContactUs.CheckISErrorORCallUs = 2;
            var paletteHelper = new PaletteHelper();
            ITheme theme = paletteHelper.GetTheme();
            var formManager = new SettingsPopupWindow("SendError",ayahObj: new ayah() { ayah_number=App.QuranSetting.AyaID , surah_id = App.QuranSetting.SuraID , page_id = App.QuranSetting.PageID}) {Width  = 750 , Height = 650 ,WindowTitleBrush = (SolidColorBrush)new BrushConverter().ConvertFrom(theme.PrimaryDark.Color.ToString())};
            formManager.ShowDialog();
        }
        /// <summary>
        /// Prepares a note for the selected ayah and opens CommentDialog with it, using the same
        /// two mushaf branches and duplicate rule as MuAddToFavor_Click. Here a duplicate raises a
        /// warning. The note is not saved by this method; the ayah is highlighted only when the
        /// dialog reports IsCommentAdded.
        /// </summary>
        private void MuAddComment_Click(object sender, RoutedEventArgs e)
        {
            if (popup.IsOpen)
            {
                popup.IsOpen = false;
            }
            user_notes user_Notes = new user_notes();
            using SqliteDContextServiceUser sqliteDContextUser = new SqliteDContextServiceUser();
            if (App.QuranSetting.MoshafID <= 4)
            {
                var ayasPage = sqliteDContext.ayah.Where(x => x.ayah_number == App.QuranSetting.AyahSelect && x.surah_id == App.QuranSetting.SuraID).FirstOrDefault();
                var recordUserNotes = sqliteDContextUser.user_notes.Where(a => a.notes_ayah_id == ayasPage.ayah_number &&
                a.notes_sura_id == ayasPage.surah_id && a.Rawaya_id == App.QuranSetting.RewayID).FirstOrDefault();
                if (recordUserNotes != null)
                {
                    System.Windows.MessageBox.Show(QuranWindows.Properties.Resources.AddCommentKhatera + " ... (" + QuranWindows.Properties.Resources.AyahMain +
                     " " + recordUserNotes.notes_ayah_id.ToString() + ")", QuranWindows.Properties.Resources.Repate, MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }
                var ayahmadina = sqliteDContext.ayah_madina.Where(g => g.ayah_number == ayasPage.ayah_number && g.surah_id == ayasPage.surah_id && g.Masahef_id == App.QuranSetting.MoshafID).FirstOrDefault();
                user_Notes.notes_ayah_id = ayasPage.ayah_number;
                user_Notes.notes_sura_id = ayasPage.surah_id;
                user_Notes.notes_mushaf_id = App.QuranSetting.MoshafID;
                user_Notes.notes_page_id = ayahmadina == null ? ayasPage.page_id : ayahmadina.page_id;
                // IsInMushaf is set to 1 for every note started from this view.
                user_Notes.IsInMushaf = 1;
                user_Notes.Rawaya_id = App.QuranSetting.RewayID;
                var paletteHelper = new PaletteHelper();
                ITheme theme = paletteHelper.GetTheme();
                CommentDialog comment = new CommentDialog(user_Notes) { WindowTitleBrush = (SolidColorBrush)new BrushConverter().ConvertFrom(theme.PrimaryDark.Color.ToString()) };
                comment.ShowDialog();
                // If the dialog closes without adding a comment, the ayah is left unhighlighted.
                if (comment.IsCommentAdded)
                {
                    HighliteAya(new ayah() { ayah_number = user_Notes.notes_ayah_id, surah_id = user_Notes.notes_sura_id, page_id = user_Notes.notes_page_id }, user_Notes);
                }
            }
            else if (App.QuranSetting.MoshafID >= 11)
            {
                var ayasPage = sqliteDContextUser.highlights.Where(x => x.aya_id == App.QuranSetting.AyahSelect && x.moshaf_id == App.QuranSetting.MoshafID && x.sura_id == App.QuranSetting.SuraID).FirstOrDefault();
                var recordUserNotes = sqliteDContextUser.user_notes.Where(a => a.notes_ayah_id == ayasPage.aya_id &&
                a.notes_sura_id == ayasPage.sura_id && a.Rawaya_id == App.QuranSetting.RewayID).FirstOrDefault();
                if (recordUserNotes != null)
                {
                    System.Windows.MessageBox.Show(QuranWindows.Properties.Resources.AddCommentKhatera + " ... (" + QuranWindows.Properties.Resources.AyahMain +
                     " " + recordUserNotes.notes_ayah_id.ToString() + ")", QuranWindows.Properties.Resources.Repate, MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }
                user_Notes.notes_ayah_id = ayasPage.aya_id;
                user_Notes.notes_sura_id = ayasPage.sura_id;
                user_Notes.notes_mushaf_id = App.QuranSetting.MoshafID;
                user_Notes.notes_page_id = ayasPage.page_id;
                user_Notes.IsInMushaf = 1;
                user_Notes.Rawaya_id = App.QuranSetting.RewayID;
                var paletteHelper = new PaletteHelper();
                ITheme theme = paletteHelper.GetTheme();
                CommentDialog comment = new CommentDialog(user_Notes) { WindowTitleBrush = (SolidColorBrush)new BrushConverter().ConvertFrom(theme.PrimaryDark.Color.ToString()) };
                comment.ShowDialog();
                if (comment.IsCommentAdded)
                {
                    HighliteAyaImag(new highlights() { aya_id = user_Notes.notes_ayah_id, sura_id = user_Notes.notes_sura_id, page_id = user_Notes.notes_page_id, moshaf_id = user_Notes.notes_mushaf_id }, user_Notes);
                }
            }
        }
        /// <summary>
        /// Opens the recording dialog for the selected ayah. When a recording already exists for
        /// this ayah, sura and riwaya, the user must answer Yes (No is the default) before the
        /// dialog opens. Both paths then run the same steps.
        /// </summary>
        private void MuAddRecoding_Click(object sender, RoutedEventArgs e)
        {
            if (popup.IsOpen)
            {
                popup.IsOpen = false;
            }
            // This lookup uses the sqliteDContextUser field, not a context created in this method.
            var userSave = sqliteDContextUser.user_saves.Where(c => c.save_ayah_id == App.QuranSetting.AyahSelect &&
            c.save_sura_id == App.QuranSetting.SuraID && c.Rawaya_id == App.QuranSetting.RewayID).FirstOrDefault();
            if (userSave != null)
            {
                var answer = System.Windows.MessageBox.Show(QuranWindows.Properties.Resources.HaveRecordbefore, QuranWindows.Properties.Resources.RepateMyRecord, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No);
                if (answer == MessageBoxResult.No)
                {
                    return;
                }
                MUOneAyahDark_Click(null, null);
                // An empty user_saves is passed to the dialog, and its fields are read back after
                // ShowDialog returns to draw or clear the highlight.
                user_saves userSaves = new user_saves();
                // HearFirst is set to 2 before recording and to 1 before playback in
                // BtnPlayRec_Click.
                RecordPupUpUC.HearFirst = 2;
                var paletteHelper = new PaletteHelper();
                ITheme theme = paletteHelper.GetTheme();
                var formManager = new SettingsPopupWindow("videoPlayerWindow", saves: userSaves) { Width = 500, Height = 380, WindowTitleBrush = (SolidColorBrush)new BrushConverter().ConvertFrom(theme.PrimaryDark.Color.ToString()) };
                formManager.ShowDialog();
                // IsRecordAdded is compared with "add" and "delete" once the dialog closes; "add"
                // draws the recording's highlight on this view.
                if (RecordPupUpUC.IsRecordAdded == "add")
                {
                    HighliteAya(new ayah()
                    { ayah_number = userSaves.save_ayah_id, masahef_id = userSaves.save_mushaf_id, surah_id = userSaves.save_sura_id, page_id = userSaves.save_page_id, rewaya_id = userSaves.Rawaya_id }, userSaves);
                }
                else if (RecordPupUpUC.IsRecordAdded == "delete" && HomePage.ActivePage == HomePage.PageType.QuranOnePage)
                {
                    // After a delete in one-page mode, the matching half of QuranView1 redraws
                    // with the last argument true. Odd pages go to the right half and even pages
                    // to the left; for example, page 7 goes to the right.
                    if (userSaves.save_page_id % 2 != 0)
                    {
                        QuranView1.QuranViewUCCodeRight.HighliteAya(new ayah() { ayah_number = userSaves.save_ayah_id, page_id = userSaves.save_page_id, surah_id = userSaves.save_sura_id }, userSaves, true);
                    }
                    else
                    {
                        QuranView1.QuranViewUCCodeLeft.HighliteAya(new ayah() { ayah_number = userSaves.save_ayah_id, page_id = userSaves.save_page_id, surah_id = userSaves.save_sura_id }, userSaves, true);
                    }
                }
                // Reset so the next dialog does not act on this result.
                RecordPupUpUC.IsRecordAdded = "none";
                return;
            }
            // With no earlier recording, the same sequence runs without asking.
            MUOneAyahDark_Click(null, null);
            user_saves userSave1 = new user_saves();
            RecordPupUpUC.HearFirst = 2;
            var paletteHelper1 = new PaletteHelper();
            ITheme theme1 = paletteHelper1.GetTheme();
            var formManager1 = new SettingsPopupWindow("videoPlayerWindow", saves: userSave1) { Width = 500, Height = 380, WindowTitleBrush = (SolidColorBrush)new BrushConverter().ConvertFrom(theme1.PrimaryDark.Color.ToString()) };
            formManager1.ShowDialog();
            if (RecordPupUpUC.IsRecordAdded == "add")
            {
                HighliteAya(new ayah()
                { ayah_number = userSave1.save_ayah_id, masahef_id = userSave1.save_mushaf_id, surah_id = userSave1.save_sura_id, page_id = userSave1.save_page_id, rewaya_id = userSave1.Rawaya_id }, userSave1);
            }
            else if (RecordPupUpUC.IsRecordAdded == "delete" && HomePage.ActivePage == HomePage.PageType.QuranOnePage)
            {
                if (userSave1.save_page_id % 2 != 0)
                {
                    QuranView1.QuranViewUCCodeRight.HighliteAya(new ayah() { ayah_number = userSave1.save_ayah_id, page_id = userSave1.save_page_id, surah_id = userSave1.save_sura_id }, userSave1, true);
                }
                else
                {
                    QuranView1.QuranViewUCCodeLeft.HighliteAya(new ayah() { ayah_number = userSave1.save_ayah_id, page_id = userSave1.save_page_id, surah_id = userSave1.save_sura_id }, userSave1, true);
                }
            }
            RecordPupUpUC.IsRecordAdded = "none";
        }
        #endregion
        /// <summary>
        /// When the context menu opens with an empty selection in the flow document, the
        /// mouse-capture handler is reused, with null event args.
        /// </summary>
        private void HandlerForCMO(object sender, ContextMenuEventArgs e)
        {
            if (popup.IsOpen)
            {
                popup.IsOpen = false;
            }
            TextPointer start = flowDocumentScrollViewer.Selection.Start;
            TextPointer end = flowDocumentScrollViewer.Selection.End;
            TextRange tr = new TextRange(start, end);
            if (tr.Text == "")
            {
                flowDocumentScrollViewer_GotMouseCapture(sender, null);
            }
        }
        /// <summary>
        /// Plays an existing recording, taking the user_saves row from the clicked button's
        /// DataContext. Only a "delete" result in one-page mode triggers a redraw, using the same
        /// odd-right, even-left rule as MuAddRecoding_Click. Any other result only resets the flag.
        /// </summary>
        private void BtnPlayRec_Click(object sender, RoutedEventArgs e)
        {
            if (popup.IsOpen)
            {
                popup.IsOpen = false;
            }
            RecordPupUpUC.HearFirst = 1;
            user_saves user_Saves = (sender as Button).DataContext as user_saves;
            var paletteHelper = new PaletteHelper();
            ITheme theme = paletteHelper.GetTheme();
            var formManager = new SettingsPopupWindow("videoPlayerWindow", saves: user_Saves) { Width = 500, Height = 350, WindowTitleBrush = (SolidColorBrush)new BrushConverter().ConvertFrom(theme.PrimaryDark.Color.ToString()) };
            formManager.ShowDialog();
            if (RecordPupUpUC.IsRecordAdded == "delete" && HomePage.ActivePage == HomePage.PageType.QuranOnePage)
            {
                if (user_Saves.save_page_id % 2 != 0)
                {
                    QuranView1.QuranViewUCCodeRight.HighliteAya(new ayah() { ayah_number = user_Saves.save_ayah_id, page_id = user_Saves.save_page_id, surah_id = user_Saves.save_sura_id }, user_Saves, true);
                }
                else
                {
                    QuranView1.QuranViewUCCodeLeft.HighliteAya(new ayah() { ayah_number = user_Saves.save_ayah_id, page_id = user_Saves.save_page_id, surah_id = user_Saves.save_sura_id }, user_Saves, true);
                }
            }
            RecordPupUpUC.IsRecordAdded = "none";
        }
    }
}
