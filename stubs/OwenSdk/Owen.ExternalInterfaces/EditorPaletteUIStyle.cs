// Stand-in for the IDE SDK's editor style: the protection of elements placed on a screen.
using Nevron.Diagram;

namespace Owen.ExternalInterfaces
{
    public static class EditorPaletteUIStyle
    {
        public const AbilitiesMask AbilityMask = AbilitiesMask.AllExceptAttachmentsAndVertices;
    }
}
