// How the start, like the IDE, creates one plug-in part and joins it: the module through MEF where its
// assembly exports it, else by type; then Initialize, CreateModel and CreateNodeContainer, and the node
// containers of the model's children under its node. A part that brings only a node container factory
// gets a host model (FactoryModel) around it; an extension module is made by the factory that the device
// package names for its hardware identifier and goes under the device's modules node, in the next slot. An
// interface module is made by its factory for the device's first interface, which makes the default
// interface of a new project.
using System;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.ReflectionModel;
using System.Linq;
using Owen.ExternalInterfaces;
using Owen.ExternalInterfaces.BoundaryObjects;
using Owen.ExternalInterfaces.Interfaces;

namespace Host
{
    public sealed class ModuleEntry
    {
        public ModuleEntry(Type type)
        {
            Type = type;
        }

        /// <summary>An extension module of the device package's type with this hardware identifier.</summary>
        public ModuleEntry(string hardwareDev)
        {
            HardwareDev = hardwareDev;
        }

        /// <summary>The module type, or the node container factory or interface module factory type.</summary>
        public Type Type { get; }

        public string HardwareDev { get; }

        public JoinedModule Join(ModuleHost host)
        {
            if (HardwareDev != null)
            {
                return JoinDeviceModule(host);
            }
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
                var modelContainer = model.CreateNodeContainer(host);
                JoinChildren(model, modelContainer, host);
                return new JoinedModule(module, model, modelContainer);
            }
            var container = module.CreateNodeContainer(null);
            return new JoinedModule(module, container.GetModelInfo(), container);
        }

        private JoinedModule JoinDeviceModule(ModuleHost host)
        {
            var factory = (IDeviceModuleFactory)Activator.CreateInstance(host.DeviceModules.Find(HardwareDev).ModuleFactory, true);
            var module = factory.CreateDeviceModule(HardwareDev, host);
            module.Initialize(host);
            var node = host.DeviceModules.Node.GetTreeNode();
            var joined = node.Nodes.OfType<TreeNodeEx>().Select(child => child.ParamsContainer.GetModelInfo()).ToList();
            // A module that the project keeps (a reopened project) keeps its model.
            var model = host.DeviceModules.Models.FirstOrDefault(kept => ((IDeviceModuleModelInfo)kept).HardwareDev == HardwareDev && !joined.Contains(kept))
                ?? ((IModelFactory)module).CreateModel(new DeviceInfo { SlotNumber = host.DeviceModules.Models.Count });
            var container = module.CreateNodeContainer(model);
            node.Nodes.Add(container.GetTreeNode());
            return new JoinedModule(module, model, container);
        }

        private static void JoinChildren(IModelInfo model, INodeContainer container, ModuleHost host)
        {
            foreach (var child in model.GetModelChildren())
            {
                var childContainer = child.CreateNodeContainer(host);
                container.GetTreeNode().Nodes.Add(childContainer.GetTreeNode());
                JoinChildren(child, childContainer, host);
            }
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
