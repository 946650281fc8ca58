using System.Collections.Generic;
using System.Text.Json.Serialization;
using QuranWindows.Sqlite.DataModel;

namespace QuranWindows.APIs.Models;

/// <summary>The paging figures of a book-server answer ("meta").</summary>
public class MetaModelAPI
{
    /// <summary>Books matching the criteria, over all pages.</summary>
    public int Total { get; set; }
    [JsonPropertyName("current_page")]
    public int CurrentPage { get; set; }
    /// <summary>The last page index: pages run from 0 to it.</summary>
    [JsonPropertyName("last_page")]
    public int LastPage { get; set; }
}

/// <summary>One page of the book server's answer: its books ("data") and its paging figures.</summary>
public class BooksModelAPI
{
    public List<Books> Data { get; set; }
    public MetaModelAPI Meta { get; set; }
}
