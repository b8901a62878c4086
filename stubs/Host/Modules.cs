// The plug-in parts that the start (the IDE stand-in) joins, in the order of the project tree: one entry
// per part. To join a part, reference its project in Host.csproj and add its entry here; an input/output
// element part is found by its MEF exports in the assemblies of InputOutputs.
using System;
using System.Reflection;
using ElreVio.ContainersVer2Module;
using ElreVio.InterfaceRs485;
using ElreVio.InputOutputModule;
using ElreVio.SymbolScreen;
using MasterModbus.Main;
using PasswordModule.ApplicationLayer;
using UniversalInputOutputModule;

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
            // 012: the Modbus master, an IModule without an export, whose host is also its command processor
            // and event aggregator: created by type.
            new ModuleEntry(typeof(MasterModule)),
            // 004: an interface module factory (internal, no export), known to the IDE by its type name.
            new ModuleEntry(typeof(InterfaceRs485PresenterFactory).Assembly.GetType("ElreVio.InterfaceRs485.Factories.Rs485InterfaceModuleFactory")),
            // 002: exported through MEF; its catalogs come from the device's descriptor and .link files.
            new ModuleEntry(typeof(ContainerParametersModule)),
            // 015: two extension modules that the device package hands to the MxD16 module factory.
            new ModuleEntry("M16DAC"),
            new ModuleEntry("M16DDC"),
        };

        /// <summary>009: the visualization module the IDE makes for a device with a display.</summary>
        public static readonly Type Visualization = typeof(ElreVio.Visualization.VisualizationAdapter);

        public static readonly Assembly[] InputOutputs =
        {
            // 003: the analog, discrete, PWM, analog output and container-described input/output modules.
            typeof(AnaloqueInputModule).Assembly,
            // 008: the universal input/output (table) module.
            typeof(UniversalModule).Assembly,
        };
    }
}
