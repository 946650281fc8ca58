// Stands in for the program's book-catalogue server: a small working replacement that answers
// GET /books from the books.json it ships, filtering, sorting and paging as the client asks.
using System;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;
using System.Threading.Tasks;

namespace BooksServer;

/// <summary>
/// The book server on http://localhost:PORT/ (loopback). Run as a program (port from the first
/// argument, default 5080, the seeded ApiUrl's) or started in-process by the tests.
/// </summary>
public static class CatalogueServer
{
    private static readonly JsonArray Books = (JsonArray)JsonNode.Parse(
        typeof(CatalogueServer).Assembly.GetManifestResourceStream("books.json"));

    public static void Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0], CultureInfo.InvariantCulture) : 5080;
        using HttpListener listener = Start(port);
        Console.WriteLine($"Book server on http://localhost:{port}/ - Ctrl+C stops it.");
        Thread.Sleep(Timeout.Infinite);
    }

    /// <summary>Starts answering on the port; disposing (or stopping) the listener ends it.</summary>
    public static HttpListener Start(int port)
    {
        var listener = new HttpListener();
        // "localhost" rather than 127.0.0.1: Windows lets a non-admin user listen on it.
        listener.Prefixes.Add($"http://localhost:{port}/");
        listener.Start();
        Task.Run(async () =>
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await listener.GetContextAsync();
                }
                catch (Exception) when (!listener.IsListening)
                {
                    return;
                }
                using HttpListenerResponse response = context.Response;
                Answer(context.Request, response);
            }
        });
        return listener;
    }

    /// <summary>
    /// /books?limit=&amp;page_index=&amp;categories=&amp;last_update=&amp;is_active=&amp;lang=&amp;sort_by=updated_at&amp;sort_type=asc|desc
    /// gives {"data":[...],"meta":{"total":N,"current_page":P,"last_page":L}}; other paths 404.
    /// </summary>
    private static void Answer(HttpListenerRequest request, HttpListenerResponse response)
    {
        if (request.Url.AbsolutePath.TrimEnd('/') != "/books")
        {
            response.StatusCode = 404;
            return;
        }
        var q = request.QueryString;
        int limit = int.TryParse(q["limit"], out int l) && l > 0 ? l : 10;
        int page = int.TryParse(q["page_index"], out int p) && p > 0 ? p : 0;
        string[] categories = q["categories"]?.Split(',');
        DateTime? after = q["last_update"] is string since ? DateTime.Parse(since, CultureInfo.InvariantCulture) : null;

        var books = Books.Where(b =>
            (categories == null || categories.Contains(b["category"].ToString()))
            && (q["is_active"] == null || (bool)b["is_active"] == (q["is_active"] == "1"))
            && (q["lang"] == null || (string)b["lang"] == q["lang"])
            && (after == null || Updated(b) > after));
        if (q["sort_by"] == "updated_at")
        {
            books = q["sort_type"] == "desc" ? books.OrderByDescending(Updated) : books.OrderBy(Updated);
        }
        var matching = books.ToList();
        var body = new JsonObject
        {
            ["data"] = new JsonArray(matching.Skip(page * limit).Take(limit).Select(b => b.DeepClone()).ToArray()),
            ["meta"] = new JsonObject
            {
                ["total"] = matching.Count,
                ["current_page"] = page,
                ["last_page"] = Math.Max(0, (matching.Count + limit - 1) / limit - 1),
            },
        };
        byte[] bytes = Encoding.UTF8.GetBytes(body.ToJsonString());
        response.ContentType = "application/json; charset=utf-8";
        response.OutputStream.Write(bytes);
    }

    private static DateTime Updated(JsonNode book) =>
        DateTime.Parse((string)book["updated_at"], CultureInfo.InvariantCulture);
}
