// Stand-in for the IDE SDK's compiled property of a visual object: its binding id (what it sets) and value.
namespace Owen.ProgrammableRelay.VisualStructures
{
    public abstract class VisualBaseProperty
    {
        public enum BindingId : uint
        {
            CoordinateX = 1,
            CoordinateY = 2,
            Text = 3,
            TextList = 4,
            ListIndex = 5,
            Editable = 6
        }

        protected VisualBaseProperty(uint id)
        {
            Id = id;
        }

        public uint Id { get; }
    }
}
