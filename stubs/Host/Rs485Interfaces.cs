// Stand-in for the IDE's collection of the project's RS-485 interfaces, their devices and the devices'
// variables (IVariableCollectionController), with what the IDE answers about them: a free slot, a free
// Modbus address, the Modbus functions of a variable type, the default interface settings.
using System;
using System.Collections.Generic;
using System.Linq;
using Owen.ExternalInterfaces;
using Owen.ExternalInterfaces.Interfaces;
using Owen.ExternalInterfaces.Validators;
using Owen.ProgrammableRelay;

namespace Host
{
    public sealed class Rs485Interfaces : IVariableCollectionController, IVariableFunctionManager
    {
        private readonly ProjectVariables _variables;
        private readonly DeviceDescription _description;

        public Rs485Interfaces(ProjectVariables variables, DeviceDescription description)
        {
            _variables = variables;
            _description = description;
        }

        public List<IModelInfo> Models { get; private set; } = new List<IModelInfo>();

        public object DefaultSettings { get; set; }

        public void AddInterfaceInfo(IModelInfo interfaceInfo)
        {
            if (!Models.Contains(interfaceInfo))
            {
                Models.Add(interfaceInfo);
            }
        }

        public void AddDeviceInfo(IRs485DeviceInfo deviceInfo)
        {
            var devices = ((IModelInfo)deviceInfo).ParentModelInfo.GetModelChildren();
            if (!devices.Contains((IModelInfo)deviceInfo))
            {
                devices.Add((IModelInfo)deviceInfo);
            }
        }

        public void AddVariableDescriptorFromModel(IRs485DeviceInfo deviceInfo, IRs485VariableInfo variableInfo, IModuleInterfaceHost host)
        {
            if (variableInfo.VariableId == Guid.Empty)
            {
                variableInfo.VariableId = Guid.NewGuid();
            }
            deviceInfo.AddVariableModel(variableInfo);
            _variables.All.Add(new VariableDescriptor(variableInfo));
        }

        /// <summary>A variable used elsewhere in the project is not removed.</summary>
        public void RemoveVariable(IRs485VariableInfo variableInfo)
        {
            DropVariable(variableInfo);
            variableInfo.DeviceModelInfo.RemoveVariableModel(variableInfo);
        }

        public void RemoveDeviceInfo(IRs485DeviceInfo deviceInfo)
        {
            var variables = deviceInfo.GetDeviceVariables().ToList();
            variables.ForEach(EnsureUnused);
            variables.ForEach(DropVariable);
            DropReferences(deviceInfo);
            ((IModelInfo)deviceInfo).ParentModelInfo.GetModelChildren().Remove((IModelInfo)deviceInfo);
        }

        /// <summary>The type of a variable that is used elsewhere stays.</summary>
        public bool CanChangeTypeVariable(Guid variableUId, VariableType newType)
        {
            return _variables.Find(variableUId)?.GetReferences().Any() == false;
        }

        public uint GetFreeSlotNumber()
        {
            var taken = Models.OfType<IRs485InterfaceInfo>().Select(model => model.SlotNumber).ToList();
            for (var slot = 0; slot < _description.Rs485Interfaces.Count; slot++)
            {
                if (!taken.Contains(slot))
                {
                    return (uint)slot;
                }
            }
            throw new InvalidOperationException("Every RS-485 slot of the device has an interface.");
        }

        /// <summary>
        /// The first register (and bit, for a Boolean) in the storages that no variable of the
        /// device takes; Booleans share a register bit by bit.
        /// </summary>
        public bool GetFreeModbusAddress(IRs485DeviceInfo deviceInfo, VariableType variableType, IEnumerable<StorageDescription> storages, out uint register, out uint bit)
        {
            var variables = deviceInfo.GetDeviceVariables().ToList();
            var isBit = variableType == VariableType.TYPE_BOOL;
            var count = variableType == VariableType.Float ? 2u : 1u;
            foreach (var (start, length) in storages.GetModbusRegisterRanges())
            {
                for (register = start; register + count <= (ulong)start + length; register++)
                {
                    var end = register + count;
                    var first = register;
                    var overlapping = variables.Where(item => item.Register < end && first < item.Register + (uint)Math.Max(1, item.GetRegisterCount())).ToList();
                    for (bit = 0; bit < (isBit ? 16u : 1u); bit++)
                    {
                        var taken = bit;
                        if (overlapping.All(item => isBit && item.Type == VariableType.TYPE_BOOL && item.Bit != taken))
                        {
                            return true;
                        }
                    }
                }
            }
            register = bit = 0;
            return false;
        }

        public IEnumerable<Rs485ReadFunction> GetReadFunctions(VariableType variableType)
        {
            return variableType == VariableType.TYPE_BOOL
                ? new[] { Rs485ReadFunction.NoFunction, Rs485ReadFunction.ReadCoilStatus, Rs485ReadFunction.ReadInputStatus, Rs485ReadFunction.ReadHoldingRegisters, Rs485ReadFunction.ReadInputRegisters }
                : new[] { Rs485ReadFunction.NoFunction, Rs485ReadFunction.ReadHoldingRegisters, Rs485ReadFunction.ReadInputRegisters };
        }

        public IEnumerable<Rs485WriteFunction> GetWriteFunctions(VariableType variableType)
        {
            switch (variableType)
            {
                case VariableType.TYPE_BOOL:
                    return new[] { Rs485WriteFunction.NoFunction, Rs485WriteFunction.WriteSingleCoil, Rs485WriteFunction.WriteMultipleCoils, Rs485WriteFunction.WriteSingleRegister };
                case VariableType.Float:
                    return new[] { Rs485WriteFunction.NoFunction, Rs485WriteFunction.WriteMultipleRegisters };
                default:
                    return new[] { Rs485WriteFunction.NoFunction, Rs485WriteFunction.WriteSingleRegister, Rs485WriteFunction.WriteMultipleRegisters };
            }
        }

        internal void Replace(List<IModelInfo> models, object defaultSettings)
        {
            Models = models;
            DefaultSettings = defaultSettings;
        }

        private void EnsureUnused(IRs485VariableInfo variableInfo)
        {
            if (_variables.Find(variableInfo.VariableId)?.GetReferences().Any() == true)
            {
                throw new InvalidOperationException($"{variableInfo.Name} is used in the project.");
            }
        }

        private void DropVariable(IRs485VariableInfo variableInfo)
        {
            EnsureUnused(variableInfo);
            DropReferences(variableInfo);
            _variables.All.RemoveAll(variable => variable.UniqueId == variableInfo.VariableId);
        }

        /// <summary>The variables that the device or variable refers to forget the reference.</summary>
        private static void DropReferences(object target)
        {
            foreach (var descriptor in ((IVariableDescriptorContainer)target).GetVariableDescriptors())
            {
                descriptor.RemoveExternalReference(target);
            }
        }
    }
}
