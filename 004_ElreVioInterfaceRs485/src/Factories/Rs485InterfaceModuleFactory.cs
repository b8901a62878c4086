/*
 * Builds the interface module for an RS-485 slot. It resolves the model factory named in the
 * description, falling back to the old model factory when the name is empty, and wires it together
 * with fresh presenter factories and the host. The add and remove permissions are copied from the
 * description.
 */
using System;
using ElreVio.InterfaceRs485.Models;
using Owen.ExternalInterfaces.Interfaces;
using Owen.ProgrammableRelay.Series200;

namespace ElreVio.InterfaceRs485.Factories
{
    [Serializable]
    sealed class Rs485InterfaceModuleFactory : IInterfaceModuleFactory
    {
        public IInterfaceModule CreateInterfaceModule(Rs485InterfaceDescription interfaceDescription, IModuleHost host)
        {
            var factory = interfaceDescription.ModelFactory;
            // With throwOnError set, a name that cannot be resolved throws TypeLoadException
            // instead of returning null. A name without an assembly part is only looked up in the
            // calling assembly and mscorlib.
            var factoryType = Type.GetType(string.IsNullOrEmpty(factory)
                                               ? "ElreVio.InterfaceRs485.Factories.OldInterfaceRs485ModelFactory"
                                               : factory, true);
            var presenterFactory = new Rs485DevicePresenterFactory();
            // The named type needs a public parameterless constructor and must implement
            // IInterfaceRs485ModelFactory, otherwise this throws. A host that is not an
            // IModuleInterfaceHost is passed on as null.
            return new Rs485ModuleInterface((IInterfaceRs485ModelFactory)Activator.CreateInstance(factoryType),
                                            new InterfaceRs485PresenterFactory(),
                                            presenterFactory,
                                            host as IModuleInterfaceHost)
                   {
                       CanAdd = interfaceDescription.CanAdd,
                       CanRemove = interfaceDescription.CanRemove
                   };
        }
    }
}
