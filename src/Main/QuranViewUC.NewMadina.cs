/*
 * Builds one page of the Madinah mushaf as a single centered WPF Paragraph and, when the page has
 * text, appends it to the flow document viewer's document. LoadNewMadinaMoshaf reads the page's
 * ayah_madina rows for one moshaf, plus the user's favorites, notes and saves for the page in the
 * current riwaya, and walks the rows in query order. Text rows become word runs in a page-specific
 * glyph font, with a separator run whenever line_number changes; surah titles become image-backed
 * grids and basmala rows a fixed glyph run. Each time the ayah number changes, the previous ayah's
 * last glyph is split off and that ayah's markers are appended. Finally the distinct surahs on the
 * page are passed to LoadPageInfo.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using QuranWindows.Sqlite.DataModel;
using QuranWindows.Sqlite.UserEngine;
using QuranWindows.Helpers;
using QuranWindows.Sqlite.Engine;
using static QuranWindows.Helpers.GeneralSetting;

namespace QuranWindows.UserControls.Main
{
    /// <summary>
    /// Interaction logic for QuranViewUC.xaml
    /// </summary>
    public partial class QuranViewUC : UserControl, INotifyPropertyChanged
    {
        #region Madinah NewMadina Moshaf
        /// <summary>
        /// Adds a new block to flowDocumentScrollViewer.Document without clearing what is already
        /// there. moshafId filters the ayah rows, while the bookmark lookup uses
        /// App.QuranSetting.MoshafID instead.
        /// </summary>
        public void LoadNewMadinaMoshaf(long pageNumber, long moshafId)
        {

            // Page 0 returns before anything is touched, so viewer size, header fonts and the
            // bookmark button keep their previous state.
            if (pageNumber == 0)
                return;

            flowDocumentScrollViewer.Width = App.QuranSetting.Width;
            flowDocumentScrollViewer.Height = App.QuranSetting.Hight;
            // bufferHeight becomes the paragraph line height and bufferWidth the glyph font size.
            // Pages 1 and 2 use larger fractions: with a height of 900 they get 81 instead of 60,
            // and with a width of 600 they get 35 instead of 30.
            var bufferHeight = (pageNumber == 1 || pageNumber == 2) ? (int)(App.QuranSetting.Hight/11) : (int)(App.QuranSetting.Hight / 15);
            var bufferWidth = (pageNumber == 1 || pageNumber == 2) ? (int)(App.QuranSetting.Width / 17): (int)(App.QuranSetting.Width / 20);
            // Header font size tracks the width, e.g. width 600 gives 30 - 4 = 26.
            txtSurah.FontSize = txtPart.FontSize = txtHizb.FontSize = txtPageNumber.FontSize = (int)(App.QuranSetting.Width / 20) - 4;
            // Loaded once per page and filtered by riwaya; entries are removed from these lists as
            // they are attached, so each shows up at most once.
            var ListFav = sqliteDContextUser.user_favorites.Where(x => x.favorite_page_id == pageNumber && x.Rawaya_id == App.QuranSetting.RewayID).ToList();
            var ListNotes = sqliteDContextUser.user_notes.Where(x => x.notes_page_id == pageNumber && x.Rawaya_id == App.QuranSetting.RewayID).ToList();
            var ListRecords = sqliteDContextUser.user_saves.Where(x => x.save_page_id == pageNumber && x.Rawaya_id == App.QuranSetting.RewayID).ToList();
            var BookMarkForPage = sqliteDContextUser.user_fasil.Where(x => x.page_id == pageNumber && x.mashaf_id == App.QuranSetting.MoshafID).FirstOrDefault();
            // The page number is padded to three digits: page 5 gives ".#QCF2005", page 45
            // ".#QCF2045", page 207 ".#QCF2207". Every page therefore has its own font.
            string fontName = ".#QCF2001";
            if (pageNumber < 10)
            {
                fontName = ".#QCF200" + pageNumber;
            }

            else if (pageNumber < 100)
            {
                fontName = ".#QCF20" + pageNumber;
            }
            else
            {
                fontName = ".#QCF2" + pageNumber;
            }
            // The family is resolved from the NewMadina font folder in the application resources,
            // with the name selecting the font inside it.
            System.Windows.Media.FontFamily pageFont = new System.Windows.Media.FontFamily(new Uri("pack://application:,,,/QuranWindows;component/Styles/Fonts/ar/NewMadina/"), fontName);
            NewMadinaFont = pageFont;


            // The bookmark radio button mirrors whether a user_fasil row exists for this page and
            // moshaf.
            if (BookMarkForPage != null)
            {
                RdbtnMuMarkOnPage.IsChecked = true;
            }
            else
            {
                RdbtnMuMarkOnPage.IsChecked = false;
            }

            Paragraph paragraph = new Paragraph();

            // Rows are handled in the order this query returns them; the line and ayah bookkeeping
            // below compares each row only with the one before it.
            var pageDataList = sqliteDContext.ayah_madina.Where(a => a.page_id == pageNumber && a.Masahef_id == moshafId).ToList();
            // Holds the text of the current line. Non-empty means a text line has started, which
            // decides whether a new line gets a separator and whether the paragraph is added at
            // the end.
            string sumTextLine = "";
            long lineNumber = 0;
            // Both start at 0, so the first row with a non-zero ayah_number opens the first ayah,
            // while rows whose ayah_number is 0 do not trigger the ayah-change block.
            long ayahNumber = 0;
            // These hold the markers of the ayah being laid out; they are emitted only when the
            // next ayah begins (or after the loop), so markers follow the ayah's final glyph.
            List<user_favorites> currentAyahFav = new List<user_favorites>();
            List<user_notes> currentAyahNotes = new List<user_notes>();
            List<user_saves> currentAyahRecords = new List<user_saves>();
            foreach (ayah_madina item in pageDataList)
            {
                // Compares only ayah_number with the previous row, not the surah.
                if (ayahNumber != item.ayah_number)
                {
                    if (item.Type == (int)ayah_madina_type.text || item.Type == (int)ayah_madina_type.sura_title)
                    {
                        // At the start of each new ayah of Type 1, or of a surah title, the
                        // previous ayah's final character is split into its own left-to-right run
                        // tagged "number".
                        // SkipLast(1) skips the 0.01-size spacer that follows every word, so the
                        // word before it is what gets split. The new run keeps that word's font,
                        // size and DataContext.
                        if (paragraph.Inlines.SkipLast(1).LastOrDefault() is Run lastRun && !string.IsNullOrEmpty(lastRun.Text.Trim()))
                        {
                            var dataContext = lastRun.DataContext;
                            var font = lastRun.FontFamily;
                            var fontSize = lastRun.FontSize;
                            var number = "";
                            // Example: a last run "ABC" leaves "AB" behind and produces a number
                            // run "C"; a one-character run is moved whole, leaving an empty run.
                            if (lastRun.Text.Length == 1)
                            {
                                number = lastRun.Text;
                            }
                            else
                            {
                                number = lastRun.Text.Remove(0, lastRun.Text.Length - 1);
                            }
                            lastRun.Text = lastRun.Text.Remove(lastRun.Text.Length - 1);
                            paragraph.Inlines.Add(new Run(number) { FontFamily = font, FlowDirection = FlowDirection.LeftToRight, FontSize = fontSize, DataContext = dataContext, Tag = "number" });
                        }

                    }
                    // Markers for the ayah just finished are created with the new row as their
                    // data. Only the first matching entry is drawn, but every matching entry is
                    // removed from the page list.
                    if (currentAyahFav is not null && currentAyahFav.Count > 0)
                    {
                        paragraph.Inlines.Add(AddFavorit(item, currentAyahFav[0]));

                        foreach (user_favorites favorite in currentAyahFav)
                        {
                            ListFav.Remove(favorite);
                        }
                        currentAyahFav = null;
                    }
                    if (currentAyahNotes is not null && currentAyahNotes.Count > 0)
                    {
                        paragraph.Inlines.Add(AddNote(item, currentAyahNotes[0]));
                        foreach (user_notes note in currentAyahNotes)
                        {
                            ListNotes.Remove(note);
                        }
                    }
                    if (currentAyahRecords is not null && currentAyahRecords.Count > 0)
                    {
                        paragraph.Inlines.Add(AddRecorder(item, currentAyahRecords[0]));
                        foreach (user_saves record in currentAyahRecords)
                        {
                            ListRecords.Remove(record);
                        }
                        currentAyahRecords = null;
                    }
                    // Collects the pending markers for the ayah that starts here, matched on ayah
                    // number and surah.
                    currentAyahFav = ListFav.Where(x => x.favorite_ayah_id == item.ayah_number && x.favorite_sura_id == item.surah_id && x.Rawaya_id== App.QuranSetting.RewayID).ToList();

                    currentAyahNotes = ListNotes.Where(x => x.notes_ayah_id == item.ayah_number && x.notes_sura_id == item.surah_id && x.Rawaya_id == App.QuranSetting.RewayID).ToList();
                    currentAyahRecords = ListRecords.Where(x => x.save_ayah_id == item.ayah_number && x.save_sura_id == item.surah_id && x.Rawaya_id == App.QuranSetting.RewayID).ToList();
                    ayahNumber = item.ayah_number;
                }
                // A title row can also have passed through the ayah-change block above, so the
                // previous ayah is closed before the title is drawn.
                if (item.Type == (int)ayah_madina_type.sura_title)
                {
                    ImageBrush titleImageBrush = new ImageBrush();
                    var titleImage = new Image();
                    titleImage.Source = new BitmapImage(new Uri("pack://application:,,,/QuranWindows;component/assets/SurahTitle-Light.png"));
                    titleImageBrush.ImageSource = titleImage.Source;
                    var titleGrid = new Grid();
                    titleGrid.Background = titleImageBrush;
                    // Pages 1 and 2 get a taller banner: with a height of 900 that is about 64
                    // instead of about 39. The width leaves a 25-unit margin.
                    titleGrid.Height = (pageNumber == 1 || pageNumber == 2 ) ?  App.QuranSetting.Hight / 14 : App.QuranSetting.Hight / 23;
                    titleGrid.Width = App.QuranSetting.Width - 25;
                    titleGrid.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                    titleGrid.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                    // The title text has one glyph character stripped before it is drawn in
                    // QuranTitlesFont, sized 2 or 5 below bufferWidth.
                    titleGrid.Children.Add(new TextBlock()
                    {
                        Text = item.Text.Replace("ﮌ", ""),
                        LineStackingStrategy = LineStackingStrategy.BlockLineHeight,
                        VerticalAlignment = System.Windows.VerticalAlignment.Center,
                        HorizontalAlignment = System.Windows.HorizontalAlignment.Center,
                        FontFamily = QuranTitlesFont,
                        FontSize = (pageNumber == 1 || pageNumber == 2 )   ? bufferWidth - 2 : bufferWidth-5
                    });
                    paragraph.Inlines.Add(titleGrid);
                    // Alignment and foreground apply to the whole paragraph, not only to this
                    // title.
                    paragraph.TextAlignment = TextAlignment.Center;
                    paragraph.Foreground = new SolidColorBrush(Colors.Black);
                }
                if (item.Type == (int)ayah_madina_type.besmellah)
                {
                    // The basmala is always drawn in page 1's font. Its glyph string ends with the
                    // same \v character that the text path inserts between lines.
                    System.Windows.Media.FontFamily besmellahFont = new System.Windows.Media.FontFamily(new Uri("pack://application:,,,/QuranWindows;component/Styles/Fonts/ar/NewMadina/"), ".#QCF2001");
                    paragraph.Inlines.Add(new Run("ﱁ ﱂ ﱃ ﱄ\v") { FontFamily = besmellahFont, FontSize = bufferWidth });
                    paragraph.TextAlignment = TextAlignment.Center;
                    // Clearing the line text means the next text row adds no extra separator,
                    // since the basmala run already ends with one.
                    sumTextLine = "";
                }
                if (item.Type == (int)ayah_madina_type.text)
                {
                    // A row on the same line as the previous one appends its words with no
                    // separator.
                    if (lineNumber == item.line_number)
                    {
                        sumTextLine += item.Text;
                        string[] words = item.Text.Trim().Split(' ');
                        
                        foreach (string word in words)
                        {
                            if (word != " ")
                            {

                                // When the page font name is ".#QCF2207", i.e. page 207, one
                                // specific glyph is preceded by a space run at size 18.1.
                                if (word == "ﱓ" && pageFont.Source == ".#QCF2207")
                                {

                                    paragraph.Inlines.Add(new Run(" ") { FontSize = 18.1, DataContext = item });
                                }
                                paragraph.Inlines.Add(new Run(word) { FontFamily = pageFont, FontSize = bufferWidth, DataContext = item });
                                // The 0.01-size space after each word gives a wrap point without a
                                // visible gap; the SkipLast(1) lookups that find the last word
                                // rely on this spacer being last.
                                paragraph.Inlines.Add(new Run(" ") { FontSize = 0.01, DataContext = item });
                            }
                        }

                    }
                    else
                    {
                        // A separator run is inserted only once a text line has begun, so the
                        // page's first line and the line after a basmala get none.
                        if (!string.IsNullOrEmpty(sumTextLine))
                        {
                            paragraph.Inlines.Add(new Run("\v") { FontSize = 0.01, DataContext = item });
                        }
                        string[] words = item.Text.Trim().Split(' ');
                        foreach (string word in words)
                        {
                            if (word != " ")
                            {
                                paragraph.Inlines.Add(new Run(word) { FontFamily = pageFont, FontSize = bufferWidth, DataContext = item });
                                paragraph.Inlines.Add(new Run(" ") { FontSize = 0.01, DataContext = item });
                            }
                        }
                        // Starts tracking the new line, so following rows with the same
                        // line_number join it.
                        sumTextLine = "";
                        lineNumber = item.line_number;
                        sumTextLine += item.Text;
                    }
                }
            }
            // Closes the page's final ayah the same way the loop closes earlier ones. This check
            // skips only an empty text, without trimming. If the inline before the last one is not
            // a Run, the cast yields null and nothing is split.
            Run lastRunEnd = paragraph.Inlines.SkipLast(1).LastOrDefault() as Run;
            if (lastRunEnd is not null && !string.IsNullOrEmpty(lastRunEnd.Text))
            {
                var dataContext = lastRunEnd.DataContext;
                var font = lastRunEnd.FontFamily;
                var fontSize = lastRunEnd.FontSize;
                var number = "";
                if (lastRunEnd.Text.Length == 1)
                {
                    number = lastRunEnd.Text;
                }
                else
                {
                    number = lastRunEnd.Text.Remove(0, lastRunEnd.Text.Length - 1);
                }
                lastRunEnd.Text = lastRunEnd.Text.Remove(lastRunEnd.Text.Length - 1);
                paragraph.Inlines.Add(new Run(number) { FontFamily = font, FlowDirection = FlowDirection.LeftToRight, FontSize = fontSize, DataContext = dataContext, Tag = "number" });

            }
            // The final ayah's markers and the paragraph itself are added only if a text line was
            // started after the last basmala. Markers use the page's last row as their data.
            if (!string.IsNullOrEmpty(sumTextLine))
            {
                if (currentAyahFav is not null && currentAyahFav.Count > 0)
                {
                    paragraph.Inlines.Add(AddFavorit(pageDataList.LastOrDefault(), currentAyahFav[0]));
                    foreach (user_favorites favorite in currentAyahFav)
                    {
                        ListFav.Remove(favorite);
                    }
                    currentAyahFav = null;
                }
                if (currentAyahNotes is not null && currentAyahNotes.Count > 0)
                {
                    paragraph.Inlines.Add(AddNote(pageDataList.LastOrDefault(), currentAyahNotes[0]));
                    foreach (user_notes note in currentAyahNotes)
                    {
                        ListNotes.Remove(note);
                    }
                    currentAyahNotes = null;
                }
                if (currentAyahRecords is not null && currentAyahRecords.Count > 0)
                {
                    paragraph.Inlines.Add(AddRecorder(pageDataList.LastOrDefault(), currentAyahRecords[0]));
                    foreach (user_saves record in currentAyahRecords)
                    {
                        ListRecords.Remove(record);
                    }
                    currentAyahRecords = null;
                }
                paragraph.TextAlignment = TextAlignment.Center;
                // BlockLineHeight with a fixed LineHeight gives every line the same height,
                // bufferHeight, whatever the glyph metrics.
                paragraph.LineStackingStrategy = LineStackingStrategy.BlockLineHeight;
                paragraph.LineHeight = bufferHeight;
                flowDocumentScrollViewer.Document.Blocks.Add(paragraph);
            }

            // Builds one ayah per distinct surah on the page, taken from the first row seen for
            // that surah. Ayah number 0 becomes 1, and rows with surah_id 0 or below are never
            // added.
            if (pageDataList.Count > 0)
            {
                List<ayah> Suras = new List<ayah> { };
                foreach (ayah_madina item in pageDataList)
                {
                    ayah p = new ayah()
                    {
                        ayah_number = item.ayah_number,
                        surah_id = item.surah_id,
                    };
                    if (Suras.Where(x => x.surah_id == item.surah_id).ToList().Count == 0)
                    {
                        if (p.ayah_number == 0)
                            p.ayah_number = 1;
                        if (p.surah_id > 0)
                            Suras.Add(p);
                    }
                }
                // LoadPageInfo receives the surahs in the order they first appear on the page.
                LoadPageInfo(Suras);
            }

        }



        #endregion


    }



}
