namespace MasterModbus.Domain
{
    /// <summary>
    /// A link of the device that slave devices are put on. A MaxDeviceCount of -1 means no limit.
    /// </summary>
    public sealed class InterfaceModel
    {
        public string Name { get; }
        public string DisplayName { get; }
        public InterfaceType InterfaceType { get; }
        public int MaxDeviceCount { get; }

        public InterfaceModel(string name, string displayName, InterfaceType interfaceType, int maxDeviceCount)
        {
            Name = name;
            DisplayName = displayName;
            InterfaceType = interfaceType;
            MaxDeviceCount = maxDeviceCount;
        }
    }
}
