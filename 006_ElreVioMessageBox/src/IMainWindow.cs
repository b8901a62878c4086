namespace ElreVio.MessageBox
{
    /// <summary>
    /// The message window as its presenter sees it.
    /// </summary>
    public interface IMainWindow
    {
        bool? DialogResult { get; set; }
    }
}
