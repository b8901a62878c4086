// Stand-in for the IDE SDK's RS-485 interface model as the host sees it.
namespace Owen.ExternalInterfaces.Interfaces
{
    public interface IRs485InterfaceInfo
    {
        int SlotNumber { get; }
    }
}
