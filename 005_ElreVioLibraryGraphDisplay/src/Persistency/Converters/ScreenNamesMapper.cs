using System.Collections.Generic;
using System.Linq;
using ElreVio.GraphicInterfaces;

namespace ElreVio.LibraryGraphDisplay.Persistency.Converters
{
    /// <summary>
    /// Finds a screen by its full name: the visualization's screens, and those being read, under the full
    /// name they were saved with.
    /// </summary>
    public sealed class ScreenNamesMapper
    {
        private readonly Dictionary<string, IGraphicScreen> _screens;

        public ScreenNamesMapper(IEnumerable<IGraphicScreen> screens) => _screens = screens.ToDictionary(s => s.FullName, s => s);

        public void AddScreenFromDeserialization(string fullName, IGraphicScreen screen) => _screens[fullName] = screen;

        public IGraphicScreen GetScreenByFullName(string fullName) => _screens[fullName];
    }
}
