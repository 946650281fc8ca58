using System.Linq;
using System.Threading.Tasks;
using QuranWindows.APIs.Services;
using QuranWindows.Sqlite.DataModel;
using QuranWindows.Sqlite.Engine;

namespace QuranWindows.Services;

/// <summary>Brings the book catalogue from the book server into the content database.</summary>
public static class DownloadBooksCategoriesAuthorsInfo
{
    /// <summary>
    /// Fetches one page of books and stores them with the given Type (1 tafseer, 2 translation,
    /// 3 Quran sciences). New books are added; a book already stored is replaced only when
    /// overwrite is true. The worker loop calls it without await and checks for cancel between
    /// pages, so the work is done before it returns and the Task it gives is already complete.
    /// Nothing is stored when the server gives no answer.
    /// </summary>
    public static Task FillElasticDataBooksAsync(BookCriteriaServiceAPI criteria, bool overwrite, int type)
    {
        var page = new BooksServiceAPI().GetBooksAsync<Books>(criteria).Result;
        if (page?.Data == null)
        {
            return Task.CompletedTask;
        }
        using var db = new SqliteDContextService();
        foreach (Books book in page.Data)
        {
            book.Type = type;
            if (!db.Books.Any(b => b.id == book.id))
            {
                db.Books.Add(book);
            }
            else if (overwrite)
            {
                db.Books.Update(book);
            }
        }
        db.SaveChanges();
        return Task.CompletedTask;
    }
}
