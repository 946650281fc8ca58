using System.Windows.Forms;
using PdfiumViewer;

namespace QuranWindows.PdfiumViewer
{
    /// <summary>
    /// The PDF viewer that WPFPdfViewer hosts in a WindowsFormsHost. Despite its name it is a
    /// UserControl, since a host's child cannot be a top-level Form. It owns the open document.
    /// </summary>
    public class MainForm : UserControl
    {
        private readonly PdfViewer _viewer = new PdfViewer { Dock = DockStyle.Fill };

        public MainForm()
        {
            Controls.Add(_viewer);
        }

        /// <summary>Opens a PDF file in place of the open one, at its first page.</summary>
        public void OpenFile(string path)
        {
            var document = PdfDocument.Load(path);
            ClosePdf();
            _viewer.Document = document;
        }

        /// <summary>Closes the open document, if any, and releases its file.</summary>
        public void ClosePdf()
        {
            var document = _viewer.Document;
            _viewer.Document = null;
            document?.Dispose();
        }

        public void FitPage(PdfViewerZoomMode mode)
        {
            _viewer.ZoomMode = mode;
        }

        /// <summary>Shows the given page, counted from 1; a number past either end shows that end.</summary>
        public void GoToPage(int page)
        {
            _viewer.Page = page - 1;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                ClosePdf();
            }
            base.Dispose(disposing);
        }
    }
}
