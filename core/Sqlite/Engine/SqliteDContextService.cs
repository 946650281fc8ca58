using System;
using System.IO;
using Microsoft.EntityFrameworkCore;
using QuranWindows.Sqlite.DataModel;

namespace QuranWindows.Sqlite.Engine;

/// <summary>
/// The content database: Quran text, editions, surahs, languages, books and recitation timings.
/// The tables are created empty (but for the editions and languages) until content is installed.
/// </summary>
public class SqliteDContextService : DbContext
{
    /// <summary>The folder both databases live in: data/ beside the program unless moved.</summary>
    public static string DataFolder { get; set; } = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data");

    public DbSet<ayah> ayah { get; set; }
    public DbSet<ayah_madina> ayah_madina { get; set; }
    public DbSet<masahef> masahef { get; set; }
    public DbSet<surah> surah { get; set; }
    public DbSet<languages> languages { get; set; }
    public DbSet<Books> Books { get; set; }
    public DbSet<audio_tracks> audio_tracks { get; set; }
    public DbSet<audio_timing> audio_timing { get; set; }

    internal static string DataSource(string fileName)
    {
        Directory.CreateDirectory(DataFolder);
        return "Data Source=" + Path.Combine(DataFolder, fileName);
    }

    protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
    {
        optionsBuilder.UseSqlite(DataSource("quran.db"));
    }

    protected override void OnModelCreating(ModelBuilder modelBuilder)
    {
        // Each short_name is a resource key of the program.
        modelBuilder.Entity<masahef>().HasData(
            new masahef { masahef_id = 1, short_name = "OldMadina", rewaya_id = 1 },
            new masahef { masahef_id = 2, short_name = "NewMadina", rewaya_id = 1 },
            new masahef { masahef_id = 3, short_name = "MadinaV3", rewaya_id = 1 },
            new masahef { masahef_id = 4, short_name = "Warsh", rewaya_id = 2 });
        modelBuilder.Entity<languages>().HasData(
            new languages { languages_id = 1, short_name = "ar", local_name = "العربية", isActive = true, sort = 1 },
            new languages { languages_id = 2, short_name = "en", local_name = "English", isActive = true, sort = 2 });
    }
}
