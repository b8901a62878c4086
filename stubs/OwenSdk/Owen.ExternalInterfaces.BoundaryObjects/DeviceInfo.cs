// Stand-in for the IDE SDK's description of the device that a module's model is made for.
namespace Owen.ExternalInterfaces.BoundaryObjects
{
    public class DeviceInfo
    {
        /// <summary>The slot of an extension module.</summary>
        public int SlotNumber { get; set; }
    }
}
