using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using QuranWindows.Sqlite.DataModel;

namespace QuranWindows.Sqlite.Engine;

/// <summary>
/// The content database: Quran text, editions, surahs, languages, books and recitation timings.
/// Pages 1-4 of editions 1 and 2 and a placeholder recitation of Al-Fatiha ship in it; more
/// content is installed as rows of the same tables.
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

    /// <summary>
    /// The shipped ayahs as (surah, ayah, page, text), on the Madina mushaf's pages: page 1 is
    /// Al-Fatiha, pages 2-4 are Al-Baqarah 1-5, 6-16 and 17-24.
    /// </summary>
    private static readonly (long surah, long ayah, long page, string text)[] ShippedAyahs =
    {
        (1, 1, 1, "بِسۡمِ ٱللَّهِ ٱلرَّحۡمَٰنِ ٱلرَّحِيمِ"),
        (1, 2, 1, "ٱلۡحَمۡدُ لِلَّهِ رَبِّ ٱلۡعَٰلَمِينَ"),
        (1, 3, 1, "ٱلرَّحۡمَٰنِ ٱلرَّحِيمِ"),
        (1, 4, 1, "مَٰلِكِ يَوۡمِ ٱلدِّينِ"),
        (1, 5, 1, "إِيَّاكَ نَعۡبُدُ وَإِيَّاكَ نَسۡتَعِينُ"),
        (1, 6, 1, "ٱهۡدِنَا ٱلصِّرَٰطَ ٱلۡمُسۡتَقِيمَ"),
        (1, 7, 1, "صِرَٰطَ ٱلَّذِينَ أَنۡعَمۡتَ عَلَيۡهِمۡ غَيۡرِ ٱلۡمَغۡضُوبِ عَلَيۡهِمۡ وَلَا ٱلضَّآلِّينَ"),
        (2, 1, 2, "الٓمٓ"),
        (2, 2, 2, "ذَٰلِكَ ٱلۡكِتَٰبُ لَا رَيۡبَۛ فِيهِۛ هُدٗى لِّلۡمُتَّقِينَ"),
        (2, 3, 2, "ٱلَّذِينَ يُؤۡمِنُونَ بِٱلۡغَيۡبِ وَيُقِيمُونَ ٱلصَّلَوٰةَ وَمِمَّا رَزَقۡنَٰهُمۡ يُنفِقُونَ"),
        (2, 4, 2, "وَٱلَّذِينَ يُؤۡمِنُونَ بِمَآ أُنزِلَ إِلَيۡكَ وَمَآ أُنزِلَ مِن قَبۡلِكَ وَبِٱلۡأٓخِرَةِ هُمۡ يُوقِنُونَ"),
        (2, 5, 2, "أُوْلَـٰٓئِكَ عَلَىٰ هُدٗى مِّن رَّبِّهِمۡۖ وَأُوْلَـٰٓئِكَ هُمُ ٱلۡمُفۡلِحُونَ"),
        (2, 6, 3, "إِنَّ ٱلَّذِينَ كَفَرُواْ سَوَآءٌ عَلَيۡهِمۡ ءَأَنذَرۡتَهُمۡ أَمۡ لَمۡ تُنذِرۡهُمۡ لَا يُؤۡمِنُونَ"),
        (2, 7, 3, "خَتَمَ ٱللَّهُ عَلَىٰ قُلُوبِهِمۡ وَعَلَىٰ سَمۡعِهِمۡۖ وَعَلَىٰٓ أَبۡصَٰرِهِمۡ غِشَٰوَةٞۖ وَلَهُمۡ عَذَابٌ عَظِيمٞ"),
        (2, 8, 3, "وَمِنَ ٱلنَّاسِ مَن يَقُولُ ءَامَنَّا بِٱللَّهِ وَبِٱلۡيَوۡمِ ٱلۡأٓخِرِ وَمَا هُم بِمُؤۡمِنِينَ"),
        (2, 9, 3, "يُخَٰدِعُونَ ٱللَّهَ وَٱلَّذِينَ ءَامَنُواْ وَمَا يَخۡدَعُونَ إِلَّآ أَنفُسَهُمۡ وَمَا يَشۡعُرُونَ"),
        (2, 10, 3, "فِي قُلُوبِهِم مَّرَضٞ فَزَادَهُمُ ٱللَّهُ مَرَضٗاۖ وَلَهُمۡ عَذَابٌ أَلِيمُۢ بِمَا كَانُواْ يَكۡذِبُونَ"),
        (2, 11, 3, "وَإِذَا قِيلَ لَهُمۡ لَا تُفۡسِدُواْ فِي ٱلۡأَرۡضِ قَالُوٓاْ إِنَّمَا نَحۡنُ مُصۡلِحُونَ"),
        (2, 12, 3, "أَلَآ إِنَّهُمۡ هُمُ ٱلۡمُفۡسِدُونَ وَلَٰكِن لَّا يَشۡعُرُونَ"),
        (2, 13, 3, "وَإِذَا قِيلَ لَهُمۡ ءَامِنُواْ كَمَآ ءَامَنَ ٱلنَّاسُ قَالُوٓاْ أَنُؤۡمِنُ كَمَآ ءَامَنَ ٱلسُّفَهَآءُۗ أَلَآ إِنَّهُمۡ هُمُ ٱلسُّفَهَآءُ وَلَٰكِن لَّا يَعۡلَمُونَ"),
        (2, 14, 3, "وَإِذَا لَقُواْ ٱلَّذِينَ ءَامَنُواْ قَالُوٓاْ ءَامَنَّا وَإِذَا خَلَوۡاْ إِلَىٰ شَيَٰطِينِهِمۡ قَالُوٓاْ إِنَّا مَعَكُمۡ إِنَّمَا نَحۡنُ مُسۡتَهۡزِءُونَ"),
        (2, 15, 3, "ٱللَّهُ يَسۡتَهۡزِئُ بِهِمۡ وَيَمُدُّهُمۡ فِي طُغۡيَٰنِهِمۡ يَعۡمَهُونَ"),
        (2, 16, 3, "أُوْلَـٰٓئِكَ ٱلَّذِينَ ٱشۡتَرَوُاْ ٱلضَّلَٰلَةَ بِٱلۡهُدَىٰ فَمَا رَبِحَت تِّجَٰرَتُهُمۡ وَمَا كَانُواْ مُهۡتَدِينَ"),
        (2, 17, 4, "مَثَلُهُمۡ كَمَثَلِ ٱلَّذِي ٱسۡتَوۡقَدَ نَارٗا فَلَمَّآ أَضَآءَتۡ مَا حَوۡلَهُۥ ذَهَبَ ٱللَّهُ بِنُورِهِمۡ وَتَرَكَهُمۡ فِي ظُلُمَٰتٖ لَّا يُبۡصِرُونَ"),
        (2, 18, 4, "صُمُّۢ بُكۡمٌ عُمۡيٞ فَهُمۡ لَا يَرۡجِعُونَ"),
        (2, 19, 4, "أَوۡ كَصَيِّبٖ مِّنَ ٱلسَّمَآءِ فِيهِ ظُلُمَٰتٞ وَرَعۡدٞ وَبَرۡقٞ يَجۡعَلُونَ أَصَٰبِعَهُمۡ فِيٓ ءَاذَانِهِم مِّنَ ٱلصَّوَٰعِقِ حَذَرَ ٱلۡمَوۡتِۚ وَٱللَّهُ مُحِيطُۢ بِٱلۡكَٰفِرِينَ"),
        (2, 20, 4, "يَكَادُ ٱلۡبَرۡقُ يَخۡطَفُ أَبۡصَٰرَهُمۡۖ كُلَّمَآ أَضَآءَ لَهُم مَّشَوۡاْ فِيهِ وَإِذَآ أَظۡلَمَ عَلَيۡهِمۡ قَامُواْۚ وَلَوۡ شَآءَ ٱللَّهُ لَذَهَبَ بِسَمۡعِهِمۡ وَأَبۡصَٰرِهِمۡۚ إِنَّ ٱللَّهَ عَلَىٰ كُلِّ شَيۡءٖ قَدِيرٞ"),
        (2, 21, 4, "يَـٰٓأَيُّهَا ٱلنَّاسُ ٱعۡبُدُواْ رَبَّكُمُ ٱلَّذِي خَلَقَكُمۡ وَٱلَّذِينَ مِن قَبۡلِكُمۡ لَعَلَّكُمۡ تَتَّقُونَ"),
        (2, 22, 4, "ٱلَّذِي جَعَلَ لَكُمُ ٱلۡأَرۡضَ فِرَٰشٗا وَٱلسَّمَآءَ بِنَآءٗ وَأَنزَلَ مِنَ ٱلسَّمَآءِ مَآءٗ فَأَخۡرَجَ بِهِۦ مِنَ ٱلثَّمَرَٰتِ رِزۡقٗا لَّكُمۡۖ فَلَا تَجۡعَلُواْ لِلَّهِ أَندَادٗا وَأَنتُمۡ تَعۡلَمُونَ"),
        (2, 23, 4, "وَإِن كُنتُمۡ فِي رَيۡبٖ مِّمَّا نَزَّلۡنَا عَلَىٰ عَبۡدِنَا فَأۡتُواْ بِسُورَةٖ مِّن مِّثۡلِهِۦ وَٱدۡعُواْ شُهَدَآءَكُم مِّن دُونِ ٱللَّهِ إِن كُنتُمۡ صَٰدِقِينَ"),
        (2, 24, 4, "فَإِن لَّمۡ تَفۡعَلُواْ وَلَن تَفۡعَلُواْ فَٱتَّقُواْ ٱلنَّارَ ٱلَّتِي وَقُودُهَا ٱلنَّاسُ وَٱلۡحِجَارَةُۖ أُعِدَّتۡ لِلۡكَٰفِرِينَ"),
    };

    private static readonly string[] ShippedSurahTitles = { "الفاتحة", "البقرة" };

    /// <summary>
    /// An edition's ayah_madina rows for the shipped pages, in reading order: a title row where a
    /// surah starts, the besmellah before a surah other than Al-Fatiha (whose first ayah it is),
    /// then one text row a line, one ayah a line. A text row ends in the ayah's number as one
    /// character (①, ②, ...), which the loaders split off as the ayah's number glyph.
    /// </summary>
    private static IEnumerable<ayah_madina> ShippedPageRows(long edition)
    {
        long page = 0, line = 0;
        foreach (var (surahId, ayahNumber, pageId, text) in ShippedAyahs)
        {
            if (pageId != page)
            {
                page = pageId;
                line = 0;
            }
            if (ayahNumber == 1)
            {
                yield return new ayah_madina { surah_id = surahId, page_id = pageId, Masahef_id = edition, Type = (int)ayah_madina_type.sura_title,
                    Text = "سورة " + ShippedSurahTitles[surahId - 1], line_number = ++line };
                if (surahId != 1)
                    yield return new ayah_madina { ayah_number = 1, surah_id = surahId, page_id = pageId, Masahef_id = edition,
                        Type = (int)ayah_madina_type.besmellah, Text = ShippedAyahs[0].text, line_number = ++line };
            }
            char number = (char)(ayahNumber <= 20 ? 0x245F + ayahNumber : 0x3250 + ayahNumber - 20);
            yield return new ayah_madina { ayah_number = ayahNumber, surah_id = surahId, page_id = pageId, Masahef_id = edition,
                Type = (int)ayah_madina_type.text, Text = text + " " + number, line_number = ++line };
        }
    }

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

        modelBuilder.Entity<surah>().HasData(ShippedSurahTitles.Select((title, i) => new surah { surah_id = i + 1, title_uthmani = title }));
        modelBuilder.Entity<ayah>().HasData(ShippedAyahs.Select((a, i) => new ayah { id = i + 1, surah_id = a.surah, ayah_number = a.ayah,
            page_id = a.page, quarter_id = 1, rewaya_id = 1, masahef_id = 1, uthmani_text = a.text }));
        // Rows are read in id order, which is reading order.
        modelBuilder.Entity<ayah_madina>().HasData(ShippedPageRows(1).Concat(ShippedPageRows(2))
            .Select((row, i) => { row.id = i + 1; return row; }));
        // The placeholder recitation: a silent track (data/audio/001.wav, shipped beside the
        // program), one second an ayah.
        modelBuilder.Entity<audio_tracks>().HasData(new audio_tracks { id = 1, surah_id = 1, file_path = "audio/001.wav" });
        modelBuilder.Entity<audio_timing>().HasData(Enumerable.Range(1, 7).Select(n => new audio_timing { id = n, surah_id = 1,
            ayah_number = n, start_time = (n - 1) * 1000, end_time = n * 1000 }));
    }
}
