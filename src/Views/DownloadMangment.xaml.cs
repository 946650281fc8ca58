using QuranWindows.Sqlite.Engine;
using QuranWindows.UserControls;
using System.Linq;
using System.Windows.Controls;

namespace QuranWindows.Views
{
    /// <summary>
    /// The books stored by the catalogue update, by title; the chosen one's details show beside
    /// the list.
    /// </summary>
    public partial class DownloadMangment : UserControl
    {
        public DownloadMangment()
        {
            InitializeComponent();
            lstBooks.ItemsSource = new SqliteDContextService().Books.OrderBy(b => b.Title).ToList();
        }

        private void lstBooks_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            bookDetails.Content = new PopupBookDeatilsUC(lstBooks.SelectedItem);
        }
    }
}
