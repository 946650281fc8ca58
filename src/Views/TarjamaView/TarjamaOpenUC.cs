/*
 * Labels the book side of the shared pane with the translation title from the resources and the
 * page id.
 */
namespace QuranWindows.Views.TarjamaView;

/// <summary>The translation view.</summary>
public class TarjamaOpenUC : BookPaneUC
{
    public void DisplayTarjamaPageByPageId(long pageId)
    {
        ShowBookPage(Properties.Resources.Tarjama, pageId);
    }
}
