// Stand-in for the IDE SDK's recorded value of a property.
namespace Owen.ExternalInterfaces.History
{
    public class StateProperty
    {
        public StateProperty(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; }

        public object Value { get; }
    }
}
