// Stand-in for the IDE SDK's symbol (text) display: Width symbols per line, Height lines.
using System;

namespace Owen.ProgrammableRelay
{
    [Serializable]
    public class SymbolsDisplay : BaseDisplayDescriptor
    {
    }
}
