using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using MaterialDesignThemes.Wpf;
using QuranWindows.Sqlite.DataModel;
using QuranWindows.Views.Home;

namespace QuranWindows.UserControls.Main;

/// <summary>
/// The page's properties, its header, the markers after an ayah, the selected ayah's highlight and
/// the page buttons.
/// </summary>
public partial class QuranViewUC
{
    public static readonly DependencyProperty PageIDProperty = DependencyProperty.Register(
        "PageID", typeof(long), typeof(QuranViewUC), new PropertyMetadata(0L, OnTextPageChanged));

    public static readonly DependencyProperty AyaSelectNumberProperty = DependencyProperty.Register(
        "AyaSelectNumber", typeof(long), typeof(QuranViewUC), new PropertyMetadata(0L, OnAyaSelectNumberChanged));

    public static readonly DependencyProperty TafseerMaudioProperty = DependencyProperty.Register(
        "TafseerMaudio", typeof(long), typeof(QuranViewUC), new PropertyMetadata(0L, OnTafseerMaudioChanged));

    public long TafseerMaudio
    {
        get { return (long)GetValue(TafseerMaudioProperty); }
        set { SetValue(TafseerMaudioProperty, value); }
    }

    public event PropertyChangedEventHandler PropertyChanged;

    public void OnPropertyChanged(string propertyName)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    /// <summary>The page shown, read without going through the PageID setter that loads it.</summary>
    private long PageNumber => (long)GetValue(PageIDProperty);

    private static readonly Brush SelectedAyahBrush = new SolidColorBrush(Color.FromArgb(0x60, 0xFF, 0xC1, 0x07));
    private static readonly Brush DimmedPageBrush = new SolidColorBrush(Color.FromArgb(0xB0, 0xFF, 0xFF, 0xFF));

    /// <summary>Writes a number in Arabic-Indic digits: "12" becomes "١٢".</summary>
    public static string GetArabicNumber(string number)
    {
        return new string(number.Select(c => c >= '0' && c <= '9' ? (char)('\u0660' + (c - '0')) : c).ToArray());
    }

    /// <summary>
    /// Fills the page header from the first ayah of each surah on the page: the surah names, the
    /// part and hizb of the page's first ayah (8 quarters make a part and 4 a hizb, so quarter 9
    /// is in part 2, hizb 3), and the page number.
    /// </summary>
    private void LoadPageInfo(List<ayah> pageSurahs)
    {
        var surahIds = pageSurahs.Select(a => a.surah_id).ToList();
        var titles = sqliteDContext.surah.Where(s => surahIds.Contains(s.surah_id)).ToDictionary(s => s.surah_id, s => s.title_uthmani);
        txtSurah.Text = string.Join(" - ", surahIds.Where(titles.ContainsKey).Select(id => titles[id]));

        var first = pageSurahs[0];
        var quarter = sqliteDContext.ayah.Where(a => a.surah_id == first.surah_id && a.ayah_number == first.ayah_number)
            .Select(a => a.quarter_id).FirstOrDefault();
        txtPart.Text = quarter > 0 ? Properties.Resources.Part + " " + GetArabicNumber(((quarter - 1) / 8 + 1).ToString()) : "";
        txtHizb.Text = quarter > 0 ? Properties.Resources.Hizb + " " + GetArabicNumber(((quarter - 1) / 4 + 1).ToString()) : "";
        txtPageNumber.Text = GetArabicNumber(PageNumber.ToString());
    }

    #region Markers after an ayah
    // The loaders add a marker once the next ayah begins, so item is the row that follows the
    // marked ayah; the marker itself carries its record.
    private Inline AddFavorit(ayah_madina item, user_favorites favorite)
    {
        return Marker("ayaFavor.png", favorite, Properties.Resources.AddAyahToFovrite);
    }

    private Inline AddNote(ayah_madina item, user_notes note)
    {
        return Marker("ayaNotes.png", note, note.notes_text);
    }

    /// <summary>A recording's marker is a button that opens it for playing.</summary>
    private Inline AddRecorder(ayah_madina item, user_saves record)
    {
        var button = new Button { Content = new PackIcon { Kind = PackIconKind.Play }, DataContext = record, ToolTip = Properties.Resources.Play };
        button.Click += BtnPlayRec_Click;
        return new InlineUIContainer(button) { DataContext = record };
    }

    private static Inline Marker(string image, object record, string toolTip)
    {
        var icon = new Image
        {
            Source = new BitmapImage(new Uri("pack://application:,,,/QuranWindows;component/Assets/New/" + image)),
            Width = 16,
            Height = 16,
            ToolTip = toolTip
        };
        return new InlineUIContainer(icon) { DataContext = record };
    }
    #endregion

    #region Highlight
    /// <summary>
    /// The page's inlines of one kind in document order: its runs, each carrying its ayah_madina
    /// row, or its containers (markers, or an image edition's page image).
    /// </summary>
    private IEnumerable<T> PageInlines<T>() where T : Inline
    {
        return flowDocumentScrollViewer.Document.Blocks.OfType<Paragraph>().SelectMany(p => p.Inlines.OfType<T>());
    }

    private List<Run> AyahRuns(ayah ayah)
    {
        return PageInlines<Run>().Where(r => r.DataContext is ayah_madina row && row.ayah_number == ayah.ayah_number && row.surah_id == ayah.surah_id).ToList();
    }

    /// <summary>
    /// Text editions: unmarks every marked run (a run that a colour split keeps the mark in each
    /// part) and marks the ayah's runs. A colour the user gave a run stays: such a run is neither
    /// marked nor unmarked.
    /// </summary>
    public void HighliteAya(ayah ayah)
    {
        PageInlines<Run>().Where(r => r.Background == SelectedAyahBrush).ToList().ForEach(r => r.Background = null);
        AyahRuns(ayah).Where(r => r.Background == null).ToList().ForEach(r => r.Background = SelectedAyahBrush);
    }

    /// <summary>
    /// Text editions, after a favourite, note or recording of the ayah was saved: its marker is
    /// shown after the ayah; with remove, a deleted recording's marker is taken away. The ayah is
    /// marked either way.
    /// </summary>
    public void HighliteAya(ayah ayah, object record, bool remove = false)
    {
        if (remove)
        {
            var marker = PageInlines<InlineUIContainer>()
                .FirstOrDefault(m => m.DataContext is user_saves save && save.id == ((user_saves)record).id);
            (marker?.Parent as Paragraph)?.Inlines.Remove(marker);
        }
        else if (AyahRuns(ayah).LastOrDefault() is Run last)
        {
            var row = (ayah_madina)last.DataContext;
            Inline marker = record switch
            {
                user_favorites favorite => AddFavorit(row, favorite),
                user_notes note => AddNote(row, note),
                user_saves save => AddRecorder(row, save),
                _ => null
            };
            if (marker != null)
            {
                ((Paragraph)last.Parent).Inlines.InsertAfter(last, marker);
            }
        }
        HighliteAya(ayah);
    }

    /// <summary>The page image an image edition draws (LoadImageMoshaf), or null.</summary>
    private Image PageImage()
    {
        return PageInlines<InlineUIContainer>()
            .Select(c => c.Child).OfType<Image>().FirstOrDefault();
    }

    /// <summary>The areas of one ayah on this page of the current image edition.</summary>
    private List<highlights> AyahAreas(long suraId, long ayaId)
    {
        long page = PageNumber;
        return sqliteDContextUser.highlights.Where(h => h.page_id == page && h.moshaf_id == App.QuranSetting.MoshafID
            && h.sura_id == suraId && h.aya_id == ayaId).ToList();
    }

    /// <summary>Image editions: draws the ayah's highlights rows over the page image.</summary>
    public void HighliteAyaImag(highlights highlight)
    {
        DrawOverPage(AyahAreas(highlight.sura_id, highlight.aya_id), false);
    }

    /// <summary>
    /// Image editions, after a favourite or note of the ayah was saved: the page is drawn again,
    /// with the ayah's new badge, and the ayah is marked.
    /// </summary>
    public void HighliteAyaImag(highlights highlight, object record)
    {
        LoadImageMoshaf(PageNumber, App.QuranSetting.MoshafID);
        HighliteAyaImag(highlight);
    }

    /// <summary>
    /// Draws over the page as it was loaded (kept in the image's Tag): the areas in the selection
    /// colour, or with dimOthers, everything but the areas dimmed.
    /// </summary>
    private void DrawOverPage(List<highlights> areas, bool dimOthers)
    {
        var image = PageImage();
        if (image == null)
        {
            return;
        }
        image.Tag ??= image.Source;
        var page = (BitmapSource)image.Tag;
        var whole = new Rect(0, 0, page.PixelWidth, page.PixelHeight);
        var ayahArea = new GeometryGroup();
        areas.ForEach(a => ayahArea.Children.Add(new RectangleGeometry(GetRect(a, page.PixelWidth, page.PixelHeight))));

        var visual = new DrawingVisual();
        using (DrawingContext context = visual.RenderOpen())
        {
            context.DrawImage(page, whole);
            if (dimOthers)
            {
                context.DrawGeometry(DimmedPageBrush, null, new CombinedGeometry(GeometryCombineMode.Exclude, new RectangleGeometry(whole), ayahArea));
            }
            else
            {
                context.DrawGeometry(SelectedAyahBrush, null, ayahArea);
            }
        }
        var bitmap = new RenderTargetBitmap(page.PixelWidth, page.PixelHeight, 96, 96, PixelFormats.Pbgra32);
        bitmap.Render(visual);
        image.Source = bitmap;
    }

    /// <summary>
    /// The ayah under the mouse (a run of a text edition, an area of an image edition) becomes the
    /// selected ayah and is marked. The context menu calls it with no event args; a text ayah is
    /// then also found from the selection.
    /// </summary>
    private void flowDocumentScrollViewer_GotMouseCapture(object sender, MouseEventArgs e)
    {
        if (App.QuranSetting.MoshafID >= 11)
        {
            var image = PageImage();
            if (image == null || image.ActualWidth == 0)
            {
                return;
            }
            var page = (BitmapSource)(image.Tag ?? image.Source);
            var mouse = Mouse.GetPosition(image);
            var point = new Point(mouse.X * page.PixelWidth / image.ActualWidth, mouse.Y * page.PixelHeight / image.ActualHeight);
            long pageNumber = PageNumber;
            var hit = sqliteDContextUser.highlights.Where(h => h.page_id == pageNumber && h.moshaf_id == App.QuranSetting.MoshafID)
                .AsEnumerable().FirstOrDefault(h => GetRect(h, page.PixelWidth, page.PixelHeight).Contains(point));
            if (hit != null)
            {
                App.QuranSetting.SuraID = hit.sura_id;
                App.QuranSetting.AyaID = App.QuranSetting.AyahSelect = hit.aya_id;
                HighliteAyaImag(hit);
            }
            return;
        }
        var run = flowDocumentScrollViewer.InputHitTest(Mouse.GetPosition(flowDocumentScrollViewer)) as Run
                  ?? flowDocumentScrollViewer.Selection.Start.Parent as Run;
        if (run?.DataContext is ayah_madina row)
        {
            App.QuranSetting.SuraID = row.surah_id;
            App.QuranSetting.AyaID = App.QuranSetting.AyahSelect = row.ayah_number;
            HighliteAya(new ayah { ayah_number = row.ayah_number, surah_id = row.surah_id });
        }
    }

    /// <summary>
    /// Dims every ayah of the page but the selected one; also called with nulls before a
    /// recording. The next load of the page shows it whole again.
    /// </summary>
    private void MUOneAyahDark_Click(object sender, RoutedEventArgs e)
    {
        if (App.QuranSetting.MoshafID >= 11)
        {
            DrawOverPage(AyahAreas(App.QuranSetting.SuraID, App.QuranSetting.AyahSelect), true);
            return;
        }
        foreach (var run in PageInlines<Run>())
        {
            bool selected = run.DataContext is ayah_madina row && row.ayah_number == App.QuranSetting.AyahSelect && row.surah_id == App.QuranSetting.SuraID;
            run.Foreground = selected ? Brushes.Black : Brushes.LightGray;
        }
    }
    #endregion

    /// <summary>Warsh (edition 4) rows carry their glyph font like the third edition's, so they draw the same way.</summary>
    private void LoadMadinaMoshafWarsh(long pageNumber, long moshafId)
    {
        LoadMadinaMoshafV3(pageNumber, moshafId);
    }

    #region Page buttons
    // They turn the page as the tooltips the PageID setter gives them say: on an odd page BtnNext
    // turns on and BtnBack back, on an even page the other way round. BtnBackNext, on the outer
    // edge of a spread, acts as BtnBack. The page is saved as the footer saves it.
    private void BtnNext_Click(object sender, RoutedEventArgs e)
    {
        TurnPage(PageNumber % 2 != 0);
    }

    private void BtnBack_Click(object sender, RoutedEventArgs e)
    {
        TurnPage(PageNumber % 2 == 0);
    }

    private static void TurnPage(bool forward)
    {
        if (forward)
        {
            FooterUC.NextPage();
        }
        else
        {
            FooterUC.BackPage();
        }
        HomePage.FooterMainUCCode.SaveMoshafPageID();
    }
    #endregion
}
