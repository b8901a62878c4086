/*
 * A serializable screen that pairs a name, which can be changed, with a ScreenDevice fixed at
 * construction, which can then only be read.
 */
using Owen.Compiling;
using System;
using System.Security.Permissions;

namespace ElreVio.Visualization.Entities
{
    [Serializable]
    internal sealed class Screen
    {
        private string _name;

        public ScreenDevice ScreenDevice => _screenDevice;

        public string Name 
        {
            get => _name;
            set => _name = value;
        }

        private readonly ScreenDevice _screenDevice;

        public Screen(ScreenDevice screenDevice)
        {
            _screenDevice = screenDevice;
        }
    }
}
