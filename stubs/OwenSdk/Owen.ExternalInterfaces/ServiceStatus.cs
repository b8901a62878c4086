// Stand-in for the IDE SDK's state of a paused service, handed back to resume it (the service counts its pauses).
namespace Owen.ExternalInterfaces
{
    public struct ServiceStatus
    {
    }
}
