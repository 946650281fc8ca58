namespace QuranWindows.APIs.Services;

/// <summary>
/// What one books request asks the book server for. Null or empty texts are left out of the
/// query.
/// </summary>
public class BookCriteriaServiceAPI
{
    /// <summary>Books per page.</summary>
    public int limit { get; set; }
    /// <summary>The page asked for, from 0.</summary>
    public int pageIndex { get; set; }
    public bool isSortByUpdatedAt { get; set; }
    /// <summary>Newest first; wins over isSortTypeASC when both are set, as the workers set them.</summary>
    public bool isSortTypeDESC { get; set; }
    public bool isSortTypeASC { get; set; }
    /// <summary>Only books updated after this UTC time ("yyyy-MM-dd HH:mm:ss"); null for all.</summary>
    public string last_update { get; set; }
    /// <summary>Category ids, comma separated: 304 tafseer, 306 translation, 3 Quran sciences.</summary>
    public string categories { get; set; }
    /// <summary>"1" for active books only, "0" for inactive ones.</summary>
    public string is_active { get; set; }
    public int with_books_having_docs { get; set; }
    /// <summary>A language short name, or empty for every language.</summary>
    public string lang { get; set; }
}
