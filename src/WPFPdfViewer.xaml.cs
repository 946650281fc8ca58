/*
 * Wraps a Windows Forms MainForm, hosted as the Child of pdfHost, so WPF code can open, close,
 * zoom and page through a PDF. Loading a file is what captures the hosted form into
 * _winFormPdfHost, which the other methods then call.
 */
namespace QuranWindows.UserControls
{
    using QuranWindows.PdfiumViewer;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for WPFPdfViewer.xaml
    /// </summary>
    public partial class WPFPdfViewer : UserControl
    {
        string _pdfPath;
        public MainForm _winFormPdfHost;
        public WPFPdfViewer()
        {
            InitializeComponent();
        }

        public string PdfPath
        {
            get { return _pdfPath; }
            set
            {
                _pdfPath = value;
                // Assigning the path also opens the file.
                LoadFilePdf(_pdfPath);
            }
        }

        public void LoadFilePdf(string path)
        {
            // The form is re-read from pdfHost on each load. If Child is not a MainForm, the cast
            // yields null and the next line throws.
            _winFormPdfHost = pdfHost.Child as MainForm;
            _pdfPath = path;
            _winFormPdfHost.OpenFile(path);
        }

        public void ClosePdf()
        {
            // Any exception from closing is swallowed. Nothing happens if no file was loaded.
            try{
            if (_winFormPdfHost != null)
                _winFormPdfHost.ClosePdf();
            }
            catch
            {
            }
        }

        public void FitPage(bool isFitWidth)
        {

            // With no prior load, a new MainForm is created here instead of taken from pdfHost.
            if (_winFormPdfHost == null) _winFormPdfHost = new MainForm();
            if (isFitWidth)
                _winFormPdfHost.FitPage(global::PdfiumViewer.PdfViewerZoomMode.FitWidth);
            else
                _winFormPdfHost.FitPage(global::PdfiumViewer.PdfViewerZoomMode.None);
        }

        public void FitPage()
        {
            if (_winFormPdfHost == null) _winFormPdfHost = new MainForm();
            _winFormPdfHost.FitPage(global::PdfiumViewer.PdfViewerZoomMode.FitWidth);
        }
        public void GoToPage(int page)
        {
            // Needs LoadFilePdf to have run first, since _winFormPdfHost is otherwise null.
            _winFormPdfHost.GoToPage(page);
        }
    }
}
