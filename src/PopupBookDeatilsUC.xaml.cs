/*
 * Fills the book-details popup from a Books record passed in as a plain object: the constructor
 * loads the XAML, then hands the record to GetBookInfo, which writes text fields, cover gradient
 * colors and the cover image. For books of Type 2, the author line is relabelled as a language and
 * shows the language's local name, looked up by short code in the local SQLite languages table.
 * The cover image comes from a web URL, a file relative to the application folder, or a bundled
 * default cover.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using QuranWindows.Properties;
using QuranWindows.Sqlite.Engine;

namespace QuranWindows.UserControls;

public partial class PopupBookDeatilsUC
{
    public PopupBookDeatilsUC(object data)
    {
        InitializeComponent();
        // The `as` cast yields null for anything that is not a Books record, so GetBookInfo
        // returns at once and the controls keep their XAML defaults.
        GetBookInfo(data as Sqlite.DataModel.Books);
    }



    public void GetBookInfo(Sqlite.DataModel.Books? bookInfo)
    {
        if (bookInfo == null) return;

        // Type 2 books show a language in place of an author, so the caption is swapped and the
        // value comes from the languages table.
        if (bookInfo.Type == 2)
        {
            txtAuthorName.Text = Properties.Resources.Langauge;
            var lang = new SqliteDContextService().languages
                .Where(l => l.short_name == bookInfo.Lang).FirstOrDefault();

            // With no matching language row, the raw code stored in Lang is shown as it is.
            if (lang != null)
                txtBookWriterName.Text = lang.local_name;
            else
                txtBookWriterName.Text = bookInfo.Lang;
        }
        else
            txtBookWriterName.Text = bookInfo.Author_Name;


        txtBookName.Text = bookInfo.Title;
        txtDescraption.Text = bookInfo.Description;
        txtPageCount.Text = " :  " + bookInfo.Pages_Count;
        txtUpdateDate.Text = " :  " + bookInfo.Updated_At;
        txtPublishDate.Text = " :  " + bookInfo.Created_At;
        // The title is drawn over the cover only when Image_Url is null, so a book without a cover
        // image still shows its name on the default cover.
        txtTitleOnImage.Text = bookInfo.Image_Url == null ? bookInfo.Title : "";

        // ColorConverter takes strings such as "#FF336699" or named colors; a string it cannot
        // parse throws.
        if (!string.IsNullOrEmpty(bookInfo.CaverColor1))
            GrdCaverColor1.Color = (Color)ColorConverter.ConvertFromString(bookInfo.CaverColor1);

        if (!string.IsNullOrEmpty(bookInfo.CaverColor2))
            GrdCaverColor2.Color = (Color)ColorConverter.ConvertFromString(bookInfo.CaverColor2);


        if (!string.IsNullOrEmpty(bookInfo.Image_Url))
        {
            // Any value containing "http" is loaded as a remote URI. Other values are treated as
            // paths appended to the application base directory, and the default cover is used when
            // that file is missing.
            if (bookInfo.Image_Url.Contains("http"))
                ImageBook.Source = new BitmapImage(new System.Uri(bookInfo.Image_Url));
            else if (System.IO.File.Exists(System.AppDomain.CurrentDomain.BaseDirectory + bookInfo.Image_Url))
                ImageBook.Source = new BitmapImage(
                    new System.Uri(System.AppDomain.CurrentDomain.BaseDirectory + bookInfo.Image_Url));
            else
                ImageBook.Source = new BitmapImage(new System.Uri(System.AppDomain.CurrentDomain.BaseDirectory +
                                                                  "/Assets/Covers/BookDefault-tran.png"));
        }
        else
            ImageBook.Source =
                new BitmapImage(new System.Uri(System.AppDomain.CurrentDomain.BaseDirectory +
                                               "/Assets/Covers/BookDefault-tran.png"));
    }
}
