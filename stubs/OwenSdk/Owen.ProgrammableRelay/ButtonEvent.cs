// Stand-in for the IDE SDK's event of a device button (a screen transition condition).
using System;

namespace Owen.ProgrammableRelay
{
    [Serializable]
    public class ButtonEvent
    {
        public ButtonEvent()
        {
        }

        public ButtonEvent(int id, string name)
        {
            Id = id;
            Name = name;
        }

        public int Id { get; set; }

        public string Name { get; set; }

        public override bool Equals(object obj) => obj is ButtonEvent other && other.Id == Id;

        public override int GetHashCode() => Id.GetHashCode();

        public override string ToString() => Name;
    }
}
