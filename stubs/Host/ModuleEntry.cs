// How the start, like the IDE, creates one plug-in part and joins it: the module through MEF where its
// assembly exports it, else by type; then Initialize, CreateModel and CreateNodeContainer. A part that
// brings only a node container factory gets a host model (FactoryModel) around it. An interface module
// is made by its factory for the device's first interface, which makes the default interface of a new
// project.
using System;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.ReflectionModel;
using System.Linq;
using Owen.ExternalInterfaces;
using Owen.ExternalInterfaces.Interfaces;

namespace Host
{
    public sealed class ModuleEntry
    {
        public ModuleEntry(Type type)
        {
            Type = type;
        }

        /// <summary>The module type, or the node container factory or interface module factory type.</summary>
        public Type Type { get; }

        public JoinedModule Join(ModuleHost host)
        {
            if (typeof(INodeContainerFactory).IsAssignableFrom(Type))
            {
                var factoryModel = new FactoryModel((INodeContainerFactory)Activator.CreateInstance(Type, true));
                return new JoinedModule(null, factoryModel, factoryModel.CreateNodeContainer(host));
            }
            if (typeof(IInterfaceModuleFactory).IsAssignableFrom(Type))
            {
                var factory = (IInterfaceModuleFactory)Activator.CreateInstance(Type, true);
                var interfaceModule = factory.CreateInterfaceModule(host.Device.Description.Rs485Interfaces[0], host);
                interfaceModule.Initialize(host);
                if (host.Rs485.Models.Count == 0)
                {
                    interfaceModule.CreateDefaultInterface();
                }
                var interfaceModel = host.Rs485.Models[0];
                return new JoinedModule(interfaceModule, interfaceModel, interfaceModule.CreateNodeContainer(interfaceModel));
            }
            var module = (IModule)Create(host);
            module.Initialize(host);
            if (module is IModelFactory modelFactory)
            {
                var model = modelFactory.CreateModel(host.Device.Info);
                return new JoinedModule(module, model, model.CreateNodeContainer(host));
            }
            var container = module.CreateNodeContainer(null);
            return new JoinedModule(module, container.GetModelInfo(), container);
        }

        private object Create(ModuleHost host)
        {
            var catalog = new AssemblyCatalog(Type.Assembly);
            var part = catalog.Parts.FirstOrDefault(p => ReflectionModelServices.GetPartType(p).Value == Type);
            if (part == null)
            {
                return Activator.CreateInstance(Type, true);
            }
            var container = new CompositionContainer(catalog);
            container.Compose(host.Exports());
            var instance = part.CreatePart();
            container.SatisfyImportsOnce(instance);
            return instance.GetExportedValue(part.ExportDefinitions.First());
        }
    }
}
