using System.ComponentModel.DataAnnotations;

namespace QuranWindows.Sqlite.DataModel;

// Tables of the user database (SqliteDContextServiceUser).

public class settings
{
    [Key]
    public string setting_name { get; set; }
    public string setting_value { get; set; }
    public string type { get; set; }
}

public class user_favorites
{
    [Key]
    public long id { get; set; }
    public long favorite_ayah_id { get; set; }
    public long favorite_sura_id { get; set; }
    public long favorite_mushaf_id { get; set; }
    public long favorite_page_id { get; set; }
    public long Rawaya_id { get; set; }
}

public class user_notes
{
    [Key]
    public long id { get; set; }
    public long notes_ayah_id { get; set; }
    public long notes_sura_id { get; set; }
    public long notes_mushaf_id { get; set; }
    public long notes_page_id { get; set; }
    public int IsInMushaf { get; set; }
    public long Rawaya_id { get; set; }
    public string notes_text { get; set; }
}

public class user_saves
{
    [Key]
    public long id { get; set; }
    public long save_ayah_id { get; set; }
    public long save_sura_id { get; set; }
    public long save_mushaf_id { get; set; }
    public long save_page_id { get; set; }
    public long Rawaya_id { get; set; }
    /// <summary>The recording's WAV file.</summary>
    public string save_file_path { get; set; }
}

/// <summary>The reading-stop mark: one page per edition.</summary>
public class user_fasil
{
    [Key]
    public long id { get; set; }
    public long mashaf_id { get; set; }
    public long page_id { get; set; }
    public long ayah_number { get; set; }
    public long surah_id { get; set; }
}

/// <summary>An ayah's area on a page image of an image edition (ids from 11).</summary>
public class highlights
{
    [Key]
    public long id { get; set; }
    public long moshaf_id { get; set; }
    public long page_id { get; set; }
    public long sura_id { get; set; }
    public long aya_id { get; set; }
    public int type { get; set; }
    public decimal hX1 { get; set; }
    public decimal hY1 { get; set; }
    public decimal hX2 { get; set; }
    public decimal hY2 { get; set; }
    public decimal page_width { get; set; }
}

/// <summary>Where an ayah number badge or a surah title frame is drawn on a page image.</summary>
public class markerRectangles
{
    [Key]
    public long id { get; set; }
    public long moshaf_id { get; set; }
    public long page_id { get; set; }
    public long sura_id { get; set; }
    public long aya_id { get; set; }
    public int type { get; set; }
    public decimal markX1 { get; set; }
    public decimal markY1 { get; set; }
    public decimal markX2 { get; set; }
    public decimal markY2 { get; set; }
    public decimal page_width { get; set; }
}

/// <summary>An edition whose content is installed; only these are drawn and listed.</summary>
public class masahef_download
{
    [Key]
    public long masahef_id { get; set; }
    public string short_name { get; set; }
}
