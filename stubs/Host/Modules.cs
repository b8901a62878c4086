// The plug-in parts that the start (the IDE stand-in) joins, in the order of the project tree: one entry
// per part. To join a part, reference its project in Host.csproj and add its entry here.
using ElreVio.InterfaceRs485;
using ElreVio.SymbolScreen;
using PasswordModule.ApplicationLayer;

namespace Host
{
    public static class Modules
    {
        public static readonly ModuleEntry[] All =
        {
            // 011: an IModule and IModelFactory without an export: created by type.
            new ModuleEntry(typeof(SymbolScreenModule)),
            // 017: only a node container factory (internal), joined to a host model.
            new ModuleEntry(typeof(PasswordPresenter).Assembly.GetType("PasswordModule.ApplicationLayer.Factories.PasswordNodeContainerFactory")),
            // 004: an interface module factory (internal, no export), known to the IDE by its type name.
            new ModuleEntry(typeof(InterfaceRs485PresenterFactory).Assembly.GetType("ElreVio.InterfaceRs485.Factories.Rs485InterfaceModuleFactory")),
        };
    }
}
