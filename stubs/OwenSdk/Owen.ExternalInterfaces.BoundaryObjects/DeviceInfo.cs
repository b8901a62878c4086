// Stand-in for the IDE SDK's description of the device that a module's model is made for.
namespace Owen.ExternalInterfaces.BoundaryObjects
{
    public class DeviceInfo
    {
        /// <summary>The slot the model is made for, where the module sits in one.</summary>
        public int SlotNumber { get; set; }
    }
}
