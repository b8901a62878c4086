namespace PluginUpdaterUI.Messages
{
    /// <summary>
    /// Sent to the other tabs' tokens when one add-on was installed, updated or deleted.
    /// </summary>
    public class PluginStatusChangedMessage
    {
        public PluginStatusChangedMessage(string id, PluginStatus newStatus)
        {
            Id = id;
            NewStatus = newStatus;
        }

        public string Id { get; }

        public PluginStatus NewStatus { get; }
    }
}
