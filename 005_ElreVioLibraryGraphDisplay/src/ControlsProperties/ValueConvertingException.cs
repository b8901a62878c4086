using System;

namespace ElreVio.LibraryGraphDisplay.ControlsProperties
{
    /// <summary>
    /// A value could not be brought to its property's type.
    /// </summary>
    public class ValueConvertingException : Exception
    {
        public ValueConvertingException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
