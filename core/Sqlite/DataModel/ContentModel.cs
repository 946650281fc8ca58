using System.ComponentModel.DataAnnotations;

namespace QuranWindows.Sqlite.DataModel;

// Tables of the content database (SqliteDContextService). Field names are the ones the views read.

public class ayah
{
    [Key]
    public long id { get; set; }
    public long ayah_number { get; set; }
    public long surah_id { get; set; }
    public long page_id { get; set; }
    public long quarter_id { get; set; }
    public long rewaya_id { get; set; }
    public long masahef_id { get; set; }
    public string uthmani_text { get; set; }
}

/// <summary>
/// One row of a text edition's page: a word line, a surah title or the besmellah, with the font
/// it is drawn in (editions 3 and 4).
/// </summary>
public class ayah_madina
{
    [Key]
    public long id { get; set; }
    public long ayah_number { get; set; }
    public long surah_id { get; set; }
    public long page_id { get; set; }
    public long Masahef_id { get; set; }
    public int Type { get; set; }
    public string Text { get; set; }
    public long line_number { get; set; }
    public string fontName { get; set; }
}

public class masahef
{
    [Key]
    public long masahef_id { get; set; }
    /// <summary>A resource key: its text is the edition's name in the current language.</summary>
    public string short_name { get; set; }
    public long rewaya_id { get; set; }
}

public class surah
{
    [Key]
    public long surah_id { get; set; }
    public string title_uthmani { get; set; }
}

public class languages
{
    [Key]
    public long languages_id { get; set; }
    public string short_name { get; set; }
    public string local_name { get; set; }
    public bool isActive { get; set; }
    public int sort { get; set; }
}

public class Books
{
    [Key]
    public long id { get; set; }
    public string Title { get; set; }
    public string Description { get; set; }
    public string Author_Name { get; set; }
    public string Lang { get; set; }
    /// <summary>1 tafseer, 2 translation, 3 Quran sciences.</summary>
    public int Type { get; set; }
    public long Pages_Count { get; set; }
    public string Created_At { get; set; }
    public string Updated_At { get; set; }
    public string Image_Url { get; set; }
    public string CaverColor1 { get; set; }
    public string CaverColor2 { get; set; }
}

/// <summary>A surah's recitation: the audio file, a path relative to the data folder.</summary>
public class audio_tracks
{
    [Key]
    public long id { get; set; }
    public long surah_id { get; set; }
    public string file_path { get; set; }
}

/// <summary>Where an ayah starts and ends in its surah's audio track, in milliseconds.</summary>
public class audio_timing
{
    [Key]
    public long id { get; set; }
    public long surah_id { get; set; }
    public long ayah_number { get; set; }
    public long start_time { get; set; }
    public long end_time { get; set; }
}

public enum PageOverlayType
{
    Verse = 0,
    Title = 1
}

public enum ayah_madina_type
{
    sura_title = 0,
    text = 1,
    besmellah = 4
}
