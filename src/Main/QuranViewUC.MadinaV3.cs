/*
 * Renders one page of the Madina mushaf (v3 layout) into the flow document viewer as a single
 * centred paragraph, then reports which surahs the page covers. It first loads the user's
 * favorites, notes and saves for the page and current riwaya, and sets the fasil radio button from
 * whether a fasil row exists. It then walks the page's ayah_madina rows in order, adding surah
 * title banners, bismillah runs and glyph runs that are grouped by line_number. When the ayah
 * number changes, the walk finishes the previous ayah by splitting off a "number" run and adding
 * its pending favorite, note and save icons. The variables aya, currentLine, tempString and the
 * three pending lists carry this state from one row to the next, and the same finishing step runs
 * once more after the loop for the page's last ayah.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using QuranWindows.Helpers;
using QuranWindows.Sqlite.DataModel;
using QuranWindows.Sqlite.Engine;
using QuranWindows.Sqlite.UserEngine;

namespace QuranWindows.UserControls.Main;

public partial class QuranViewUC
{
    /// <summary>
    /// Page 0 returns before any layout or query is done. The moshafId argument filters only the
    /// glyph rows; the fasil lookup uses App.QuranSetting.MoshafID instead.
    /// </summary>
    private void LoadMadinaMoshafV3(long pageNumber, long moshafId)
    {
        if (pageNumber == 0)
        {
            return;
        }

        flowDocumentScrollViewer.Width = App.QuranSetting.Width;
        flowDocumentScrollViewer.Height = App.QuranSetting.Hight;
        // Pages 1 and 2 are sized for 11 lines instead of 15, with a larger font. For example, a
        // height of 990 gives a line height of 90 on those pages and 66 elsewhere, and a width of
        // 418 gives font sizes of 22 and 19.
        var LineHeight = (pageNumber == 1 || pageNumber == 2) ? App.QuranSetting.Hight / 11 : App.QuranSetting.Hight / 15;
        var fontSize = (pageNumber == 1 || pageNumber == 2) ? App.QuranSetting.Width / 19 : App.QuranSetting.Width / 22;
        List<TextBlock> textBlocks = new List<TextBlock>();

        textBlocks.Add(txtSurah);
        textBlocks.Add(txtPart);
        // Header text uses the same size everywhere: a width of 600 gives 600/20 - 4 = 26.
        txtPageNumber.FontSize = App.QuranSetting.Width / 20 - 4;
        txtHizb.FontSize = App.QuranSetting.Width / 20 - 4;
        textBlocks.ForEach(x => x.FontSize = App.QuranSetting.Width / 20 - 4);
        using SqliteDContextServiceUser sqliteDContextUser = new SqliteDContextServiceUser();
        // These three lists are per-page pools. Each mark is removed from its pool once it has
        // produced an icon, so a later ayah cannot pick it up again.
        var favoriteAyahPage = sqliteDContextUser.user_favorites.Where(
            x => x.favorite_page_id == pageNumber && x.Rawaya_id == App.QuranSetting.RewayID).ToList();
        var notesAyahPage = sqliteDContextUser.user_notes.Where(
            x => x.notes_page_id == pageNumber && x.Rawaya_id == App.QuranSetting.RewayID).ToList();
        var recordAyahPage = sqliteDContextUser.user_saves.Where(
            x => x.save_page_id == pageNumber && x.Rawaya_id == App.QuranSetting.RewayID).ToList();

        // Any fasil row for this page and moshaf checks the radio button; otherwise it is cleared.
        var fasil = sqliteDContextUser.user_fasil.Where(x => x.page_id == pageNumber && x.mashaf_id == App.QuranSetting.MoshafID).FirstOrDefault();
        if (fasil != null)
        {
            RdbtnMuMarkOnPage.IsChecked = true;
        }
        else
        {
            RdbtnMuMarkOnPage.IsChecked = false;
        }
        // The loops below depend on the query's row order: a line is grouped by consecutive equal
        // line_number values, and an ayah is grouped by consecutive equal ayah_number values.
        var ayah_madinas = sqliteDContext.ayah_madina.Where(a => a.page_id == pageNumber && a.Masahef_id == moshafId).ToList();
        var fontName = "";
        // Every row overwrites fontName, so the last row's font is used for the whole page.
        foreach (var item in ayah_madinas)
        {
            fontName = item.fontName;
        }
        var fontFamily = new FontFamily(new Uri("pack://application:,,,/QuranWindows;component/Styles/Fonts/v3/"), $".#{fontName}");

        Paragraph paragraph = new Paragraph();
        var tempString = "";
        long currentLine = 0;
        // This holds the ayah number of the previous row. Because it starts at 0, a first row
        // whose ayah_number is 0 skips the boundary block.
        long aya = 0;
        var favoriteAyah = new List<user_favorites>();
        var notesAyah = new List<user_notes>();
        var recordAyah = new List<user_saves>();
        foreach (var item in ayah_madinas)
        {
            // A change in ayah number finishes the previous ayah before anything for the incoming
            // row is added to the paragraph.
            if (aya != item.ayah_number)
            {
                //ايقونات الوقوف
                if(item.Type == (int)ayah_madina_type.text || item.Type == (int)ayah_madina_type.sura_title)
                {
                    // When a text row or a surah title starts, the first character of the last
                    // Type 1 run is split off into its own run tagged "number". The remaining text
                    // stays in the original run, which keeps the split-off glyph as the final
                    // inline.
                    var Inline = paragraph.Inlines.LastOrDefault() as Run;
                    // For example, a last run "XYZ" becomes "YZ" followed by a new run "X". A
                    // one-character run is left empty, and its character moves to the new run.
                    if (Inline != null && !String.IsNullOrEmpty(Inline.Text))
                    {
                        var dc = Inline.DataContext;
                        var ff = Inline.FontFamily;
                        double fs = Inline.FontSize;
                        var txtA = "";
                        if(Inline.Text.Length == 1)
                        {
                            txtA = Inline.Text;
                        }
                        else
                        {
                            txtA = Inline.Text.Remove(1);
                        }
                        // A title row, or an incoming ayah 1, begins a new surah. The line break
                        // ends the previous surah's last line before its title banner.
                        if (item.Type == (int)ayah_madina_type.sura_title || item.ayah_number == 1)
                        {
                            txtA += "\u000b";
                        }
                        Inline.Text = Inline.Text.Remove(0, 1);
                             // The split-off run copies the font, size and DataContext of its
                             // source, so it still maps to the same row.
                             paragraph.Inlines.Add(new Run(txtA) { FontFamily = ff, FlowDirection = FlowDirection.LeftToRight, FontSize = fs, DataContext = dc,Tag = "number" });
                    }
                }
                // ايقونة المفضلة
                if (favoriteAyah != null && favoriteAyah.Count > 0)
                {
                    paragraph.Inlines.Add(AddFavorit(item, favoriteAyah[0]));
                    foreach (var fa in favoriteAyah)
                    {
                        favoriteAyahPage.Remove(fa);
                    }
                    favoriteAyah = null;
                }
                // ايقونة الملاحظات
                if (notesAyah != null && notesAyah.Count > 0)
                {
                    paragraph.Inlines.Add(AddNote(item, notesAyah[0]));
                    foreach (var na in notesAyah)
                    {
                        notesAyahPage.Remove(na);
                    }
                    notesAyah = null;
                }
                // ايقونة حفظ
                if (recordAyah != null && recordAyah.Count > 0)
                {
                    paragraph.Inlines.Add(AddRecorder(item, recordAyah[0]));
                    foreach (var ra in recordAyah)
                    {
                        recordAyahPage.Remove(ra);
                    }
                    recordAyah = null;
                }
                // The pending lists are refilled with the marks for the incoming ayah and surah.
                // They are consumed at the next ayah change or after the loop.
                favoriteAyah = favoriteAyahPage.Where(x =>
                                x.favorite_ayah_id == item.ayah_number &&
                                x.favorite_sura_id == item.surah_id &&
                                 x.Rawaya_id == App.QuranSetting.RewayID
                                ).ToList();
                notesAyah = notesAyahPage.Where(x => 
                                x.notes_ayah_id == item.ayah_number &&
                                x.notes_sura_id == item.surah_id &&
                                x.Rawaya_id == App.QuranSetting.RewayID
                                ).ToList();
                recordAyah = recordAyahPage.Where(x =>
                                x.save_ayah_id == item.ayah_number &&
                                x.save_sura_id == item.surah_id &&
                                x.Rawaya_id == App.QuranSetting.RewayID
                                ).ToList();
                aya = item.ayah_number;
            }

            // HTML entities are decoded in place on the row object before its text is used.
            item.Text = WebUtility.HtmlDecode(item.Text);
            // The banner is 70 units narrower than the page. With a height of 990, the banner is
            // 990/22 = 45 tall on ordinary pages, and the title text box is 990/35 high.
            if (item.Type == (int)ayah_madina_type.sura_title)
            {
                var imgSurahTitle = new ImageBrush();
                var surahTitleImage = new Image();
                surahTitleImage.Source = new BitmapImage(new Uri("pack://application:,,,/QuranWindows;component/assets/SurahTitle-Light.png"));
                imgSurahTitle.ImageSource = surahTitleImage.Source;
            
                var gridParentImgTitleText = new Grid
                {
                    Background = imgSurahTitle,
                    Height = (pageNumber == 1 || pageNumber == 2) ? App.QuranSetting.Hight / 14 : App.QuranSetting.Hight / 22,
                    Width = App.QuranSetting.Width - 70,
                    VerticalAlignment = VerticalAlignment.Bottom,
                    HorizontalAlignment = HorizontalAlignment.Right
                };
                gridParentImgTitleText.Children.Add(new TextBlock
                {
                    Text = item.Text,
                    Height = (pageNumber == 1 || pageNumber == 2) ? App.QuranSetting.Hight / 29 : App.QuranSetting.Hight / 35,
                    LineStackingStrategy = LineStackingStrategy.BlockLineHeight,
                    HorizontalAlignment = HorizontalAlignment.Center,
                    VerticalAlignment = VerticalAlignment.Center,
                    FontFamily = GeneralSetting.NewMadina3HafsFont,
                    FontSize = (pageNumber == 1 || pageNumber == 2) ? fontSize - 4 : fontSize - 7
                });
                paragraph.Inlines.Add(gridParentImgTitleText);
                // Alignment and foreground belong to the whole paragraph, so the last assignment
                // anywhere on the page applies to all of its text.
                paragraph.TextAlignment = TextAlignment.Center;
                paragraph.Foreground = new SolidColorBrush(Colors.Black);
            }
            if (item.Type == (int)ayah_madina_type.besmellah)
            {
                // The bismillah run ends with its own break. Clearing tempString means the next
                // text row does not add a second break before its line.
                paragraph.Inlines.Add(new Run(item.Text + "\u000B")
                {
                    FontFamily = fontFamily,
                    FontSize = (pageNumber == 1 || pageNumber == 2) ? fontSize - 2 : fontSize
                });
                paragraph.TextAlignment = TextAlignment.Center;
                tempString = "";
            }
            if (item.Type == (int)ayah_madina_type.text)
            {
                // currentLine starts at 0, so the first text row normally takes the else branch
                // and begins a new line.
                if (currentLine == item.line_number)
                {
                    tempString += item.Text;
                    paragraph.Inlines.Add(new Run(item.Text)
                    {
                        FontFamily = fontFamily,
                        FlowDirection = FlowDirection.LeftToRight,
                        FontSize = fontSize,
                        DataContext = item
                    });
                }
                else
                {
                    // The 0.01-size run breaks the line without adding visible height. It is
                    // skipped when tempString is empty, that is, before the first line or right
                    // after a bismillah.
                    if (!string.IsNullOrEmpty(tempString))
                    {
                        paragraph.Inlines.Add(new Run("\u000B")
                        {
                            FontSize = 0.01,
                            DataContext = item
                        });
                    }
                    paragraph.Inlines.Add(new Run(item.Text)
                    {
                        FontFamily = fontFamily,
                        FlowDirection = FlowDirection.LeftToRight,
                        FontSize = fontSize,
                        DataContext = item
                    });
                    tempString = "";
                    currentLine = item.line_number;
                    tempString = item.Text;
                }
            }
        }


        // No later ayah change triggers the split for the page's final run, so it is repeated
        // here, without the title line break.
        var inline = paragraph.Inlines.LastOrDefault() as Run;
        if (inline != null && !String.IsNullOrEmpty(inline.Text))
        {
            var dc = inline.DataContext;
            var ff = inline.FontFamily;
            double fs = inline.FontSize;
            var txtA = "";
            if (inline.Text.Length == 1)
            {
                txtA = inline.Text;
            }
            else
            {
                txtA = inline.Text.Remove(1);
            }
            inline.Text = inline.Text.Remove(0, 1);
            paragraph.Inlines.Add(new Run(txtA) { FontFamily = ff, FlowDirection = FlowDirection.LeftToRight, FontSize = fs, DataContext = dc, Tag = "number" });
        }
        // The final ayah's icons are attached using the last row on the page.
        if (favoriteAyah != null && favoriteAyah.Count > 0)
        {
            paragraph.Inlines.Add(AddFavorit(ayah_madinas.LastOrDefault(), favoriteAyah[0]));
            foreach (var fa in favoriteAyah)
            {
                favoriteAyahPage.Remove(fa);
            }
            favoriteAyah = null;
        }
        // ايقونة الملاحظات
        if (notesAyah != null && notesAyah.Count > 0)
        {
            paragraph.Inlines.Add(AddNote(ayah_madinas.LastOrDefault(), notesAyah[0]));
            foreach (var na in notesAyah)
            {
                notesAyahPage.Remove(na);
            }
            notesAyah = null;
        }
        // ايقونة حفظ
        if (recordAyah != null && recordAyah.Count > 0)
        {
            paragraph.Inlines.Add(AddRecorder(ayah_madinas.LastOrDefault(), recordAyah[0]));
            foreach (var ra in recordAyah)
            {
                recordAyahPage.Remove(ra);
            }
            recordAyah = null;
        }

        // The paragraph is added only while tempString holds the last line's text. A page with no
        // text rows, or one whose rows end with a bismillah, adds nothing to the document.
        if (!String.IsNullOrEmpty(tempString))
        {
            paragraph.TextAlignment = TextAlignment.Center;
            // MaxHeight combined with the fixed LineHeight lets taller inline content, such as the
            // title grid, expand its own line.
            paragraph.LineStackingStrategy = LineStackingStrategy.MaxHeight;
            paragraph.LineHeight = LineHeight;
            flowDocumentScrollViewer.Document.Blocks.Add(paragraph);
        }

        // Only the first row of each surah is kept; later rows of the same surah are ignored. An
        // ayah_number of 0 becomes 1, and rows with surah_id 0 or below are dropped. For example,
        // rows (2,0), (2,1), (3,0) yield {2,1} and {3,1}.
        if (ayah_madinas.Count > 0)
        {
            List<ayah> ayahs = new List<ayah>();
            foreach (var item in ayah_madinas)
            {
                ayah ayah = new ayah
                {
                    ayah_number = item.ayah_number,
                    surah_id = item.surah_id
                };
                if (ayahs.Where(x => x.surah_id == item.surah_id).ToList().Count == 0)
                {
                    if (ayah.ayah_number == 0)
                    {
                        ayah.ayah_number = 1;
                    }
                     
                    if (ayah.surah_id > 0)
                    {
                        ayahs.Add(ayah);
                    }
                }
            }

            // LoadPageInfo receives one entry per surah, in page order.
            LoadPageInfo(ayahs);
        }
    }
}
