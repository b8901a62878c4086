using System;

namespace MasterModbus.Presentation;

/// <summary>
/// ArgumentNullException.ThrowIfNull, which net48 lacks (it came with .NET 6).
/// </summary>
internal static class ArgumentNullExceptionExtensions
{
    extension(ArgumentNullException)
    {
        public static void ThrowIfNull(object argument, string paramName = null)
        {
            if (argument is null)
            {
                throw new ArgumentNullException(paramName);
            }
        }
    }
}
