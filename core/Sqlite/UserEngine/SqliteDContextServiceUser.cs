using Microsoft.EntityFrameworkCore;
using QuranWindows.Sqlite.DataModel;
using QuranWindows.Sqlite.Engine;

namespace QuranWindows.Sqlite.UserEngine;

/// <summary>
/// The user database: settings, favourites, notes, recordings, the reading-stop mark, the image
/// editions' ayah areas and the installed editions.
/// </summary>
public class SqliteDContextServiceUser : DbContext
{
    public DbSet<settings> Settings { get; set; }
    public DbSet<user_favorites> user_favorites { get; set; }
    public DbSet<user_notes> user_notes { get; set; }
    public DbSet<user_saves> user_saves { get; set; }
    public DbSet<user_fasil> user_fasil { get; set; }
    public DbSet<highlights> highlights { get; set; }
    public DbSet<markerRectangles> markerRectangles { get; set; }
    public DbSet<masahef_download> masahef_download { get; set; }

    protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
    {
        optionsBuilder.UseSqlite(SqliteDContextService.DataSource("user.db"));
    }

    protected override void OnModelCreating(ModelBuilder modelBuilder)
    {
        // defultMoshafIDPageID keeps the edition in setting_value and its page in type; LangName
        // keeps the language's short name and, in type, its languages_id.
        modelBuilder.Entity<settings>().HasData(
            new settings { setting_name = "defultMoshafIDPageID", setting_value = "1", type = "1" },
            new settings { setting_name = "LangName", setting_value = "ar", type = "1" },
            new settings { setting_name = "UpdatedDateBooksTafseer" },
            new settings { setting_name = "UpdatedDateBooksTarjama" },
            new settings { setting_name = "UpdatedDateBooksAloum" },
            new settings { setting_name = "IsAutoUpdateInfo", setting_value = "1" },
            new settings { setting_name = "ApiUrl", setting_value = "http://localhost:5080/" });
        // The editions whose content ships (SqliteDContextService), by their resource keys.
        modelBuilder.Entity<masahef_download>().HasData(
            new masahef_download { masahef_id = 1, short_name = "OldMadina" },
            new masahef_download { masahef_id = 2, short_name = "NewMadina" });
    }
}
