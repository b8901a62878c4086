// Stand-in for the IDE SDK's description of a device's display.
using System;

namespace Owen.ProgrammableRelay
{
    [Serializable]
    public abstract class BaseDisplayDescriptor
    {
        public int Width { get; set; }

        public int Height { get; set; }

        public int CodePage { get; set; }

        /// <summary>The device's own characters beyond the code page.</summary>
        public string SpecialSymbols { get; set; } = string.Empty;

        /// <summary>The editor module of this display (a library and a class), empty when the part edits it itself.</summary>
        public string VisualizationModuleLibrary { get; set; }

        public string VisualizationModuleClass { get; set; }
    }
}
