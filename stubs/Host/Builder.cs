// Stand-in for the IDE's program builder as far as the RS-485 devices go: it asks each device for its
// Modbus data and its status and enable-polling variables (the project variables stand for the built ones).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Owen.ExternalInterfaces;
using Owen.ExternalInterfaces.Interfaces;
using Owen.General.Interfaces;
using Owen.ProgrammableRelay.Exceptions;
using Owen.ProgrammableRelay.Interfaces;

namespace Host
{
    public sealed class Builder : ISeries200BuilderFacade, IBuilderFacade
    {
        private readonly ProjectVariables _variables;

        public Builder(ProjectVariables variables)
        {
            _variables = variables;
        }

        public IRealVariable GetVariable(Guid variableUId) => _variables.Find(variableUId);

        /// <summary>One line per device and per variable; a device whose links do not fit gives its error.</summary>
        public string Build(IEnumerable<IModelInfo> interfaces)
        {
            var text = new StringBuilder();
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
            return text.ToString();
        }

        private static string Name(IRealVariable variable) => variable?.ToString() ?? "-";

        /// <summary>The RAM blocks reserved by the modules (the system's and the visualization's).</summary>
        public int SystemRam { get; private set; }

        public int VisualizationRam { get; private set; }

        public void ReserveSystemRamMemoryBlock(int size) => SystemRam += size;

        public void ReserveVisualizationRamMemoryBlock(int size) => VisualizationRam += size;
    }
}
