using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Runtime.CompilerServices;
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
        public void LoadNewMadinaMoshaf(long pageNumber, long moshafId)
        {

            // Page 0 renders nothing and leaves the view and page info untouched.
            if (pageNumber == 0)
                return;

            flowDocumentScrollViewer.Width = App.QuranSetting.Width;
            flowDocumentScrollViewer.Height = App.QuranSetting.Hight;
            // Pages 1 and 2 use smaller divisors, so their lines and glyphs come out larger. With
            // Width 600 and Hight 900, bufferWidth is 35 and bufferHeight 81 on those pages, and
            // 30 and 60 on every other page.
            var bufferHeight = (pageNumber == 1 || pageNumber == 2) ? (int)(App.QuranSetting.Hight/11) : (int)(App.QuranSetting.Hight / 15);
            var bufferWidth = (pageNumber == 1 || pageNumber == 2) ? (int)(App.QuranSetting.Width / 17): (int)(App.QuranSetting.Width / 20);
            // The header texts share one size. For example, Width 600 gives 600/20 - 4 = 26.
            txtSurah.FontSize = txtPart.FontSize = txtHizb.FontSize = txtPageNumber.FontSize = (int)(App.QuranSetting.Width / 20) - 4;
            var ListFav = sqliteDContextUser.user_favorites.Where(x => x.favorite_page_id == pageNumber && x.Rawaya_id == App.QuranSetting.RewayID).ToList();
            var ListNot = sqliteDContextUser.user_notes.Where(x => x.notes_page_id == pageNumber && x.Rawaya_id == App.QuranSetting.RewayID).ToList();
            var ListBook = sqliteDContextUser.user_saves.Where(x => x.save_page_id == pageNumber && x.Rawaya_id == App.QuranSetting.RewayID).ToList();
            // The page bookmark is looked up by the MoshafID setting, not by the moshafId
            // argument.
            var BookMarkForPage = sqliteDContextUser.user_fasil.Where(x => x.page_id == pageNumber && x.mashaf_id == App.QuranSetting.MoshafID).FirstOrDefault();
            // The font family name pads the page number to three digits: page 7 gives ".#QCF2007",
            // page 45 gives ".#QCF2045", and page 123 gives ".#QCF2123".
            string Qsort = ".#QCF2001";
            if (pageNumber < 10)
            {
                Qsort = ".#QCF200" + pageNumber;
            }

            else if (pageNumber < 100)
            {
                Qsort = ".#QCF20" + pageNumber;
            }
            else
            {
                Qsort = ".#QCF2" + pageNumber;
            }
            System.Windows.Media.FontFamily custFontFamilyFav = new System.Windows.Media.FontFamily(new Uri("pack://application:,,,/QuranWindows;component/Styles/Fonts/ar/NewMadina/"), Qsort);
            NewMadinaFont = custFontFamilyFav;


            // The toggle mirrors whether this page has a bookmark, so it is reset on every load.
            if (BookMarkForPage != null)
            {
                RdbtnMuMarkOnPage.IsChecked = true;
            }
            else
            {
                RdbtnMuMarkOnPage.IsChecked = false;
            }

            Paragraph paragraphParagraph = new Paragraph();

            var pageDataList = sqliteDContext.ayah_madina.Where(a => a.page_id == pageNumber && a.Masahef_id == moshafId).ToList();
            string sumTextLine = "";
            long lineNumber = 0;
            long AyahNumber = 0;
            List<user_favorites> currentAyahFav = new List<user_favorites>();
            List<user_notes> currentAyahNot = new List<user_notes>();
            List<user_saves> currentAyaBook = new List<user_saves>();
            foreach (ayah_madina item in pageDataList)
            {
                if (AyahNumber != item.ayah_number)
                {
                    if (item.Type == 1 || item.Type == 0)
                    {
                        // At the start of each new ayah of Type 1, or of a surah title, the
                        // previous ayah's final character is split into its own left-to-right run
                        // tagged "number".
                        // SkipLast(1) skips the 0.01-size spacer that follows every word, so the
                        // word before it is what gets split. The new run keeps that word's font,
                        // size and DataContext.
                        if (paragraphParagraph.Inlines.SkipLast(1).LastOrDefault() is Run lastRun && !string.IsNullOrEmpty(lastRun.Text.Trim()))
                        {
                            var Data = lastRun.DataContext;
                            var font = lastRun.FontFamily;
                            var fonsize = lastRun.FontSize;
                            var number = "";
                            if (lastRun.Text.Length == 1)
                            {
                                number = lastRun.Text;
                            }
                            else
                            {
                                number = lastRun.Text.Remove(0, lastRun.Text.Length - 1);
                            }
                            lastRun.Text = lastRun.Text.Remove(lastRun.Text.Length - 1);
                            paragraphParagraph.Inlines.Add(new Run(number) { FontFamily = font, FlowDirection = FlowDirection.LeftToRight, FontSize = fonsize, DataContext = Data, Tag = "number" });
                        }

                    }
                    // Markers for an ayah are added only once the next ayah begins, so they land
                    // after that ayah's words, number included. The matched records are removed
                    // from the page lists so they cannot be matched again.
                    if (currentAyahFav is not null && currentAyahFav.Count > 0)
                    {
                        paragraphParagraph.Inlines.Add(AddFavorit(item, currentAyahFav[0]));

                        foreach (user_favorites itemrewNot in currentAyahFav)
                        {
                            ListFav.Remove(itemrewNot);
                        }
                        currentAyahFav = null;
                    }
                    if (currentAyahNot is not null && currentAyahNot.Count > 0)
                    {
                        paragraphParagraph.Inlines.Add(AddNote(item, currentAyahNot[0]));
                        foreach (user_notes itemrewFav in currentAyahNot)
                        {
                            ListNot.Remove(itemrewFav);
                        }
                    }
                    if (currentAyaBook is not null && currentAyaBook.Count > 0)
                    {
                        paragraphParagraph.Inlines.Add(AddRecorder(item, currentAyaBook[0]));
                        foreach (user_saves itemrewBook in currentAyaBook)
                        {
                            ListBook.Remove(itemrewBook);
                        }
                        currentAyaBook = null;
                    }
                    // Matching uses both ayah and surah, because one page can hold the same ayah
                    // number from two surahs. The change test above compares only ayah_number,
                    // though.
                    currentAyahFav = ListFav.Where(x => x.favorite_ayah_id == item.ayah_number && x.favorite_sura_id == item.surah_id && x.Rawaya_id== App.QuranSetting.RewayID).ToList();

                    currentAyahNot = ListNot.Where(x => x.notes_ayah_id == item.ayah_number && x.notes_sura_id == item.surah_id && x.Rawaya_id == App.QuranSetting.RewayID).ToList();
                    currentAyaBook = ListBook.Where(x => x.save_ayah_id == item.ayah_number && x.save_sura_id == item.surah_id && x.Rawaya_id == App.QuranSetting.RewayID).ToList();
                    AyahNumber = item.ayah_number;
                }
                if (item.Type == (int)ayah_madina_type.sura_title)
                {
                    ImageBrush buffeImageBrush = new ImageBrush();
                    var tubffeimaeg = new Image();
                    tubffeimaeg.Source = new BitmapImage(new Uri("pack://application:,,,/QuranWindows;component/assets/SurahTitle-Light.png"));
                    buffeImageBrush.ImageSource = tubffeimaeg.Source;
                    Paragraph paragraphSP = new Paragraph();
                    var imggrid = new Grid();
                    imggrid.Background = buffeImageBrush;
                    // Surah headers are taller on pages 1 and 2 (Hight/14 instead of Hight/23) and
                    // sit 25 units narrower than the view.
                    imggrid.Height = (pageNumber == 1 || pageNumber == 2 ) ?  App.QuranSetting.Hight / 14 : App.QuranSetting.Hight / 23;
                    imggrid.Width = App.QuranSetting.Width - 25;
                    imggrid.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                    imggrid.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                    imggrid.Children.Add(new TextBlock()
                    {
                        Text = item.Text.Replace("ﮌ", ""),
                        LineStackingStrategy = LineStackingStrategy.BlockLineHeight,
                        VerticalAlignment = System.Windows.VerticalAlignment.Center,
                        HorizontalAlignment = System.Windows.HorizontalAlignment.Center,
                        FontFamily = QuranTitlesFont,
                        FontSize = (pageNumber == 1 || pageNumber == 2 )   ? bufferWidth - 2 : bufferWidth-5
                    });
                    paragraphParagraph.Inlines.Add(imggrid);
                    paragraphParagraph.TextAlignment = TextAlignment.Center;
                    paragraphParagraph.Foreground = new SolidColorBrush(Colors.Black);
                }
                if (item.Type == (int)ayah_madina_type.besmellah)
                {
                    // The invocation is always drawn with the page-1 font, whatever page is shown.
                    // Its trailing "\v" ends the line.
                    System.Windows.Media.FontFamily custFontFamilyltem = new System.Windows.Media.FontFamily(new Uri("pack://application:,,,/QuranWindows;component/Styles/Fonts/ar/NewMadina/"), ".#QCF2001");
                    paragraphParagraph.Inlines.Add(new Run($"ﱁ ﱂ ﱃ ﱄ\v") { FontFamily = custFontFamilyltem, FontSize = bufferWidth });
                    paragraphParagraph.TextAlignment = TextAlignment.Center;
                    // The invocation clears sumTextLine, so the next text line does not begin with
                    // a break.
                    sumTextLine = "";
                }
                if (item.Type == (int)ayah_madina_type.text)
                {
                    // A word on the same line_number as the one before is appended to the current
                    // line.
                    if (lineNumber == item.line_number)
                    {
                        sumTextLine += item.Text;
                        string[] Textlines = item.Text.Trim().Split(' ');
                        
                        foreach (string line in Textlines)
                        {
                            if (line.ToString() != " ")
                            {

                                // Only the page whose font source is ".#QCF2207" gets an extra
                                // visible space before this glyph.
                                if (line == "ﱓ" && custFontFamilyFav.Source == ".#QCF2207")
                                {

                                    paragraphParagraph.Inlines.Add(new Run(" ") { FontSize = 18.1, DataContext = item });
                                }
                                paragraphParagraph.Inlines.Add(new Run(line) { FontFamily = custFontFamilyFav, FontSize = bufferWidth, DataContext = item });
                                // The near-zero spacer keeps each word a separate Run without
                                // widening the line. Both the number split and the trailing
                                // markers depend on it being the last inline.
                                paragraphParagraph.Inlines.Add(new Run(" ") { FontSize = 0.01, DataContext = item });
                            }
                        }

                    }
                    else
                    {
                        // A new line_number starts with a "\v" line break, but only when the
                        // previous line had text. This keeps a break from being added after a
                        // header or the opening invocation, since both clear sumTextLine.
                        if (!string.IsNullOrEmpty(sumTextLine))
                        {
                            paragraphParagraph.Inlines.Add(new Run("\v") { FontSize = 0.01, DataContext = item });
                        }
                        string[] Textlines = item.Text.Trim().Split(' ');
                        foreach (string line in Textlines)
                        {
                            if (line.ToString() != " ")
                            {
                                paragraphParagraph.Inlines.Add(new Run(line) { FontFamily = custFontFamilyFav, FontSize = bufferWidth, DataContext = item });
                                paragraphParagraph.Inlines.Add(new Run(" ") { FontSize = 0.01, DataContext = item });
                            }
                        }
                        sumTextLine = "";
                        lineNumber = item.line_number;
                        sumTextLine += item.Text;
                    }
                }
            }
            // The last ayah on the page has no following ayah to trigger the split, so its final
            // character is split off here the same way. This relies on the last inline being the
            // 0.01 spacer.
            Run lastRunEnd = paragraphParagraph.Inlines.SkipLast(1).LastOrDefault() as Run;
            if (lastRunEnd is not null && !string.IsNullOrEmpty(lastRunEnd.Text))
            {
                var Data = lastRunEnd.DataContext;
                var font = lastRunEnd.FontFamily;
                var fonsize = lastRunEnd.FontSize;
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
                paragraphParagraph.Inlines.Add(new Run(number) { FontFamily = font, FlowDirection = FlowDirection.LeftToRight, FontSize = fonsize, DataContext = Data, Tag = "number" });

            }
            // The paragraph is added to the document only when the last text line has content. The
            // markers for the last ayah are attached to the page's final row.
            if (!string.IsNullOrEmpty(sumTextLine))
            {
                if (currentAyahFav is not null && currentAyahFav.Count > 0)
                {
                    paragraphParagraph.Inlines.Add(AddFavorit(pageDataList.LastOrDefault(), currentAyahFav[0]));
                    foreach (user_favorites itemrewNot in currentAyahFav)
                    {
                        ListFav.Remove(itemrewNot);
                    }
                    currentAyahFav = null;
                }
                if (currentAyahNot is not null && currentAyahNot.Count > 0)
                {
                    paragraphParagraph.Inlines.Add(AddNote(pageDataList.LastOrDefault(), currentAyahNot[0]));
                    foreach (user_notes itemrewFav in currentAyahNot)
                    {
                        ListNot.Remove(itemrewFav);
                    }
                    currentAyahNot = null;
                }
                if (currentAyaBook is not null && currentAyaBook.Count > 0)
                {
                    paragraphParagraph.Inlines.Add(AddRecorder(pageDataList.LastOrDefault(), currentAyaBook[0]));
                    foreach (user_saves itemrewBook in currentAyaBook)
                    {
                        ListBook.Remove(itemrewBook);
                    }
                    currentAyaBook = null;
                }
                paragraphParagraph.TextAlignment = TextAlignment.Center;
                // BlockLineHeight with bufferHeight gives every line the same fixed height,
                // whatever glyph sizes it holds.
                paragraphParagraph.LineStackingStrategy = LineStackingStrategy.BlockLineHeight;
                paragraphParagraph.LineHeight = bufferHeight;
                flowDocumentScrollViewer.Document.Blocks.Add(paragraphParagraph);
            }

            // Page info is built only when the page has rows.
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
                    // Only the first row seen for each surah is kept, so each surah appears once,
                    // in page order. An ayah number of 0 is reported as 1, and rows with surah_id
                    // 0 or below are left out.
                    if (Suras.Where(x => x.surah_id == item.surah_id).ToList().Count == 0)
                    {
                        if (p.ayah_number == 0)
                            p.ayah_number = 1;
                        if (p.surah_id > 0)
                            Suras.Add(p);
                    }
                }
                LoadPageInfo(Suras);
            }

        }



        #endregion


    }



}
