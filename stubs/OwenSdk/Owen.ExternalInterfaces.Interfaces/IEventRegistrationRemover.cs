// Stand-in for the IDE SDK's module that unregisters its event handlers when the IDE unloads it.
namespace Owen.ExternalInterfaces.Interfaces
{
    public interface IEventRegistrationRemover
    {
        void RemoveRegistration();
    }
}
