namespace PluginUpdaterUI.Messages
{
    /// <summary>
    /// Sent by a row on its tab's token when its selection changes, so the tab refreshes its
    /// select-all box.
    /// </summary>
    public class PluginSelectionChanged
    {
    }
}
