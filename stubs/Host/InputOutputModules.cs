// How the start, like the IDE, finds the input/output modules (the MEF exports of IInputOutputModule in the
// parts' assemblies, each known by its ModuleName metadata, initialized once with the host) and joins an
// element (of the device's or an extension module's input or output) to its module: its model (new, or read
// from the project), properties and node container.
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Owen.ExternalInterfaces;
using Owen.ExternalInterfaces.Interfaces;
using Owen.General.Interfaces;
using Owen.ProgrammableRelay;

namespace Host
{
    public sealed class InputOutputModules
    {
        private readonly ModuleHost _host;
        private readonly Dictionary<string, IInputOutputModule> _modules;

        public InputOutputModules(ModuleHost host, IEnumerable<Assembly> assemblies)
        {
            _host = host;
            var container = new CompositionContainer(new AggregateCatalog(assemblies.Select(assembly => new AssemblyCatalog(assembly))));
            container.Compose(host.Exports());
            _modules = container.GetExports<IInputOutputModule, IDictionary<string, object>>()
                .ToDictionary(export => (string)export.Metadata["ModuleName"], export => export.Value);
            foreach (var module in _modules.Values)
            {
                module.Initialize(host);
            }
        }

        public IInputOutputModule this[string moduleName] => _modules[moduleName];

        /// <param name="data">The saved model, or null for a new element.</param>
        /// <param name="owner">The extension module whose input or output it is, null for the device's own.</param>
        public InputOutputElement Join(InOutDescription description, string data, DeviceDescription owner = null)
        {
            var module = _modules[description.ModuleName];
            var device = owner ?? _host.GetDeviceDescription();
            var element = new InputOutputElement(description, device);
            var model = data == null ? module.CreateModel(description) : module.Deserialize(data);
            var properties = module.CreateElementProperties(element, model);
            element.Join(module, model, properties, module.CreateNodeContainer(model));
            if (properties is IDataErrorPublisher publisher)
            {
                publisher.DataError += (sender, message) => _host.Messages.Show(message, MessageBoxButtons.OK);
            }
            if (properties is IDynamicContainerProperty containerProperty)
            {
                containerProperty.UpdateModeParameterByPinType(_host.Containers, device);
            }
            return element;
        }
    }
}
