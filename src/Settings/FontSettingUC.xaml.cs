using QuranWindows.Helpers;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace QuranWindows.UserControls.Settings
{
    /// <summary>
    /// Chooses the three fonts of GeneralSetting among the installed ones; pages drawn after Save
    /// use them, and they are kept for the next start.
    /// </summary>
    public partial class FontSettingUC : UserControl
    {
        public FontSettingUC()
        {
            InitializeComponent();
            cmbQuranTitlesFont.ItemsSource = cmbHafsFont.ItemsSource = cmbNewMadina3HafsFont.ItemsSource = Fonts.SystemFontFamilies.OrderBy(f => f.Source).ToList();
            cmbQuranTitlesFont.SelectedValue = GeneralSetting.QuranTitlesFont.Source;
            cmbHafsFont.SelectedValue = GeneralSetting.HafsFont.Source;
            cmbNewMadina3HafsFont.SelectedValue = GeneralSetting.NewMadina3HafsFont.Source;
        }

        /// <summary>
        /// A list left empty (its font is not installed here) keeps that font. Closes the settings
        /// window it sits in.
        /// </summary>
        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            GeneralSetting.QuranTitlesFont = cmbQuranTitlesFont.SelectedItem as FontFamily ?? GeneralSetting.QuranTitlesFont;
            GeneralSetting.HafsFont = cmbHafsFont.SelectedItem as FontFamily ?? GeneralSetting.HafsFont;
            GeneralSetting.NewMadina3HafsFont = cmbNewMadina3HafsFont.SelectedItem as FontFamily ?? GeneralSetting.NewMadina3HafsFont;
            GeneralSetting.Save();
            Window.GetWindow(this)?.Close();
        }
    }
}
