using MahApps.Metro.Controls;
using QuranWindows.Sqlite.DataModel;
using QuranWindows.Sqlite.UserEngine;
using System.Windows;

namespace QuranWindows.UserControls.Dialog
{
    /// <summary>
    /// Writes the note of an ayah. The caller fills the row's ayah, page and edition; the dialog
    /// adds the text and saves it.
    /// </summary>
    public partial class CommentDialog : MetroWindow
    {
        private readonly user_notes note;
        /// <summary>True once the note is saved; closing the window otherwise leaves it false.</summary>
        public bool IsCommentAdded;

        public CommentDialog(user_notes note)
        {
            InitializeComponent();
            this.note = note;
        }

        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            note.notes_text = txtComment.Text;
            using var sqliteDContextUser = new SqliteDContextServiceUser();
            sqliteDContextUser.user_notes.Add(note);
            sqliteDContextUser.SaveChanges();
            IsCommentAdded = true;
            Close();
        }
    }
}
