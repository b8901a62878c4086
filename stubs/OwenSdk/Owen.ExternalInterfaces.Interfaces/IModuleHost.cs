// Stand-in for the IDE SDK's host interface handed to every module; stubs/Host implements it.
namespace Owen.ExternalInterfaces.Interfaces
{
    public interface IModuleHost
    {
    }
}
