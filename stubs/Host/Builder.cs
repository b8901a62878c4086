// Stand-in for the IDE's program builder and code generator as far as the modules go: it asks each RS-485
// device for its Modbus data and its status and enable-polling variables, and builds each extension
// module's status variable and configuration block (from its elements' parameters); the project variables
// stand for the built ones. The log: one line per device and per variable, then one line per extension module.
// A visualization reserves its RAM blocks and links its variables into the device's containers through it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Owen.ExternalInterfaces;
using Owen.ExternalInterfaces.Interfaces;
using Owen.General.Interfaces;
using Owen.ProgrammableRelay;
using Owen.ProgrammableRelay.Exceptions;
using Owen.ProgrammableRelay.Helper;
using Owen.ProgrammableRelay.Interfaces;

namespace Host
{
    public sealed class Builder : IGeneratorFacade, ISeries200BuilderFacade, IBuilderFacade, IVisualizationBuilderFacade
    {
        private readonly ModuleHost _host;

        public Builder(ModuleHost host)
        {
            _host = host;
        }

        public Architecture Architecture { get; set; } = Architecture.Arm;

        public IRealVariable GetVariable(Guid variableUId) => _host.Variables.Find(variableUId);

        public string Build()
        {
            var text = new StringBuilder();
            BuildDevices(_host.Rs485.Models, text);
            BuildModules(text);
            return text.ToString();
        }

        /// <summary>One line per device and per variable; a device whose links do not fit gives its error.</summary>
        private void BuildDevices(IEnumerable<IModelInfo> interfaces, StringBuilder text)
        {
            foreach (var device in interfaces.SelectMany(model => model.GetModelChildren()).OfType<IModbusDeviceInfo>())
            {
                var info = (IRs485DeviceInfo)device;
                try
                {
                    text.AppendLine($"{info.Name}, address {info.Address}: status {Name(device.GetStatusRealVariable(this))}, enable polling {Name(device.GetEnablePollingRealVariable(this))}");
                    foreach (var variable in device.GetModbusVariables())
                    {
                        text.AppendLine($"  read {variable.GetReadFunction()}, write {variable.GetWriteFunction()}, register {variable.GetRegisterNumber()}, registers {variable.GetRegisterCount()}");
                    }
                }
                catch (InvalidReferenceException exception)
                {
                    text.AppendLine($"{info.Name}: {exception.Message}");
                }
            }
        }

        /// <summary>One line per extension module of the project: its status variable and block, or the error.</summary>
        private void BuildModules(StringBuilder text)
        {
            var modules = _host.DeviceModules;
            foreach (var model in modules.Models.OfType<IDeviceModuleModelInfo>())
            {
                var type = modules.Find(model.HardwareDev);
                text.AppendLine(Run(() =>
                {
                    var status = ((IDeviceModuleModel)model).GetStatusRealVariable(this);
                    return $"{type.Description.Name} (slot {model.SlotNumber + 1}): status {status?.ToString() ?? "none"}, block {Block(type, model)}";
                }));
            }
        }

        /// <summary>The module type's parameters factory builds the block from the module's inputs' and outputs' parameters.</summary>
        private string Block(ModuleType type, IDeviceModuleModelInfo model)
        {
            var block = type.ParametersFactory.CreateModuleParameters(Parameters(model.InputIdentificators, type.InputParameters),
                Parameters(model.OutputIdentificators, type.OutputParameters), this).ToArray();
            return BitConverter.ToString(block).Replace('-', ' ');
        }

        /// <summary>Each element's device parameters, by channel; a name that no element gives keeps the device package's value.</summary>
        private List<IParameter> Parameters(IEnumerable<Guid> elements, List<IParameter> package)
        {
            return elements.Select(_host.DeviceModules.GetElement<InputOutputElement>).SelectMany(element =>
            {
                var given = element.GetDeviceParameters(_host.Device).ToList();
                return given.Concat(package.Where(parameter => parameter.Index == element.Index
                    && !given.Any(item => string.Equals(item.Name, parameter.Name, StringComparison.OrdinalIgnoreCase))));
            }).ToList();
        }

        private static string Run(Func<string> build)
        {
            try
            {
                return build();
            }
            catch (Exception e) when (e is InvalidReferenceException || e is InvalidOperationException || e is FormatException || e is OverflowException)
            {
                return "error: " + e.Message;
            }
        }

        private static string Name(IRealVariable variable) => variable?.ToString() ?? "-";

        /// <summary>The RAM blocks reserved by the modules (the system's and the visualization's).</summary>
        public int SystemRam { get; private set; }

        public int VisualizationRam { get; private set; }

        public void ReserveSystemRamMemoryBlock(int size) => SystemRam += size;

        public void ReserveVisualizationRamMemoryBlock(int size) => VisualizationRam += size;

        /// <summary>The variables a graphic visualization linked into the device's containers, one line each.</summary>
        public List<string> VisualizationLinks { get; } = new List<string>();

        public void BuildLinkFromVariable(IVariableDescriptor variable, string container, int index)
            => VisualizationLinks.Add($"{variable.NameVariable} linked to {container}, node {index}");
    }
}
