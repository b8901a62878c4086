using System.Collections.Generic;
using System.Linq;
using ElreVio.GraphicInterfaces;
using GalaSoft.MvvmLight.Messaging;

namespace ElreVio.LibraryGraphDisplay.GraphicStyles
{
    /// <summary>
    /// Holds the visualization's theme (the first available one until another is chosen) and tells the
    /// editors when it changes.
    /// </summary>
    internal sealed class GraphicThemeManager : IThemeManager
    {
        private readonly IMessenger _messenger;
        private ITheme _currentTheme;

        public GraphicThemeManager(IMessenger messenger, ITheme currentTheme)
        {
            _messenger = messenger;
            _currentTheme = currentTheme;
        }

        public IEnumerable<ITheme> AvailableStyles => GraphicTheme.All;

        public ITheme CurrentTheme
        {
            get => _currentTheme ??= AvailableStyles.First();
            set
            {
                if (value == null || value == _currentTheme)
                    return;
                _currentTheme = value;
                _messenger.Send(new GlobalStyleChanged());
            }
        }
    }
}
