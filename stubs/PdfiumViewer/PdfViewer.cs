// Stand-in for PdfiumViewer's PdfViewer control. It renders no PDF page: it shows, as text, the
// open document's file name, the current page and the zoom mode, and says that pages are not drawn.
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace PdfiumViewer
{
    public class PdfViewer : Control
    {
        private PdfDocument _document;
        private PdfViewerZoomMode _zoomMode;
        private int _page;

        public PdfViewer()
        {
            DoubleBuffered = true;
            ResizeRedraw = true;
        }

        /// <summary>The shown document, or null. The viewer does not dispose it.</summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public PdfDocument Document
        {
            get => _document;
            set
            {
                _document = value;
                _page = 0;
                Invalidate();
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public PdfViewerZoomMode ZoomMode
        {
            get => _zoomMode;
            set
            {
                _zoomMode = value;
                Invalidate();
            }
        }

        /// <summary>The shown page, from 0; kept within the document's pages.</summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int Page
        {
            get => _page;
            set
            {
                int last = _document == null ? 0 : Math.Max(_document.PageCount - 1, 0);
                _page = Math.Clamp(value, 0, last);
                Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            string text = _document == null
                ? "No PDF open."
                : $"{Path.GetFileName(_document.FileName)}\r\n" +
                  $"Page {_page + 1} of {_document.PageCount}, zoom: {_zoomMode}\r\n" +
                  "(PDF pages are not drawn: this build has no PDF renderer.)";
            TextRenderer.DrawText(e.Graphics, text, Font, ClientRectangle, ForeColor,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak);
        }
    }
}
