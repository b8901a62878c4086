// Stand-in for the vendor library Owen.DeviceContainersVer2: a changed descriptor property as handed to
// the host to store.
namespace Owen.DeviceContainersVer2
{
    public sealed class DescriptionNodeValueData
    {
        public DescriptionNodeValueData(int parameterId, string propertyName, string value)
        {
            ParameterId = parameterId;
            PropertyName = propertyName;
            Value = value;
        }

        public int ParameterId { get; }

        public string PropertyName { get; }

        public string Value { get; }
    }
}
