using MahApps.Metro.Controls;
using QuranWindows.Sqlite.DataModel;
using QuranWindows.UserControls.Settings;

namespace QuranWindows.Views.Popup
{
    /// <summary>
    /// The one dialog window of the menu and the page's context menu: it shows the page its name
    /// asks for under that page's title.
    /// </summary>
    public partial class SettingsPopupWindow : MetroWindow
    {
        /// <summary>
        /// "SendError" reports an error in ayahObj, "videoPlayerWindow" records or plays saves
        /// (RecordPupUpUC.HearFirst says which), "fontSetting" chooses the fonts. No page reads
        /// parameter; it stays for the callers that pass it.
        /// </summary>
        public SettingsPopupWindow(string pageName, object parameter = null, ayah ayahObj = null, user_saves saves = null)
        {
            InitializeComponent();
            if (pageName == "SendError")
            {
                Title = Properties.Resources.ErrorReport;
                Content = new ContactUs(ayahObj);
            }
            else if (pageName == "videoPlayerWindow")
            {
                Title = Properties.Resources.RecordTitle;
                Content = new RecordPupUpUC(saves);
            }
            else if (pageName == "fontSetting")
            {
                Title = Properties.Resources.FontSetting;
                Content = new FontSettingUC();
            }
        }
    }
}
