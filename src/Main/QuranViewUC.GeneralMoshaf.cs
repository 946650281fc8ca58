/*
 * Renders one page of a mushaf into the flow document viewer as centered paragraphs. Ayat for the
 * page and the mushaf's rewaya are grouped by surah: each group becomes one text paragraph. The
 * first ayah of a surah also inserts a title paragraph and, except for surahs 1 and 9, a basmala
 * paragraph. Afterwards the surahs on the page are passed to LoadPageInfo.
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
using QuranWindows.Sqlite.Engine;
using QuranWindows.Sqlite.DataModel;
using QuranWindows.Helpers;

namespace QuranWindows.UserControls.Main
{
    /// <summary>
    /// Interaction logic for QuranViewUC.xaml
    /// </summary>
    public partial class QuranViewUC : UserControl, INotifyPropertyChanged
    {
        #region Moshaf Loading (General)

        public void LoadGeneralMoshaf(long pageNumber, long moshafId)
        {
            // Page 0 exits before the document is replaced, so whatever page was shown before
            // stays visible.
            if (pageNumber == 0)
            {
                return;
            }

            // Line height and font size share this offset, giving 32 and 20.
            int secondaryInt = 10;
            var lHeight = 22 + secondaryInt;
            var fSize = 10 + secondaryInt;

            var moshaf = sqliteDContext.masahef.Where(x => x.masahef_id == moshafId).FirstOrDefault();

            // An unknown moshafId also returns before the document is cleared.
            if (moshaf == null)
            {
                return;
            }

            // Both the page and the mushaf's rewaya filter the rows, so other rewayat of the same
            // page are excluded. Text is emitted in the order the query returns.
            var ayat = sqliteDContext.ayah.Where(x => x.page_id == pageNumber && x.rewaya_id == moshaf.rewaya_id).ToList();

            Paragraph par = new Paragraph();
            Paragraph parOther = new Paragraph();

            // A fresh document drops the previous page's blocks; everything below appends to it in
            // reading order.
            flowDocumentScrollViewer.Document = new FlowDocument();

            long lastSurahId = 0;
            string lastString = "";
            foreach (var aya in ayat)
            {
                // The zero sentinel makes the first ayah on the page open the first surah group.
                if (lastSurahId == 0)
                {
                    lastSurahId = aya.surah_id;
                }

                // Each ayah's Uthmani text is followed by its number from GetArabicNumber, all
                // concatenated into one string per surah.
                if (lastSurahId == aya.surah_id)
                {
                    lastString += aya.uthmani_text;
                    lastString += GetArabicNumber(aya.ayah_number.ToString());
                }
                else
                {
                    // A surah change flushes the accumulated text as a finished paragraph. The
                    // ayah that triggered it adds its text only through the ayah_number == 1
                    // branch below.
                    par = new Paragraph();
                    par.LineStackingStrategy = LineStackingStrategy.BlockLineHeight;
                    par.LineHeight = lHeight;
                    par.TextAlignment = TextAlignment.Center;
                    par.Inlines.Add(new Run(lastString)
                    {
                        FontFamily = GeneralSetting.HafsFont,
                        FontSize = fSize
                    });

                    flowDocumentScrollViewer.Document.Blocks.Add(par);

                    lastString = "";
                    lastSurahId = aya.surah_id;
                }

                // Assigning rather than appending means an ayah 1 that was just appended above is
                // not written twice.
                if (aya.ayah_number == 1)
                {
                    lastString = aya.uthmani_text;
                    lastString += GetArabicNumber(aya.ayah_number.ToString());

                    // Only the bitmap source is used, as the brush that paints the title
                    // paragraph's background.
                    ImageBrush img = new ImageBrush();
                    Image imageControl = new Image();
                    imageControl.Source = new BitmapImage(new Uri("pack://application:,,,/QuranWindows;component/assets/SurahTitle-Light.png"));
                    imageControl.Width = 320;
                    imageControl.Height = 36;
                    img.ImageSource = imageControl.Source;

                    parOther = new Paragraph();
                    parOther.Background = img;
                    var surahTitle = sqliteDContext.surah.Where(x => x.surah_id == aya.surah_id).FirstOrDefault();
                    // One specific glyph character is stripped from the stored title before
                    // display.
                    parOther.Inlines.Add(new Run(surahTitle.title_uthmani.Replace("ﮌ", ""))
                    {
                        FontFamily = GeneralSetting.QuranTitlesFont,
                        FontSize = fSize + 4,
                        FontWeight = FontWeights.ExtraBold,
                    });

                    parOther.LineStackingStrategy = LineStackingStrategy.BlockLineHeight;
                    parOther.LineHeight = lHeight;
                    parOther.TextAlignment = TextAlignment.Center;
                    parOther.Foreground = new SolidColorBrush(System.Windows.Media.Colors.Black);

                    flowDocumentScrollViewer.Document.Blocks.Add(parOther);

                    // Surah 1 opens with the basmala as its own first ayah and surah 9 has none,
                    // so neither gets the extra paragraph.
                    if (surahTitle.surah_id != 9 && surahTitle.surah_id != 1)
                    {
                        parOther = new Paragraph();

                        parOther.LineStackingStrategy = LineStackingStrategy.BlockLineHeight;
                        parOther.LineHeight = lHeight;
                        parOther.TextAlignment = TextAlignment.Center;
                        parOther.Inlines.Add(new Run("بِسْمِ اللَّهِ الرَّحْمَنِ الرَّحِيمِ")
                        {
                            FontFamily = GeneralSetting.HafsFont,
                            FontSize = fSize
                        });

                        flowDocumentScrollViewer.Document.Blocks.Add(parOther);
                    }
                }
            }

            par.LineStackingStrategy = LineStackingStrategy.BlockLineHeight;
            par.LineHeight = lHeight;
            par.TextAlignment = TextAlignment.Center;
            // The last surah group on the page is still in lastString and is flushed here as its
            // own paragraph.
            par = new Paragraph();

            par.Inlines.Add(new Run(lastString)
            {
                FontFamily = GeneralSetting.HafsFont,
                FontSize = fSize
            });

            flowDocumentScrollViewer.Document.Blocks.Add(par);

            lastString = "";

            // These settings style the newly created final paragraph, after it has already been
            // added to the document.
            par.LineStackingStrategy = LineStackingStrategy.BlockLineHeight;
            par.LineHeight = lHeight;
            par.TextAlignment = TextAlignment.Center;

            par.Inlines.Add(new Run(lastString)
            {
                FontFamily = GeneralSetting.HafsFont,
                FontSize = fSize
            });

            if (ayat.Count > 0)
            {
                // Holds one entry per surah on the page, keyed by the first ayah seen. For
                // example, a page with surah 2 ayat 1 to 5 yields the single entry {surah 2, ayah
                // 1}.
                var surahList = new List<ayah>();
                foreach (var item in ayat)
                {
                    ayah s = new ayah()
                    {
                        ayah_number = item.ayah_number,
                        surah_id = item.surah_id
                    };

                    if (surahList.Where(x => x.surah_id == item.surah_id).ToList().Count == 0)
                    {
                        // An ayah number of 0 is reported as 1.
                        if (s.ayah_number == 0)
                        {
                            s.ayah_number = 1;
                        }

                        // Rows with a surah id of 0 or less are not added to the list.
                        if (s.surah_id > 0)
                        {
                            surahList.Add(s);
                        }
                    }
                }

                LoadPageInfo(surahList);
            }
        }

        #endregion
    }
}
