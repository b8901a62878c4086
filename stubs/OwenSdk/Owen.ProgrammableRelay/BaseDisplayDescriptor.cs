// Stand-in for the IDE SDK's description of a device's display.
using System;
using System.Collections.Generic;

namespace Owen.ProgrammableRelay
{
    [Serializable]
    public abstract class BaseDisplayDescriptor
    {
        public int Width { get; set; }

        public int Height { get; set; }

        public int CodePage { get; set; }

        /// <summary>The device's own characters beyond the code page, with their codes.</summary>
        public IDictionary<char, int> SpecialSymbols { get; set; } = new Dictionary<char, int>();

        /// <summary>The editor module of this display (a library and a class), empty when the part edits it itself.</summary>
        public string VisualizationModuleLibrary { get; set; }

        public string VisualizationModuleClass { get; set; }
    }
}
