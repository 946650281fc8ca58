using System;
using System.IO;
using System.Linq;
using Microsoft.Data.Sqlite;
using QuranWindows.Sqlite.Engine;
using QuranWindows.Sqlite.UserEngine;
using Xunit;

// The data folder is static: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace QuranWindows.Tests;

/// <summary>Points the data folder at a new temp folder holding both new databases.</summary>
public abstract class TempDataFolder : IDisposable
{
    private readonly string folder = Path.Combine(Path.GetTempPath(), "qw-tests-" + Guid.NewGuid().ToString("N"));

    protected TempDataFolder()
    {
        SqliteDContextService.DataFolder = folder;
        using var content = new SqliteDContextService();
        content.Database.EnsureCreated();
        using var user = new SqliteDContextServiceUser();
        user.Database.EnsureCreated();
    }

    /// <summary>Sets the user database's ApiUrl, the book server's address.</summary>
    protected static void SetApiUrl(string url)
    {
        using var user = new SqliteDContextServiceUser();
        user.Settings.Single(s => s.setting_name == "ApiUrl").setting_value = url;
        user.SaveChanges();
    }

    public virtual void Dispose()
    {
        SqliteConnection.ClearAllPools();
        Directory.Delete(folder, true);
    }
}
