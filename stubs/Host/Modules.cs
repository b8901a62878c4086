// The plug-in parts that the start (the IDE stand-in) joins, in the order of the project tree: one entry
// per part. To join a part, reference its project in Host.csproj and add its entry here.
using ElreVio.ContainersVer2Module;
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
            // 002: exported through MEF; its catalogs come from the device's descriptor and .link files.
            new ModuleEntry(typeof(ContainerParametersModule)),
            // 015: two extension modules that the device package hands to the MxD16 module factory.
            new ModuleEntry("M16DAC"),
            new ModuleEntry("M16DDC"),
        };
    }
}
