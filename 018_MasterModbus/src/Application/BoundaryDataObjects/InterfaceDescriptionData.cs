/*
 * Read-only description of an interface, holding its internal name, display name, InterfaceType
 * and a device limit. IGetInterfaceService and IOutputAdapter return it.
 */
using MasterModbus.Domain;
namespace MasterModbus.Application.BoundaryDataObjects
{
    public sealed class InterfaceDescriptionData
    {
        public int MaxDeviceCount { get; }
        public string DisplayName { get; }
        public string Name { get; }
        public InterfaceType InterfaceType { get; }

        /// <summary>
        /// Callers that omit maxDeviceCount get -1, and that value is stored without any check.
        /// </summary>
        public InterfaceDescriptionData(string name, string displayName, InterfaceType interfaceType, int maxDeviceCount = -1)
        {
            Name = name;
            DisplayName = displayName;
            InterfaceType = interfaceType;
            MaxDeviceCount = maxDeviceCount;
        }
    }
}
