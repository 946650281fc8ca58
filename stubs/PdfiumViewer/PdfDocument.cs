// Stand-in for PdfiumViewer's PdfDocument. There is no PDF renderer here: a document only checks
// that the file is a PDF and counts its pages from the file's page objects. The file stays open
// until Dispose, as a document that reads its pages would keep it.
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace PdfiumViewer
{
    public sealed class PdfDocument : IDisposable
    {
        private readonly FileStream _file;

        private PdfDocument(FileStream file, int pageCount)
        {
            _file = file;
            PageCount = pageCount;
        }

        public string FileName => _file.Name;

        public int PageCount { get; }

        /// <summary>Opens a PDF file; throws InvalidDataException when the file is not a PDF.</summary>
        public static PdfDocument Load(string path)
        {
            var file = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read);
            try
            {
                var bytes = new byte[file.Length];
                file.ReadExactly(bytes);
                var text = Encoding.Latin1.GetString(bytes);
                if (!text.StartsWith("%PDF-", StringComparison.Ordinal))
                {
                    throw new InvalidDataException(path + " is not a PDF file.");
                }
                return new PdfDocument(file, CountPages(text));
            }
            catch
            {
                file.Dispose();
                throw;
            }
        }

        // Page objects written in plain text ("/Type /Page", not "/Pages"); when they sit in
        // compressed object streams, the largest page-tree "/Count" readable instead; else 0.
        private static int CountPages(string text)
        {
            int pages = Regex.Matches(text, @"/Type\s*/Page(?![A-Za-z])").Count;
            if (pages > 0)
            {
                return pages;
            }
            return Regex.Matches(text, @"/Type\s*/Pages\b[^>]*?/Count\s+(\d+)")
                .Select(m => int.Parse(m.Groups[1].Value))
                .DefaultIfEmpty(0)
                .Max();
        }

        public void Dispose() => _file.Dispose();
    }
}
