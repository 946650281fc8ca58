/*
 * Tests the books client and the book download service against an HTTP server started in-process
 * for each test instance. The base class gives every test new databases in a temp folder, and the
 * constructor points the user database's ApiUrl at the server. Some tests then move ApiUrl to a
 * wrong path or an unused port so that a request gets no usable answer. Other tests swap in a
 * server that fails on later pages. Dispose closes the server before the base class deletes the
 * folder.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using QuranWindows.APIs.Services;
using QuranWindows.Services;
using QuranWindows.Sqlite.DataModel;
using QuranWindows.Sqlite.Engine;
using QuranWindows.Sqlite.UserEngine;
using Xunit;

namespace QuranWindows.Tests;

/// <summary>The books client and download service against the in-process book server.</summary>
public class BooksTests : TempDataFolder
{
    /// <summary>
    /// Field initializers run before the constructor body, so the port is chosen before the server
    /// starts on it.
    /// </summary>
    private readonly int port = FreePort();
    private readonly HttpListener server;

    public BooksTests()
    {
        server = BooksServer.CatalogueServer.Start(port);
        // The trailing slash matters here: the tests build other addresses by swapping this base
        // URL.
        SetApiUrl($"http://localhost:{port}/");
    }

    /// <summary>
    /// Binding to port 0 makes the system pick an unused loopback port. Stopping the probe releases
    /// the port, so the caller can listen on it. A caller that leaves it unused gets a refused
    /// connection there.
    /// </summary>
    private static int FreePort()
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return port;
    }

    /// <summary>A UI thread blocked on .Result: nothing posted to it ever runs.</summary>
    private sealed class BlockedUiContext : SynchronizationContext
    {
        /// <summary>
        /// Send is left as it is. Post discards its callback, so a continuation that resumes on
        /// this context never runs and its task never completes.
        /// </summary>
        public override void Post(SendOrPostCallback d, object state) { }
    }

    /// <summary>
    /// Builds the request criteria the tests send: newest updates first, active books only, with an
    /// optional lower bound on the update date.
    /// </summary>
    private static BookCriteriaServiceAPI Tafseer(int limit, int pageIndex, string lastUpdate = null) => new()
    {
        limit = limit, pageIndex = pageIndex, isSortByUpdatedAt = true, isSortTypeDESC = true,
        last_update = lastUpdate, categories = "304", is_active = "1", lang = "",
    };

    [Fact]
    public void GetBooksAsyncSendsTheCriteriaAndReturnsWhileTheCallerBlocks()
    {
        var previous = SynchronizationContext.Current;
        // Installed on the test thread before the call, so any await inside GetBooksAsync captures
        // this context unless it opts out.
        SynchronizationContext.SetSynchronizationContext(new BlockedUiContext());
        try
        {
#pragma warning disable xUnit1031 // blocks on purpose, as the UI thread does
            var call = new BooksServiceAPI().GetBooksAsync<Books>(Tafseer(2, 1, "2024-01-01 00:00:00"));
            // Blocks like a UI thread calling .Result. If an await resumed on the blocked context,
            // Wait would time out after 20 seconds.
            Assert.True(call.Wait(TimeSpan.FromSeconds(20)), "an await came back to the blocked context");
            // Active tafseer books updated after 2024: ids 4, 3, 2 newest first; page 1 of 2 holds 2.
            Assert.Equal((3, 1, 1), (call.Result.Meta.Total, call.Result.Meta.CurrentPage, call.Result.Meta.LastPage));
            // Worked page math: three books at limit 2 fill page 0 with two books, so page 1 holds
            // only the oldest, id 2.
            Assert.Equal(2, Assert.Single(call.Result.Data).id);
#pragma warning restore xUnit1031
        }
        finally
        {
            SynchronizationContext.SetSynchronizationContext(previous);
        }
    }

    /// <summary>UpdateAppUC shows "no new update" on a total of 0; the last page stays 0, not -1.</summary>
    [Fact]
    public async Task GetBooksAsyncAnswersAnEmptyPageWhenNothingIsNewer()
    {
        // The date bound lies past every book, so the server matches nothing.
        var page = await new BooksServiceAPI().GetBooksAsync<Books>(Tafseer(5, 0, "2100-01-01 00:00:00"));
        Assert.Equal((0, 0), (page.Meta.Total, page.Meta.LastPage));
        Assert.Empty(page.Data);
    }

    [Fact]
    public async Task GetBooksAsyncIsNullWithoutAnAnswer()
    {
        // An unknown path and, below, a port nobody listens on each make GetBooksAsync give null
        // rather than throw.
        SetApiUrl($"http://localhost:{port}/missing/");
        Assert.Null(await new BooksServiceAPI().GetBooksAsync<Books>(Tafseer(2, 0)));
        SetApiUrl($"http://localhost:{FreePort()}/");
        Assert.Null(await new BooksServiceAPI().GetBooksAsync<Books>(Tafseer(2, 0)));
    }

    [Fact]
    public async Task FillElasticDataBooksAsyncStoresThePageOverwritesOnlyWhenAskedAndFailsWithoutAnAnswer()
    {
        using (var db = new SqliteDContextService())
        {
            // Marker values that differ from the server's copy of book 4, so the asserts can tell
            // whether it was overwritten.
            db.Books.Add(new Books { id = 4, Title = "old", Type = 9 });
            db.SaveChanges();
        }

        // With overwrite false, only the missing ids 1 to 3 are added. The last argument shows up
        // as each new book's Type, as the next asserts check.
        await DownloadBooksCategoriesAuthorsInfo.FillElasticDataBooksAsync(Tafseer(10, 0), false, 1);
        using (var db = new SqliteDContextService())
        {
            Assert.Equal(new long[] { 1, 2, 3, 4 }, db.Books.OrderBy(b => b.id).Select(b => b.id));
            Assert.All(db.Books.Where(b => b.id != 4), b => Assert.Equal(1, b.Type));
            var kept = db.Books.Single(b => b.id == 4);
            Assert.Equal(("old", 9), (kept.Title, kept.Type));
        }

        // The same page again with overwrite true replaces book 4 with the server's title, author
        // and Type.
        await DownloadBooksCategoriesAuthorsInfo.FillElasticDataBooksAsync(Tafseer(10, 0), true, 1);
        using (var db = new SqliteDContextService())
        {
            var book = db.Books.Single(b => b.id == 4);
            Assert.Equal(("A Plain Commentary on the Quran", "Yusuf Adams", 1), (book.Title, book.Author_Name, book.Type));
        }

        // The update page's worker waits for each page: a page with no answer must fail it.
        SetApiUrl($"http://localhost:{FreePort()}/");
        // Unlike GetBooksAsync, which gives null without an answer, this method lets
        // HttpRequestException escape.
        await Assert.ThrowsAsync<HttpRequestException>(() => DownloadBooksCategoriesAuthorsInfo.FillElasticDataBooksAsync(Tafseer(10, 0), true, 1));
    }

    /// <summary>A server whose every query has two pages: page 0 holds no book, page 1 fails.</summary>
    private static HttpListener FailingSecondPage(int port)
    {
        var listener = new HttpListener();
        listener.Prefixes.Add($"http://localhost:{port}/");
        listener.Start();
        Task.Run(async () =>
        {
            while (listener.IsListening)
            {
                var context = await listener.GetContextAsync();
                using var response = context.Response;
                // Every page index other than "0" gets status 500. Disposing the response at the
                // end of the iteration sends it.
                if (context.Request.QueryString["page_index"] != "0")
                {
                    response.StatusCode = 500;
                    continue;
                }
                // A total of 2 with last_page 1 makes the client go on to page 1, which fails.
                response.OutputStream.Write(Encoding.UTF8.GetBytes("{\"data\":[],\"meta\":{\"total\":2,\"current_page\":0,\"last_page\":1}}"));
            }
        });
        return listener;
    }

    [Fact]
    public async Task AutoUpdateStoresEachCategoryAndStampsItsDateWhenOnAndAnswered()
    {
        string[] dates = { "UpdatedDateBooksTafseer", "UpdatedDateBooksTarjama", "UpdatedDateBooksAloum" };
        void SetAutoUpdate(string value)
        {
            using var user = new SqliteDContextServiceUser();
            user.Settings.Single(s => s.setting_name == "IsAutoUpdateInfo").setting_value = value;
            user.SaveChanges();
        }
        string[] Stamped()
        {
            using var user = new SqliteDContextServiceUser();
            return dates.Where(d => user.Settings.Single(s => s.setting_name == d).setting_value != null).ToArray();
        }

        SetAutoUpdate("0");
        // With auto update off, the call returns without storing or stamping anything.
        await DownloadBooksCategoriesAuthorsInfo.AutoUpdateBooksAsync();
        SetAutoUpdate("1");
        SetApiUrl($"http://localhost:{FreePort()}/");
        // On, but nothing listens on the port: the call completes without throwing.
        await DownloadBooksCategoriesAuthorsInfo.AutoUpdateBooksAsync();
        // A page after the first with no answer: the update fails and stamps no date.
        int failing = FreePort();
        using (FailingSecondPage(failing))
        {
            SetApiUrl($"http://localhost:{failing}/");
            // The failure of a later page surfaces as an AggregateException.
            await Assert.ThrowsAsync<AggregateException>(DownloadBooksCategoriesAuthorsInfo.AutoUpdateBooksAsync);
        }
        // None of the three attempts above stamped a date or stored a book.
        Assert.Empty(Stamped());
        using (var db = new SqliteDContextService())
        {
            Assert.Empty(db.Books);
        }

        SetApiUrl($"http://localhost:{port}/");
        await DownloadBooksCategoriesAuthorsInfo.AutoUpdateBooksAsync();
        // With the real server, all three categories are stamped, in the order of dates.
        Assert.Equal(dates, Stamped());
        using (var db = new SqliteDContextService())
        {
            // The active books: 4 tafseer, 3 translations, 3 Quran sciences.
            Assert.Equal(new[] { (1, 4), (2, 3), (3, 3) }, db.Books.AsEnumerable().GroupBy(b => b.Type).OrderBy(g => g.Key).Select(g => (g.Key, g.Count())));
        }
    }

    public override void Dispose()
    {
        ((IDisposable)server).Dispose();
        base.Dispose();
    }
}
