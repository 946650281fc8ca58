using System;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;
using QuranWindows.APIs.Models;
using QuranWindows.Sqlite.UserEngine;

namespace QuranWindows.APIs.Services;

/// <summary>The client of the book-catalogue server whose address is the ApiUrl setting.</summary>
public class BooksServiceAPI
{
    private static readonly HttpClient Client = new() { Timeout = TimeSpan.FromSeconds(30) };
    private static readonly JsonSerializerOptions Json = new() { PropertyNameCaseInsensitive = true };

    /// <summary>
    /// One page of books matching the criteria; null when the server cannot be reached or answers
    /// an error. Callers block on .Result on the UI thread, so every await leaves that thread's
    /// context (ConfigureAwait(false)). T names the item type the caller expects (Books).
    /// </summary>
    public async Task<BooksModelAPI> GetBooksAsync<T>(BookCriteriaServiceAPI criteria)
    {
        string apiUrl;
        using (var db = new SqliteDContextServiceUser())
        {
            apiUrl = db.Settings.Where(s => s.setting_name == "ApiUrl").Select(s => s.setting_value).First();
        }
        try
        {
            using HttpResponseMessage response = await Client.GetAsync(new Uri(new Uri(apiUrl), Query(criteria))).ConfigureAwait(false);
            if (!response.IsSuccessStatusCode)
            {
                return null;
            }
            await using var body = await response.Content.ReadAsStreamAsync().ConfigureAwait(false);
            return await JsonSerializer.DeserializeAsync<BooksModelAPI>(body, Json).ConfigureAwait(false);
        }
        catch (Exception e) when (e is HttpRequestException or TaskCanceledException)
        {
            return null;
        }
    }

    /// <summary>"books?name=value&amp;..." with each criteria value that is set.</summary>
    private static string Query(BookCriteriaServiceAPI c)
    {
        (string name, object value)[] pairs =
        {
            ("limit", c.limit),
            ("page_index", c.pageIndex),
            ("sort_by", c.isSortByUpdatedAt ? "updated_at" : null),
            ("sort_type", c.isSortTypeDESC ? "desc" : c.isSortTypeASC ? "asc" : null),
            ("last_update", c.last_update),
            ("categories", c.categories),
            ("is_active", c.is_active),
            ("with_books_having_docs", c.with_books_having_docs),
            ("lang", c.lang),
        };
        return "books?" + string.Join("&", pairs
            .Select(p => (p.name, value: Convert.ToString(p.value, CultureInfo.InvariantCulture)))
            .Where(p => !string.IsNullOrEmpty(p.value))
            .Select(p => p.name + "=" + Uri.EscapeDataString(p.value)));
    }
}
