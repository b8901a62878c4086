// Stand-in for the IDE SDK's editor style: the protection of elements placed on a screen.
using Nevron.Diagram;

namespace Owen.ExternalInterfaces
{
    public static class EditorPaletteUIStyle
    {
        // The protection bits 009 gives its other text elements (0x508: resizing, attachments and vertices
        // protected; selecting and moving allowed).
        public const AbilitiesMask AbilityMask = (AbilitiesMask)1288;
    }
}
