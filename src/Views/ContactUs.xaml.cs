using QuranWindows.Sqlite.DataModel;
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;

namespace QuranWindows.Views
{
    /// <summary>
    /// A message to the program's makers, sent through the mail client: a contact from the menu,
    /// or an error report on an ayah from the page's context menu.
    /// </summary>
    public partial class ContactUs : UserControl
    {
        /// <summary>1 contact, 2 error report on the ayah given to the constructor.</summary>
        public static int CheckISErrorORCallUs = 1;

        public ContactUs(object ayah)
        {
            InitializeComponent();
            txtTitle.Text = CheckISErrorORCallUs == 2 ? Properties.Resources.ErrorReport : Properties.Resources.ContactWithUS;
            if (CheckISErrorORCallUs == 2 && ayah is ayah item)
            {
                txtSubject.Text = string.Format(Properties.Resources.ErrorReportSubject, item.page_id, item.ayah_number, item.surah_id);
            }
        }

        /// <summary>
        /// Opens a new mail with the subject and message; the address is an example, like the social
        /// links of the menu.
        /// </summary>
        private void btnSend_Click(object sender, RoutedEventArgs e)
        {
            Process.Start(new ProcessStartInfo
            {
                FileName = "mailto:contact@example.com?subject=" + Uri.EscapeDataString(txtSubject.Text) + "&body=" + Uri.EscapeDataString(txtMessage.Text),
                UseShellExecute = true
            });
        }
    }
}
