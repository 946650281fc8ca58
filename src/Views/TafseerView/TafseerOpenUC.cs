/*
 * Labels the book side of the shared pane with the commentary title from the resources and the
 * page id.
 */
namespace QuranWindows.Views.TafseerView;

/// <summary>The commentary view.</summary>
public class TafseerOpenUC : BookPaneUC
{
    public void DisplayTafseerPageByPageId(long pageId)
    {
        ShowBookPage(Properties.Resources.Tafseer, pageId);
    }
}
