namespace ElreVio.MessageBox
{
    /// <summary>
    /// Handles a hyperlink clicked in a message; the caller of the message box hands it in.
    /// </summary>
    public interface IHyperLinkProcessor
    {
        void Process(string uri);
    }
}
