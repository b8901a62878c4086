using System;

namespace ElreVio.LibraryGraphDisplay
{
    /// <summary>
    /// Screens or groups of another display kind were to be pasted.
    /// </summary>
    public class ScreenTypeMismatchException : Exception
    {
        public ScreenTypeMismatchException(string message) : base(message)
        {
        }
    }
}
