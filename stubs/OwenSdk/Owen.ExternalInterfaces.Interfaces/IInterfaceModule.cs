// Stand-in for the IDE SDK's interface module (a communication interface such as RS-485), made by an
// IInterfaceModuleFactory.
namespace Owen.ExternalInterfaces.Interfaces
{
    public interface IInterfaceModule : IModule, IModelFactory
    {
        bool CanAdd { get; set; }

        bool CanRemove { get; set; }

        void CreateDefaultInterface();
    }
}
