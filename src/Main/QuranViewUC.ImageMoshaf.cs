/*
 * Renders one page of an image-based moshaf into flowDocumentScrollViewer. It loads the page PNG
 * from the moshaf's data folder and draws onto it from the user database's marker rectangles: a
 * verse-number badge for each verse marker and a frame for each surah title marker. It then
 * replaces the viewer's document with the composited bitmap. Badge art depends on the user's
 * favorites, notes and fasil rows for the current rawaya and moshaf. Along the way it writes
 * App.QuranSetting.PageWidth, and it finishes by passing one entry per surah on the page to
 * LoadPageInfo. The GetSize helpers return per-moshaf constants chosen from
 * App.QuranSetting.MoshafID and, for some moshafs, PageID.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.ComponentModel;
using System.Windows.Controls;
using QuranWindows.Helpers;
using QuranWindows.Sqlite.DataModel;
using QuranWindows.Sqlite.Engine;
using QuranWindows.Sqlite.UserEngine;

namespace QuranWindows.UserControls.Main
{
    public partial class QuranViewUC : UserControl, INotifyPropertyChanged
    {
        [Obsolete]
        public void LoadImageMoshaf(long pageNumber, long moshafId)
        {

            // A moshafId of 0 means the currently selected moshaf from the settings.
            if (moshafId == 0)
                moshafId = App.QuranSetting.MoshafID;

            // Pages past MoshafLastPage return at once and leave the viewer unchanged.
            if (pageNumber > App.QuranSetting.MoshafLastPage)
                return;
            // The first download row for the moshaf supplies short_name, which becomes the folder
            // holding the page images.
            masahef_download moshaf = sqliteDContextUser.masahef_download.Where(m => m.masahef_id == moshafId).FirstOrDefault();
            flowDocumentScrollViewer.Width = App.QuranSetting.Width;
            flowDocumentScrollViewer.Height = App.QuranSetting.Hight;
            // Odd pages get an 8-unit right margin and even pages an 8-unit left margin.
            if (pageNumber % 2 != 0)
            {
                flowDocumentScrollViewer.Margin = new Thickness(0, 0, 8, 0);
            }
            else
            {
                flowDocumentScrollViewer.Margin = new Thickness(8, 0, 0, 0);
            }

            // These markers feed both the page-width calculation and every badge and title drawn
            // below.
            var markerRectangleListCurrentPage = sqliteDContextUser.markerRectangles.Where(x => x.page_id == pageNumber && x.moshaf_id == moshafId).ToList();
            // D3 pads the page number to at least three digits. Page 7 gives ".../007" and page
            // 604 stays "604".
            string imgPath = AppDomain.CurrentDomain.BaseDirectory + @"data/masahef/" + moshaf.short_name + @"/" + pageNumber.ToString("D3");
            if (File.Exists(imgPath + "-mod.png"))
                imgPath += "-mod.png";
            else
                imgPath += "-mod@3x.png";
            if (File.Exists(imgPath))
            {
                BitmapImage image = new BitmapImage(new Uri(imgPath));
                ImageBrush imageBrush = new ImageBrush();

                DrawingVisual visual = new DrawingVisual();

                // Favorites, notes and saves are filtered by the current rawaya, while the fasil
                // row is filtered by moshaf and only its first match is used.
                var pageFavorites = sqliteDContextUser.user_favorites.Where(x => x.favorite_page_id == pageNumber && x.Rawaya_id == App.QuranSetting.RewayID).ToList();
                var pageNotes = sqliteDContextUser.user_notes.Where(x => x.notes_page_id == pageNumber && x.Rawaya_id == App.QuranSetting.RewayID).ToList();
                var pageSaves = sqliteDContextUser.user_saves.Where(x => x.save_page_id == pageNumber && x.Rawaya_id == App.QuranSetting.RewayID).ToList();
                var pageFasil = sqliteDContextUser.user_fasil.Where(x => x.page_id == pageNumber && x.mashaf_id == moshafId).FirstOrDefault();

                // A stored page_width under 10 counts as unset. The width is then taken from the
                // right-most marker edge plus 10. Example: max markX2 of 1080 gives 1090. Only the
                // first rectangle's page_width is consulted, so all rectangles of a page are
                // expected to share it. A page with no rectangles leaves the width to the
                // fallbacks below.
                if (markerRectangleListCurrentPage.Count == 0)
                {
                    App.QuranSetting.PageWidth = 0;
                }
                else if (markerRectangleListCurrentPage[0].page_width < 10)
                {
                    var maxPageWidth = (double)markerRectangleListCurrentPage.Max(y => y.markX2);
                    // If even the right-most edge is 10 or less, the stored page_width (itself
                    // under 10) is kept. The image-width fallback below then replaces it.
                    App.QuranSetting.PageWidth = maxPageWidth > 10 ? (long)maxPageWidth + 10 : (long)markerRectangleListCurrentPage[0].page_width;
                }
                else
                {
                    App.QuranSetting.PageWidth = (long)markerRectangleListCurrentPage[0].page_width;
                }
                // Fixed widths for moshafs 12, 11, 20 and 21 override whatever was computed above,
                // including the 0 set for a page with no rectangles.
                if (moshafId == 12)
                {
                    App.QuranSetting.PageWidth = 1090;
                }
                if (moshafId == 11)
                {
                    App.QuranSetting.PageWidth = 1095;
                }
                if (moshafId == 20)
                {
                    App.QuranSetting.PageWidth = 1060;
                }
                if (moshafId == 21)
                {
                    App.QuranSetting.PageWidth = 1300;
                }

                // This is the last fallback. For example, a page with no markers in a moshaf
                // without a fixed width ends up with the image's PixelWidth.
                if (App.QuranSetting.PageWidth < 10)
                {
                    App.QuranSetting.PageWidth = image.PixelWidth;
                }

                // Drawing uses the image's pixel coordinates. The page is drawn first so that
                // badges and title frames land on top of it.
                using (DrawingContext context = visual.RenderOpen())
                {
                    context.DrawImage(image, new Rect(0, 0, image.PixelWidth, image.PixelHeight));

                    foreach (var item in markerRectangleListCurrentPage)
                    {

                        // Matching is per aya and sura, which narrows the page-level lists to this
                        // marker's verse.
                        var favoriteAya = pageFavorites
                                .Where(x => x.favorite_ayah_id == item.aya_id && x.favorite_sura_id == item.sura_id && x.Rawaya_id == App.QuranSetting.RewayID)
                                .ToList();
                        var notesAya = pageNotes
                                .Where(x => x.notes_ayah_id == item.aya_id && x.notes_sura_id == item.sura_id && x.Rawaya_id == App.QuranSetting.RewayID)
                                .ToList();
                        var savesAya = pageSaves
                                .Where(x => x.save_ayah_id == item.aya_id && x.save_sura_id == item.sura_id && x.Rawaya_id == App.QuranSetting.RewayID)
                                .ToList();

                        Rect ayaRect;
                        var rectSizeAya = GetRect(item, image.PixelWidth, image.PixelHeight, "ayahNumber");
                        var rectSizeAyaDraw = GetRect(item, image.PixelWidth, image.PixelHeight, "ayahNumberDraw");
                        // Only Verse and Title markers draw anything; markers of any other type
                        // are skipped.
                        if (item.type == (int)PageOverlayType.Verse)
                        {
                            var markerRect = new Rect(new Point((double)item.markX1, (double)item.markY1), new Point((double)item.markX2, (double)item.markY2));
                            string path = @"pack://application:,,,/QuranWindows;component/assets/New/ayahNumber.png";
                            // Later checks overwrite path, so the priority is fasil, then note,
                            // then favorite, then the plain badge.
                            if (favoriteAya.Count != 0)
                            {
                                foreach (var itemFav in favoriteAya)
                                {
                                    if (itemFav.favorite_ayah_id == item.aya_id)
                                    {
                                        path = @"pack://application:,,,/QuranWindows;component/assets/New/ayaFavor.png";
                                    }
                                }
                            }

                            if (notesAya.Count != 0)
                            {
                                foreach (var itemNote in notesAya)
                                {
                                    if (itemNote.notes_ayah_id == item.aya_id)
                                    {
                                        path = @"pack://application:,,,/QuranWindows;component/assets/New/ayaNotes.png";
                                    }
                                }
                            }
                            if (pageFasil != null && pageFasil.ayah_number == item.aya_id && pageFasil.surah_id == item.sura_id)
                            {
                                path = @"pack://application:,,,/QuranWindows;component/assets/New/ayaFasil.png";
                            }
                            // A copy of the marker is passed to GetRect, widened by 7 on each
                            // side. When the marker is at least as tall as it is wide, half the
                            // excess height is also trimmed from the top and the bottom. Example:
                            // a marker 40 wide and 60 tall gives X ±7, so width 54, and Y1 −7+10,
                            // Y2 +7−10, so height 54: a square badge.
                            ayaRect = GetRect(new markerRectangles { id = item.id, aya_id = item.aya_id, markX1 = item.markX1 - 7, markX2 = item.markX2 + 7, markY1 = item.markY1 - 7 + (markerRect.Width > markerRect.Height ? 0 : (((decimal)markerRect.Height - (decimal)markerRect.Width) / 2)), markY2 = item.markY2 + 7 - (markerRect.Width > markerRect.Height ? 0 : (((decimal)markerRect.Height - (decimal)markerRect.Width) / 2)), moshaf_id = item.moshaf_id, page_id = item.page_id, page_width = item.page_width, sura_id = item.sura_id, type = item.type }, image.PixelWidth, image.PixelHeight, "ayahNumber");
                            BitmapImage badgeImage = new BitmapImage(new Uri(path));
                            context.DrawImage(badgeImage, ayaRect);
                            // The font size follows the badge height. A 60-high badge gives 60 /
                            // 2.4 = 25.
                            FormattedText formattedText = new FormattedText(
                                                                            GetArabicNumber(item.aya_id.ToString()),
                                                                            System.Globalization.CultureInfo.CurrentCulture,
                                                                            FlowDirection.LeftToRight,
                                                                                             new Typeface(GeneralSetting.QuranTitlesFont, FontStyles.Normal, FontWeights.Black, FontStretches.Normal),
                                                                                             ayaRect.Height / 2.4,
                                                                                             Brushes.Black);
                            formattedText.SetFontFamily(GeneralSetting.QuranTitlesFont);
                            formattedText.TextAlignment = TextAlignment.Center;


                            // With centered alignment, the x given is the text's center, here the
                            // badge's horizontal midpoint. The text starts a tenth of the badge
                            // height below its top, so a badge at Y 100 with height 60 puts it at
                            // 106.
                            context.DrawText(formattedText, new Point((ayaRect.Right + ayaRect.Left) / 2, (ayaRect.Y) + (ayaRect.Height / 10)));

                        }
                        if (item.type == (int)PageOverlayType.Title)
                        {
                            // A title marker gets only the frame image, placed in the rect GetRect
                            // returns for "SurahImage". No text is drawn.
                            ayaRect = GetRect(item, image.PixelWidth, image.PixelHeight, "SurahImage");
                            BitmapImage titleFrameImage = new BitmapImage(new Uri(@"pack://application:,,,/QuranWindows;component/assets/SurahTitle-Light.png"));
                            context.DrawImage(titleFrameImage, ayaRect);
                        }

                    }
                }
                // The output keeps the page image's pixel size. DPI is forced to 96 on pages 1 and
                // 2. Elsewhere X keeps DpiX unless it is below 90 and Y keeps DpiY unless it is
                // below 96. For example, DpiX 72 becomes 96 and DpiX 150 stays 150.
                RenderTargetBitmap renderBitmap = new RenderTargetBitmap(image.PixelWidth, image.PixelHeight, ((pageNumber == 1 || pageNumber == 2) ? 96 : image.DpiX < 90 ? 96 : image.DpiX), ((pageNumber == 1 || pageNumber == 2) ? 96 : image.DpiY < 96 ? 96 : image.DpiY), PixelFormats.Default);
                renderBitmap.Render(visual);
                // BitmapFrame wraps the rendered visual so it can serve as an ImageSource for the
                // Image control below.
                imageBrush.ImageSource = BitmapFrame.Create(renderBitmap);

                Paragraph paragraph = new Paragraph();
                Image imageControl = new Image();
                imageControl.Source = imageBrush.ImageSource;
                // The chained assignment gives the image and the paragraph's line height the same
                // configured height.
                imageControl.Height = paragraph.LineHeight = App.QuranSetting.Hight;
                imageBrush.Stretch = Stretch.Fill;
                // Both the paragraph and the image carry the page number as their DataContext.
                paragraph.DataContext = imageControl.DataContext = pageNumber;
                flowDocumentScrollViewer.Document.TextAlignment = TextAlignment.Center;
                paragraph.Inlines.Add(imageControl);
                flowDocumentScrollViewer.FlowDirection = FlowDirection.LeftToRight;
                // Clearing before adding leaves this page's paragraph as the document's only
                // block.
                flowDocumentScrollViewer.Document.Blocks.Clear();
                flowDocumentScrollViewer.Document.Blocks.Add(paragraph);

                List<ayah_madina> dataPage = new List<ayah_madina>();

                // Moshaf ids up to 4 read the page's verses from the main database's ayah_madina
                // table. Higher ids build equivalent rows from the user database's highlights for
                // this page and moshaf.
                if (moshafId <= 4)
                {
                    dataPage = sqliteDContext.ayah_madina.Where(a => a.page_id == pageNumber).ToList();
                    
                }
                else
                {
                    var hl = sqliteDContextUser.highlights.Where(a => a.page_id == pageNumber && a.moshaf_id == moshafId).ToList();
                    foreach (var item in hl)
                    {
                        dataPage.Add(new ayah_madina()
                        {
                            ayah_number = item.aya_id,
                            page_id = item.page_id,
                            surah_id = item.sura_id,
                            Masahef_id = item.moshaf_id
                        });
                        
                    }
                    
                }
                // A page with no verse rows skips LoadPageInfo entirely.
                if (dataPage.Count > 0)
                {
                    List<ayah> titleSurat = new List<ayah>();
                    // Only the first row seen for each surah is kept, in dataPage order. An ayah
                    // number of 0 becomes 1, and rows with a surah_id of 0 or less are dropped.
                    foreach (var item in dataPage)
                    {
                        ayah newTitle = new ayah { ayah_number = item.ayah_number, surah_id = item.surah_id, page_id = item.page_id };
                        if (titleSurat.Where(x => x.surah_id == item.surah_id).ToList().Count == 0)
                        {
                            if (newTitle.ayah_number == 0)
                            {
                                newTitle.ayah_number = 1;
                            }
                            if(newTitle.surah_id > 0)
                            titleSurat.Add(newTitle);
                        }
                    }
                    LoadPageInfo(titleSurat);
                }




            }
        }




        /// <summary>
        /// Returns the verse-number size for the current moshaf, read from App.QuranSetting rather
        /// than from any argument. Moshaf 13 gives 150 on pages 1–2 and 110 elsewhere. Moshaf 22
        /// gives 93 on pages 1–2, the same as the default, and 105 elsewhere.
        /// </summary>
        private int GetSizeAyaNumber()
        {
            if (App.QuranSetting.MoshafID == 13)
            {
                if (App.QuranSetting.PageID == 1 || App.QuranSetting.PageID == 2)
                {
                    return 150;
                }
                return 110;
            }
            if (App.QuranSetting.MoshafID == 16)
            {
                return 70;
            }
            if (App.QuranSetting.MoshafID == 17)
            {
                return 50;
            }
            if (App.QuranSetting.MoshafID == 18)
            {
                return 76;
            }

            if (App.QuranSetting.MoshafID == 20)
            {
                return 100;

            }
            if (App.QuranSetting.MoshafID == 21)
            {
                return 160;
            }
            if (App.QuranSetting.MoshafID == 22)
            {
                if (App.QuranSetting.PageID == 1 || App.QuranSetting.PageID == 2)
                {
                    return 93;
                }
                return 105;
            }

            return 93;
        }

        /// <summary>
        /// Returns the surah-name size for the current moshaf. Moshafs 11, 13 and 14 share 86.66,
        /// and any moshaf not listed gets 93.
        /// </summary>
        private double GetSizeSurahNameSize()
        {
            if (App.QuranSetting.MoshafID == 11)
            {
                return 86.66;
            }
            if (App.QuranSetting.MoshafID == 12)
            {
                return 108.33;
            }
            if (App.QuranSetting.MoshafID == 13)
            {
                return 86.66;
            }
            if (App.QuranSetting.MoshafID == 14)
            {
                return 86.66;
            }
            if (App.QuranSetting.MoshafID == 18)
            {
                return 53;
            }
            if (App.QuranSetting.MoshafID == 19)
            {
                return 100;
            }

            if (App.QuranSetting.MoshafID == 20)
            {
                return 100;
            }
            if (App.QuranSetting.MoshafID == 21)
            {
                return 140;
            }
            return 93;
        }
        /// <summary>
        /// Returns the surah-name MarkX2 factor for the current moshaf. The default is 1.1, and
        /// moshaf 12 returns the same value as the default.
        /// </summary>
        private double GetSizeSurahNameMarkX2()
        {
            if (App.QuranSetting.MoshafID == 11)
            {
                return 1.2;
            }
            if (App.QuranSetting.MoshafID == 12)
            {
                return 1.1;
            }
            if (App.QuranSetting.MoshafID == 13)
            {
                return 0.75;
            }
            if (App.QuranSetting.MoshafID == 14)
            {
                return 1.15;
            }
            if (App.QuranSetting.MoshafID == 18)
            {
                return 0.8;
            }
            if (App.QuranSetting.MoshafID == 19)
            {
                return 1.08;
            }
            if (App.QuranSetting.MoshafID == 20)
            {
                return 1.15;
            }
            if (App.QuranSetting.MoshafID == 21)
            {
                return 1.05;
            }
            if (App.QuranSetting.MoshafID == 22)
            {
                return 1.15;
            }

            return 1.1;
        }
        /// <summary>
        /// Returns the surah-name MarkY1 factor for the current moshaf. Moshaf 21 alone also
        /// depends on the page, giving 1.7 on pages 1–2 and 1.55 otherwise. The default is 1.5.
        /// </summary>
        private double GetSizeSurahNameMarkY1()
        {
            if (App.QuranSetting.MoshafID == 11)
            {
                return 1.52;
            }
            if (App.QuranSetting.MoshafID == 12)
            {
                return 1.52;
            }
            if (App.QuranSetting.MoshafID == 13)
            {
                return 1.0;
            }
            if (App.QuranSetting.MoshafID == 14)
            {
                return 1.48;
            }
            if (App.QuranSetting.MoshafID == 18)
            {
                return 0.99;
            }
            if (App.QuranSetting.MoshafID == 19)
            {
                return 1.55;
            }
            if (App.QuranSetting.MoshafID == 20)
            {
                return 1.50;
            }
            if (App.QuranSetting.MoshafID == 21)
            {
                return (App.QuranSetting.PageID == 1 || App.QuranSetting.PageID == 2 ? 1.7 : 1.55);
            }
            if (App.QuranSetting.MoshafID == 22)
            {
                return 1.52;
            }

            return 1.5;
        }

    }
}
