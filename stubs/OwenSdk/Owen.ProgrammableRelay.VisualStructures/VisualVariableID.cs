// Stand-in for the IDE SDK's binding ids of an editor's properties.
namespace Owen.ProgrammableRelay.VisualStructures
{
    public static class VisualVariableID
    {
        public const uint CoordinateX = 1;
        public const uint CoordinateY = 2;
        public const uint LabelString = 3;
        public const uint ValueVariable = 7;
        public const uint MinValue = 8;
        public const uint MaxValue = 9;
        public const uint Editable = 6;
        public const uint VariableLength = 10;
        public const uint DecimalPlaces = 11;
    }
}
