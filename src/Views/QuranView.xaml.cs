using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using QuranWindows.UserControls;

namespace QuranWindows.Views;

/// <summary>
/// The Quran body, built once (Singleton&lt;QuranView&gt;): the footer shows the two-page or the
/// list view in its frame and resets its player on every page turn.
/// </summary>
public partial class QuranView : Page
{
    public static Frame frameBodyCode;
    public static PlayerUC PlayerUCCode;
    public static ToggleButton btnOpenPlayerPanalCode;

    /// <summary>The saved language's id, set from App.AppSettings by the footer and the pages.</summary>
    public static short Language_Defult;

    public QuranView()
    {
        InitializeComponent();
        frameBodyCode = frameBodyXaml;
        PlayerUCCode = PlayerUC;
        btnOpenPlayerPanalCode = btnOpenPlayerPanal;
    }

    /// <summary>Shows or hides the recitation player.</summary>
    private void btnOpenPlayerPanal_Click(object sender, RoutedEventArgs e)
    {
        PlayerUC.Visibility = btnOpenPlayerPanal.IsChecked == true ? Visibility.Visible : Visibility.Collapsed;
    }
}
