// Stand-in for the IDE SDK's host of a device simulation.
namespace Owen.ExternalInterfaces.Interfaces
{
    public interface IPr200SimulateHost
    {
    }
}
