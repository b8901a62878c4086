using System.Collections.Generic;
using ElreVio.GraphicInterfaces;

namespace ElreVio.LibraryGraphDisplay.GraphicStyles
{
    public interface IReadOnlyThemeManager
    {
        ITheme CurrentTheme { get; }
    }

    /// <summary>
    /// The visualization's theme, chosen among the available ones.
    /// </summary>
    public interface IThemeManager : IReadOnlyThemeManager
    {
        new ITheme CurrentTheme { get; set; }

        IEnumerable<ITheme> AvailableStyles { get; }
    }
}
