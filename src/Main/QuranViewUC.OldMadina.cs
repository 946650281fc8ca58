/*
 * Renders one page of the Old Madina mushaf into the control's flow document viewer. The viewer
 * and text are sized from App.QuranSetting, and the user's favorites, notes and saved recordings
 * for the page and current reading are loaded. A zero-padded per-page font is picked, then the
 * page's ayah_madina rows are walked in query order: surah titles become image-backed grids, the
 * basmala becomes a fixed run, and text rows become runs with breaks wherever the line number
 * changes. A verse's user markers are written after its number glyph once the next verse begins,
 * and once more after the last row. The first verse of each surah on the page is then passed to
 * LoadPageInfo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using QuranWindows.Sqlite.Engine;
using QuranWindows.Sqlite.UserEngine;
using QuranWindows.Helpers;
using QuranWindows.Sqlite.DataModel;
using System.Net;

namespace QuranWindows.UserControls.Main
{
    /// <summary>
    /// Interaction logic for QuranViewUC.xaml
    /// </summary>
    public partial class QuranViewUC : UserControl
    {
        /// <summary>
        /// Page 0 returns at once with nothing drawn. The finished paragraph is appended to the
        /// viewer's existing Document, and nothing in this method removes blocks already there.
        /// </summary>
        private void LoadOldMadinaMoshaf(long pageNumber, long moshafId)
        {
            if (pageNumber == 0)
                return;

            flowDocumentScrollViewer.Width = App.QuranSetting.Width;
            flowDocumentScrollViewer.Height = App.QuranSetting.Hight;
            // Pages 1 and 2 get taller lines and larger text than the rest. For example, with
            // Hight 900 and Width 600, page 1 gets a line height of 75 and a font size of 40,
            // while page 50 gets (int)(900/15.5) = 58 and (int)(600/18) = 33.
            int LineHeight = (pageNumber == 1 || pageNumber == 2) ? (int)(App.QuranSetting.Hight / 12) : (int)(App.QuranSetting.Hight / 15.5);
            int FontSizeText = (pageNumber == 1 || pageNumber == 2) ? (int)(App.QuranSetting.Width / 15) : (int)(App.QuranSetting.Width / 18);

            // The header labels share one size derived from the width, for example (int)(600/20) -
            // 4 = 26.
            txtPageNumber.FontSize = txtHizb.FontSize = (int)(App.QuranSetting.Width / 20) - 4;
            txtPart.FontSize = txtSurah.FontSize = txtPageNumber.FontSize;

            // These lists are filtered by page and reading. Entries are removed from them as their
            // markers are written, so the same entry cannot produce a second marker later on the
            // page.
            var ListFav = sqliteDContextUser.user_favorites.Where(x => x.favorite_page_id == pageNumber && x.Rawaya_id == App.QuranSetting.RewayID).ToList();
            var ListNotes = sqliteDContextUser.user_notes.Where(x => x.notes_page_id == pageNumber && x.Rawaya_id == App.QuranSetting.RewayID).ToList();
            var ListRecords = sqliteDContextUser.user_saves.Where(x => x.save_page_id == pageNumber && x.Rawaya_id == App.QuranSetting.RewayID).ToList();

            // The option is checked when any user_fasil row exists for this page. The match uses
            // the MoshafID setting, not the moshafId parameter.
            if (sqliteDContextUser.user_fasil.Where(x => x.page_id == pageNumber && x.mashaf_id == App.QuranSetting.MoshafID).FirstOrDefault() != null)
            {
                RdbtnMuMarkOnPage.IsChecked = true;
            }
            else
            {
                RdbtnMuMarkOnPage.IsChecked = false;
            }
            // The font name pads the page number to three digits: page 7 gives ".#QCF_P007", page
            // 45 gives ".#QCF_P045" and page 123 gives ".#QCF_P123".
            string fontname = ".#QCF_P001";
            if (pageNumber < 10)
            {
                fontname = ".#QCF_P00" + pageNumber;
            }
            else if (pageNumber < 100)
            {
                fontname = ".#QCF_P0" + pageNumber;
            }
            else
            {
                fontname = ".#QCF_P" + pageNumber;
            }
            #region OldMadina
            // The font is resolved from the OldMadina folder in the application's resources using
            // that per-page name, so each page's glyph codes are drawn with that page's own font.
            FontFamily OldMadinafont = new FontFamily(new Uri("pack://application:,,,/QuranWindows;component/Styles/Fonts/ar/OldMadina/"), fontname);
            Paragraph paragraph = new Paragraph();
            var pageDataList = sqliteDContext.ayah_madina.Where(a => a.page_id == pageNumber && a.Masahef_id == moshafId).ToList();
            // sumTextLine holds the text of the line being built. When it is empty, the next new
            // line gets no break in front of it. Whether it holds text at the end decides if the
            // paragraph is added at all. currentLine starting at 0 means the first text row
            // normally opens a new line.
            string sumTextLine = "";
            long currentLine = 0;
            long ayah_number = 0;

            // These hold the user entries for the verse currently being written. They stay pending
            // until a row with a different ayah number arrives, and are then emitted after that
            // verse's number glyph.
            List<user_favorites> currentAyahFav = new List<user_favorites>();
            List<user_notes> currentAyahNotes = new List<user_notes>();
            List<user_saves> currentAyahRecords = new List<user_saves>();
            foreach (var item in pageDataList)
            {
                // This block runs only when the ayah number changes from the previous row. Rows
                // that belong to the same verse skip it and are only rendered.
                if (ayah_number != item.ayah_number)
                {
                    // Only a text row or a title row splits off the number glyph. A basmala row
                    // leaves the previous run as it is.
                    if (item.Type == (int)ayah_madina_type.text || item.Type == (int)ayah_madina_type.sura_title)
                    {
                        // When a text row or a surah title starts, the last character of the
                        // previous verse's final run is its number glyph. It is split into its own
                        // left-to-right run tagged "number", which keeps its font, size and
                        // DataContext. For example, a run "abc7" becomes
                        // "abc" followed by "7". A one-character run moves whole and leaves an
                        // empty run behind.
                        var Lastinline = paragraph.Inlines.LastOrDefault() as Run;
                        if (Lastinline != null)
                        {
                            if (!string.IsNullOrEmpty(Lastinline.Text))
                            {
                                var DataContext = Lastinline.DataContext;
                                var LstFontFamily = Lastinline.FontFamily;
                                var fontsize = Lastinline.FontSize;
                                string ayanumber = "";
                                if (Lastinline.Text.Length == 1)
                                {
                                    ayanumber = Lastinline.Text;
                                }
                                else
                                {
                                    ayanumber = Lastinline.Text.Remove(0, Lastinline.Text.Length - 1);//Last number
                                }
                                Lastinline.Text = Lastinline.Text.Remove(Lastinline.Text.Length - 1);

                                paragraph.Inlines.Add(new Run(ayanumber)
                                {
                                    FontFamily = LstFontFamily,
                                    FlowDirection = FlowDirection.LeftToRight,
                                    FontSize = fontsize,
                                    DataContext = DataContext,
                                    Tag = "number"
                                });
                            }
                        }
                    }
                    // A single marker is built from the row that starts the next verse and the
                    // first pending entry. Every pending entry is then removed from ListFav, so
                    // duplicate favorites for one verse still give one marker. The same pattern
                    // follows for notes and records.
                    if (currentAyahFav != null && currentAyahFav.Count > 0)
                    {
                        paragraph.Inlines.Add(AddFavorit(item, currentAyahFav[0]));
                        foreach (var fav in currentAyahFav)
                        {
                            ListFav.Remove(fav);
                        }
                        currentAyahFav = null;
                    }
                    if (currentAyahNotes != null && currentAyahNotes.Count > 0)
                    {
                        paragraph.Inlines.Add(AddNote(item, currentAyahNotes[0]));
                        foreach (var note in currentAyahNotes)
                        {
                            ListNotes.Remove(note);
                        }
                        currentAyahNotes = null;
                    }
                    if (currentAyahRecords != null && currentAyahRecords.Count > 0)
                    {
                        paragraph.Inlines.Add(AddRecorder(item, currentAyahRecords[0]));
                        foreach (var record in currentAyahRecords)
                        {
                            ListRecords.Remove(record);
                        }
                        currentAyahRecords = null;
                    }
                    // Pending entries are recomputed for the verse now starting, matched by ayah
                    // number and surah id within the page's lists.
                    currentAyahFav = ListFav.Where(x => x.favorite_ayah_id == item.ayah_number && x.favorite_sura_id == item.surah_id && x.Rawaya_id == App.QuranSetting.RewayID).ToList();
                    currentAyahNotes = ListNotes.Where(x => x.notes_ayah_id == item.ayah_number && x.notes_sura_id == item.surah_id && x.Rawaya_id == App.QuranSetting.RewayID).ToList();
                    currentAyahRecords = ListRecords.Where(x => x.save_ayah_id == item.ayah_number && x.save_sura_id == item.surah_id && x.Rawaya_id == App.QuranSetting.RewayID).ToList();


                    ayah_number = item.ayah_number;
                }
                // The text is HTML-decoded in place on the row object, before any run or title
                // uses it.
                item.Text = WebUtility.HtmlDecode(item.Text);
                if (item.Type == (int)ayah_madina_type.sura_title)
                {
                    // The title background fills a grid that is 25 units narrower than the page.
                    // Its height is Hight/14 on pages 1 and 2, otherwise Hight/22; with Hight 900
                    // that is about 64.3 or 40.9.
                    ImageBrush imageBrush = new ImageBrush();
                    Image image = new Image();
                    image.Source = new BitmapImage(new Uri("pack://application:,,,/QuranWindows;component/assets/SurahTitle-Light.png"));
                    imageBrush.ImageSource = image.Source;
                    Grid grid = new Grid()
                    {
                        Background = imageBrush,
                        Height = (pageNumber == 1 || pageNumber == 2) ? App.QuranSetting.Hight / 14 : App.QuranSetting.Hight / 22,
                        Width = App.QuranSetting.Width - 25,
                        VerticalAlignment = VerticalAlignment.Center,
                        HorizontalAlignment = HorizontalAlignment.Right
                    };

                    // One specific character is removed from the title text before display.
                    // Outside pages 1 and 2 the title uses 0.6 of the text size, for example 33 ×
                    // 0.6 = 19.8.
                    grid.Children.Add(new TextBlock()
                    {
                        Text = item.Text.Replace("ﮌ", ""),
                        LineStackingStrategy = LineStackingStrategy.BlockLineHeight,
                        VerticalAlignment = VerticalAlignment.Center,
                        HorizontalAlignment = HorizontalAlignment.Center,
                        FontFamily = GeneralSetting.QuranTitlesFont,
                        FontSize = (pageNumber == 1 || pageNumber == 2) ? FontSizeText : FontSizeText * 0.6
                    });

                    paragraph.Inlines.Add(grid);
                    // Alignment and foreground are paragraph-wide, so they affect every run on the
                    // page, not only the title.
                    paragraph.TextAlignment = TextAlignment.Center;
                    paragraph.Foreground = new SolidColorBrush(Colors.Black);
                }
                if (item.Type == (int)ayah_madina_type.besmellah)
                {
                    // The basmala is a fixed glyph string in a NewMadina font and ends with the
                    // same "\v" that separates text lines. Clearing sumTextLine stops the next
                    // text line from adding a second break.
                    FontFamily NewMedinaFont = new FontFamily(new Uri("pack://application:,,,/QuranWindows;component/Styles/Fonts/ar/NewMadina/"), ".#QCF2001");
                    paragraph.Inlines.Add(new Run("ﱁ ﱂ ﱃ ﱄ\v")
                    {
                        FontFamily = NewMedinaFont,
                        FontSize = (pageNumber == 1 || pageNumber == 2) ? FontSizeText - 5 : FontSizeText
                    });
                    paragraph.TextAlignment = TextAlignment.Center;
                    sumTextLine = "";
                }
                else if (item.Type == (int)ayah_madina_type.text)
                {
                    // A row on the same line number as the previous text row is appended directly,
                    // with no separator.
                    if (currentLine == item.line_number)
                    {
                        sumTextLine += item.Text;
                        paragraph.Inlines.Add(new Run(item.Text)
                        {
                            FontFamily = OldMadinafont,
                            FontSize = FontSizeText,
                            DataContext = item
                        });
                    }
                    else
                    {
                        // A new line gets a tiny "\v" break run only when text has been collected
                        // since the page start or the last basmala.
                        if (!string.IsNullOrEmpty(sumTextLine))
                            paragraph.Inlines.Add(new Run("\v")
                            {
                                FontSize = .01,
                                DataContext = item
                            });
                        // The row that opens a new line records its line number and restarts the
                        // line text.
                        paragraph.Inlines.Add(new Run(item.Text)
                        {
                            FontFamily = OldMadinafont,

                            FontSize = FontSizeText,
                            DataContext = item
                        });
                        sumTextLine = "";
                        currentLine = item.line_number;
                        sumTextLine = item.Text;
                    }
                }
            }
            // The page's final verse has no following row to trigger the number split, so the
            // split is repeated here on the last inline. If that inline is a title grid rather
            // than a Run, the cast gives null and nothing is split.
            var Lastline = paragraph.Inlines.LastOrDefault() as Run;
            if (Lastline != null)
            {
                if (!string.IsNullOrEmpty(Lastline.Text))
                {
                    var DataContext = Lastline.DataContext;
                    var LstFontFamily = Lastline.FontFamily;
                    var fontsize = Lastline.FontSize;
                    string ayanumber = "";
                    if (Lastline.Text.Length == 1)
                    {
                        ayanumber = Lastline.Text;
                    }
                    else
                    {
                        ayanumber = Lastline.Text.Remove(0, Lastline.Text.Length - 1);//Last number
                    }
                    Lastline.Text = Lastline.Text.Remove(Lastline.Text.Length - 1);
                    paragraph.Inlines.Add(new Run(ayanumber)
                    {
                        FontFamily = LstFontFamily,
                        FontSize = fontsize,
                        FlowDirection = FlowDirection.LeftToRight,
                        DataContext = DataContext,
                        Tag = "number"
                    });
                }
            }

            // Markers still pending belong to the page's last verse and are anchored to the last
            // row. Entries can only be pending if the loop ran, so that row exists.
            if (currentAyahFav != null && currentAyahFav.Count > 0)
            {
                paragraph.Inlines.Add(AddFavorit(pageDataList.LastOrDefault(), currentAyahFav[0]));
                foreach (var fav in currentAyahFav)
                {
                    ListFav.Remove(fav);
                }
                currentAyahFav = null;
            }
            if (currentAyahNotes != null && currentAyahNotes.Count > 0)
            {
                paragraph.Inlines.Add(AddNote(pageDataList.LastOrDefault(), currentAyahNotes[0]));
                foreach (var note in currentAyahNotes)
                {
                    ListNotes.Remove(note);
                }
                currentAyahNotes = null;
            }
            if (currentAyahRecords != null && currentAyahRecords.Count > 0)
            {
                paragraph.Inlines.Add(AddRecorder(pageDataList.LastOrDefault(), currentAyahRecords[0]));
                foreach (var record in currentAyahRecords)
                {
                    ListRecords.Remove(record);
                }
                currentAyahRecords = null;
            }
            // The paragraph is added only when a text row came after the last basmala. Otherwise
            // the built inlines are not shown.
            if (!string.IsNullOrEmpty(sumTextLine))
            {
                paragraph.TextAlignment = TextAlignment.Center;
                paragraph.LineStackingStrategy = LineStackingStrategy.BlockLineHeight;
                // BlockLineHeight with the computed LineHeight gives every line the same height
                // regardless of glyph size.
                paragraph.LineHeight = LineHeight;
                flowDocumentScrollViewer.Document.Blocks.Add(paragraph);
            }

            // Page info is loaded only when the page returned rows.
            if (pageDataList.Count > 0)
            {
                List<ayah> pageVerses = new List<ayah>();
                foreach (var item in pageDataList)
                {
                    var verse = new ayah { ayah_number = item.ayah_number, surah_id = item.surah_id };
                    // Only the first row seen for each surah is kept. Its ayah number 0 is
                    // recorded as 1, and rows whose surah id is not positive are skipped.
                    if (pageVerses.Where(x => x.surah_id == item.surah_id).ToList().Count == 0)
                    {
                        if (verse.ayah_number == 0)
                            verse.ayah_number = 1;
                        if (verse.surah_id > 0)
                            pageVerses.Add(verse);
                    }
                }
                LoadPageInfo(pageVerses);
            }
            #endregion
        }
    }
}
