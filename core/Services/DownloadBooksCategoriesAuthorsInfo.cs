using System;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using QuranWindows.APIs.Services;
using QuranWindows.Sqlite.DataModel;
using QuranWindows.Sqlite.Engine;
using QuranWindows.Sqlite.UserEngine;

namespace QuranWindows.Services;

/// <summary>Brings the book catalogue from the book server into the content database.</summary>
public static class DownloadBooksCategoriesAuthorsInfo
{
    /// <summary>
    /// Fetches one page of books and stores them with the given Type (1 tafseer, 2 translation,
    /// 3 Quran sciences). New books are added; a book already stored is replaced only when
    /// overwrite is true. The work is done before it returns: the worker loop waits for the Task
    /// it gives and checks for cancel between pages. When the server gives no answer nothing is
    /// stored and the Task fails, so the caller does not take the page as stored.
    /// </summary>
    public static Task FillElasticDataBooksAsync(BookCriteriaServiceAPI criteria, bool overwrite, int type)
    {
        var page = new BooksServiceAPI().GetBooksAsync<Books>(criteria).Result;
        if (page?.Data == null)
        {
            return Task.FromException(new HttpRequestException("The book server gave no answer for page " + criteria.pageIndex + "."));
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

    /// <summary>
    /// The start-up update, unless the IsAutoUpdateInfo setting is "0": the update page's
    /// incremental update of the three categories, in the background. Each category asks for the
    /// books changed since its stored date (the page's criteria and page sizes), stores every page
    /// and then stamps the date in the page's format. As on the page, a category whose first call
    /// gives no answer, or no new book, keeps its date; a later page with no answer ends the
    /// update, and the categories not yet stamped keep theirs. Start-up does not wait for the task.
    /// </summary>
    public static Task AutoUpdateBooksAsync()
    {
        using (var user = new SqliteDContextServiceUser())
        {
            if (user.Settings.Where(s => s.setting_name == "IsAutoUpdateInfo").Select(s => s.setting_value).FirstOrDefault() == "0")
            {
                return Task.CompletedTask;
            }
        }
        return Task.Run(() =>
        {
            foreach (var (categories, type, dateSetting, limit) in new[]
                { ("304", 1, "UpdatedDateBooksTafseer", 5), ("306", 2, "UpdatedDateBooksTarjama", 5), ("3", 3, "UpdatedDateBooksAloum", 10) })
            {
                using var user = new SqliteDContextServiceUser();
                var updated = user.Settings.First(s => s.setting_name == dateSetting);
                BookCriteriaServiceAPI Criteria(int pageIndex) => new()
                {
                    isSortTypeASC = true, limit = limit, pageIndex = pageIndex, isSortByUpdatedAt = true, isSortTypeDESC = true,
                    last_update = updated.setting_value, categories = categories, is_active = "1", with_books_having_docs = 0, lang = ""
                };
                var first = new BooksServiceAPI().GetBooksAsync<Books>(Criteria(0)).Result;
                if (first == null || first.Meta.Total == 0)
                {
                    continue;
                }
                for (int page = 0; page <= first.Meta.LastPage; page++)
                {
                    FillElasticDataBooksAsync(Criteria(page), true, type).Wait();
                }
                updated.setting_value = DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.CreateSpecificCulture("en"));
                user.SaveChanges();
            }
        });
    }
}
