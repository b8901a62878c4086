namespace ElreVio.LibraryGraphDisplay
{
    /// <summary>
    /// Carries no data. Only its type signals the change to receivers.
    /// </summary>
    public sealed class GlobalStyleChanged
    {
    }
}
