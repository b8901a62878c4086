namespace ElreVio.LibraryGraphDisplay.Classes
{
    /// <summary>
    /// The value of a function that has nothing to return.
    /// </summary>
    public sealed class Unit
    {
        public static Unit Instance { get; } = new Unit();

        private Unit()
        {
        }
    }
}
