// Stand-in for the IDE's diagram element of one input or output of the device or of an extension module: its
// port type (set by its properties), its title, and, as joined by its module, its model, properties and node
// container.
using System;
using System.Collections.Generic;
using System.Linq;
using Nevron.Diagram;
using Owen.ExternalInterfaces;
using Owen.ExternalInterfaces.Interfaces;
using Owen.ProgrammableRelay;

namespace Host
{
    public sealed class InputOutputElement : NDiagramElement, IDynamicElement, IDeviceDescriptor
    {
        private readonly DeviceDescription _device;
        private string _title;

        public InputOutputElement(InOutDescription description, DeviceDescription device)
        {
            Description = description;
            _device = device;
        }

        public InOutDescription Description { get; }

        public Guid UniqueId { get; } = Guid.NewGuid();

        public int Index => Description.VariableIndex;

        /// <summary>An extension module's input or output: its title (its slot's), null for the device's own.</summary>
        public string Title
        {
            get => _title;
            set
            {
                _title = value;
                Changed?.Invoke();
            }
        }

        public IInputOutputModule Module { get; private set; }

        public IModelInfo Model { get; private set; }

        public IDynamicElementProperties Properties { get; private set; }

        public INodeContainer Container { get; private set; }

        public VariableType? PortType { get; private set; }

        /// <summary>Raised when a property changes the element's port type, and when its title changes.</summary>
        public event Action Changed;

        public string Text => (Title ?? (_device.InputDescriptions.Contains(Description) ? "Input " : "Output ") + (Description.ParameterId + 1))
            + " (" + Description.ModuleName + ")" + (PortType == null ? string.Empty : " [" + PortType + "]");

        public void Join(IInputOutputModule module, IModelInfo model, IDynamicElementProperties properties, INodeContainer container)
        {
            Module = module;
            Model = model;
            Properties = properties;
            Container = container;
        }

        public void SetPortType(VariableType type, int index = -1)
        {
            PortType = type;
        }

        public void OnPropertyTypeValueChanged(object sender, string propertyName, object oldValue)
        {
            Changed?.Invoke();
        }

        public DeviceDescription GetDeviceDescription() => _device;

        /// <summary>The element's device parameters; a container-described element's are written by its container.</summary>
        public IEnumerable<IParameter> GetDeviceParameters(IDeviceParameterFactory factory)
        {
            return Properties is IDynamicContainerProperty ? Enumerable.Empty<IParameter>() : Properties.GetDeviceParameters(factory);
        }

        /// <summary>The element's model as the project file keeps it.</summary>
        public string Serialize() => ((IModelSerializable)Properties).Serialize();
    }
}
