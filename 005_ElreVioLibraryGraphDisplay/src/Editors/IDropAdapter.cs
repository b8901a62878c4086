namespace ElreVio.LibraryGraphDisplay.Editors
{
    /// <summary>
    /// Turns what is dragged from the host's library into the control it stands for.
    /// </summary>
    public interface IDropAdapter
    {
        object UnwrapObjectFromDropData(object data);
    }
}
