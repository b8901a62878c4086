namespace PluginUpdaterUI.Messages
{
    /// <summary>
    /// What happened to an add-on in one tab, told to the others.
    /// </summary>
    public enum PluginStatus
    {
        Installed,
        Updated,
        Deleted,
    }
}
