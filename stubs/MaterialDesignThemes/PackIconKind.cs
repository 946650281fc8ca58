// Stand-in for MaterialDesignThemes' PackIconKind: only the kinds QuranWindows uses.
namespace MaterialDesignThemes.Wpf
{
    public enum PackIconKind
    {
        Download,
        Pause,
        CheckBold,
        ArrowLeft,
        ArrowRight,
        Play,
        Stop,
        Microphone,
        Delete,
        Account,
        FormatListBulleted,
        Bookmark,
        Palette,
    }
}
