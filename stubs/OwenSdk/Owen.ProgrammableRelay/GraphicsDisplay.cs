// Stand-in for the IDE SDK's graphic display.
using System;

namespace Owen.ProgrammableRelay
{
    [Serializable]
    public class GraphicsDisplay : BaseDisplayDescriptor
    {
        public string AdditionalConfigurationFile { get; set; }
    }
}
