namespace QuranWindows.Models;

/// <summary>A row of the settings menu: its text, the tag ListOfSelectMenu acts on, and its icon's pack URI.</summary>
public class MenuList
{
    public string MenuName { get; set; }
    public string MenuTag { get; set; }
    public string MenuImg { get; set; }
}
