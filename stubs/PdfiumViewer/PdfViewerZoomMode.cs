// Stand-in for PdfiumViewer's PdfViewerZoomMode: how a page is fitted into the viewer.
namespace PdfiumViewer
{
    public enum PdfViewerZoomMode
    {
        None,
        FitHeight,
        FitWidth,
    }
}
