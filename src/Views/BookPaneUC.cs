using System.Windows.Controls;
using System.Windows.Navigation;

namespace QuranWindows.Views;

/// <summary>
/// What the commentary and translation views share: the Quran page pane (QuranView3 in
/// FrameQuranView3Code), which FooterUC turns, beside the book's page. Nothing in this program
/// opens these views yet, so they hold only what the footer calls.
/// </summary>
public class BookPaneUC : UserControl
{
    public QuranView3 QuranView3 = new QuranView3();
    public Frame FrameQuranView3Code = new Frame { NavigationUIVisibility = NavigationUIVisibility.Hidden };
    private readonly TextBlock txtBookPage = new TextBlock { Margin = new System.Windows.Thickness(16) };

    public BookPaneUC()
    {
        var grid = new Grid();
        grid.ColumnDefinitions.Add(new ColumnDefinition());
        grid.ColumnDefinitions.Add(new ColumnDefinition());
        Grid.SetColumn(txtBookPage, 1);
        grid.Children.Add(FrameQuranView3Code);
        grid.Children.Add(txtBookPage);
        Content = grid;
    }

    protected void ShowBookPage(string book, long pageId)
    {
        txtBookPage.Text = book + " - " + pageId;
    }
}
