/*
 * Checks the seed rows that the base class's EnsureCreated writes into new content and user
 * databases. It also checks which page QuranSetting.SetMoshafLastPage takes as an edition's last
 * page, using rows the test adds to the ayah and highlight tables.
 */
using System.Linq;
using QuranWindows.Models;
using QuranWindows.Sqlite.DataModel;
using QuranWindows.Sqlite.Engine;
using QuranWindows.Sqlite.UserEngine;
using Xunit;

namespace QuranWindows.Tests;

public class DatabaseTests : TempDataFolder
{
    [Fact]
    public void NewDatabasesHoldTheSeedRowsTheViewsRead()
    {
        using var user = new SqliteDContextServiceUser();
        var settings = user.Settings.ToDictionary(s => s.setting_name);
        Assert.Equal(("1", "1"), (settings["defultMoshafIDPageID"].setting_value, settings["defultMoshafIDPageID"].type));
        Assert.Equal(("ar", "1"), (settings["LangName"].setting_value, settings["LangName"].type));
        Assert.All(new[] { "UpdatedDateBooksTafseer", "UpdatedDateBooksTarjama", "UpdatedDateBooksAloum", "IsAutoUpdateInfo" },
            name => Assert.True(settings.ContainsKey(name)));
        // The default book server address that the other tests replace through SetApiUrl.
        Assert.Equal("http://localhost:5080/", settings["ApiUrl"].setting_value);

        using var content = new SqliteDContextService();
        Assert.Equal(new[] { "ar", "en" }, content.languages.OrderBy(l => l.sort).Select(l => l.short_name));
        Assert.Equal(new long[] { 1, 2, 3, 4 }, content.masahef.OrderBy(m => m.masahef_id).Select(m => m.masahef_id));

        // The shipped content: pages 1-4 of editions 1 and 2, both installed.
        Assert.Equal(new[] { "OldMadina", "NewMadina" }, user.masahef_download.OrderBy(m => m.masahef_id).Select(m => m.short_name));
        var setting = new QuranSetting();
        // Both shipped editions hold pages 1 to 4, so each gives 4.
        setting.SetMoshafLastPage(1);
        Assert.Equal(4, setting.MoshafLastPage);
        setting.SetMoshafLastPage(2);
        Assert.Equal(4, setting.MoshafLastPage);
    }

    [Fact]
    public void SetMoshafLastPageTakesTheEditionsContent()
    {
        using (var content = new SqliteDContextService())
        {
            // Edition 2 gets pages 3 and 7 besides its shipped pages 1 to 4, so its largest page
            // becomes 7.
            content.ayah_madina.AddRange(
                new ayah_madina { Masahef_id = 2, page_id = 3, Text = "a" },
                new ayah_madina { Masahef_id = 2, page_id = 7, Text = "b" },
                new ayah_madina { Masahef_id = 1, page_id = 604, Text = "c" });
            content.SaveChanges();
        }
        using (var user = new SqliteDContextServiceUser())
        {
            // Edition 11 has no ayah rows. The test expects it to take its largest highlight page,
            // 9.
            user.highlights.AddRange(
                new highlights { moshaf_id = 11, page_id = 5 },
                new highlights { moshaf_id = 11, page_id = 9 },
                new highlights { moshaf_id = 12, page_id = 20 });
            user.SaveChanges();
        }
        var setting = new QuranSetting();

        setting.SetMoshafLastPage(2);
        Assert.Equal(7, setting.MoshafLastPage);
        setting.SetMoshafLastPage(11);
        Assert.Equal(9, setting.MoshafLastPage);
        // Edition 3 has no ayah or highlight rows, so the expected page is 0.
        setting.SetMoshafLastPage(3);
        Assert.Equal(0, setting.MoshafLastPage);
    }
}
