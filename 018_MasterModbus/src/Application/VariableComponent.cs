using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using MasterModbus.Application.BoundaryDataObjects;
using MasterModbus.Application.Variables;
using MasterModbus.Domain;
using MasterModbus.Properties;

namespace MasterModbus.Application
{
    /// <summary>
    /// Application service for the variables of the slave devices. Each Set method runs the given
    /// validation chain over the edit and writes into the model the values the chain accepted.
    /// </summary>
    internal sealed class VariableComponent : IVariableComponent
    {
        private readonly ISlaveDeviceRepository _slaveDeviceRepository;
        private readonly IVariableModelRepository _variableModelRepository;
        private readonly IOutputAdapter _outputAdapter;

        public VariableComponent(
            ISlaveDeviceRepository slaveDeviceRepository,
            IVariableModelRepository variableModelRepository,
            IOutputAdapter outputAdapter)
        {
            _slaveDeviceRepository = slaveDeviceRepository;
            _variableModelRepository = variableModelRepository;
            _outputAdapter = outputAdapter;
        }

        /// <summary>
        /// A new variable is a Long in register 0 read with 0x03, named "Variable N" unique over all
        /// devices.
        /// </summary>
        public VariableModelData AddNewVariableToDevice(Guid deviceUniqueId)
        {
            // The device is loaded before anything is stored, so an unknown device id throws
            // before the repository or the host changes.
            var device = _slaveDeviceRepository.LoadByUniqueId(deviceUniqueId) ?? throw new VariableCannotAddException();
            // Existing names are gathered from all variables in the repository, not only this
            // device's, and indexing starts at 1.
            var name = new GetIndexedNameService().GetWithStartIndex(1,
                _variableModelRepository.GetAll().Select(variable => variable.Name), Resources.VariableName);
            // Register(0, 1, 0) is address 0, one register, bit 0, in the order ApplyValidated
            // uses.
            var model = new VariableModel(Guid.NewGuid(), name, VariableType.Long, new Register(0, 1, 0),
                ModbusFunction.OxO3, new Period(Period.Default), string.Empty);
            // The order is repository, then device, then host, so the host hears of the variable
            // only once it exists here and the device lists it.
            _variableModelRepository.Add(model);
            device.AddVariable(model.UniqueId);
            // The device is marked modified here, unlike in AddVariableToDevice, which only
            // restores a stored variable.
            device.IsModified = true;
            var data = new VariableModelData(model);
            _outputAdapter.AddVariable(data, deviceUniqueId);

            return data;
        }

        /// <summary>
        /// Restores a stored variable; the host already knows it, so it is not told.
        /// </summary>
        public void AddVariableToDevice(VariableModelData data, Guid deviceUniqueId)
        {
            var device = _slaveDeviceRepository.LoadByUniqueId(deviceUniqueId) ?? throw new VariableCannotAddException();
            // A negative stored period comes back disabled with the default value. For example, -1
            // is restored disabled and 500 is restored as 500.
            var period = data.Period < 0 ? new Period(Period.Default, true) : new Period(data.Period);
            var model = new VariableModel(data.UniqueId, data.Name, data.Type,
                new Register(data.Register, data.RegisterCount, data.Bit), data.Function, period, data.Comment)
            {
                VariableAsCommand = data.VariableAsCommand,
                ByChanging = data.ByChanging
            };
            _variableModelRepository.Add(model);
            device.AddVariable(model.UniqueId);
        }

        public void RemoveVariableFromDeviceByUniqueId(Guid variableUniqueId, Guid deviceUniqueId)
        {
            var device = _slaveDeviceRepository.LoadByUniqueId(deviceUniqueId);
            // False from RemoveVariable means the variable is not on this device. Then neither the
            // repository nor the host is touched.
            if (device == null || !device.RemoveVariable(variableUniqueId))
            {
                throw new VariableCannotRemoveException();
            }

            _variableModelRepository.RemoveByUniqueId(variableUniqueId);
            device.IsModified = true;
            _outputAdapter.RemoveVariableByUniqueId(variableUniqueId, deviceUniqueId);
        }

        /// <summary>
        /// An unknown device gives an empty list, not null.
        /// </summary>
        public IEnumerable<VariableModelData> GetDeviceVariables(Guid deviceUniqueId) =>
            _slaveDeviceRepository.LoadByUniqueId(deviceUniqueId)?.GetAllVariables()
                .Select(variableUniqueId => new VariableModelData(_variableModelRepository.GetByUniqueId(variableUniqueId)))
                .ToList()
            ?? new List<VariableModelData>();

        /// <summary>
        /// The editor also asks for the empty row it shows for a device with no variables: an
        /// unknown id gives an empty variable of no type.
        /// </summary>
        public VariableModelData GetVariable(Guid variableUniqueId)
        {
            var model = _variableModelRepository.GetByUniqueId(variableUniqueId);

            return model == null
                ? new VariableModelData(variableUniqueId, string.Empty, VariableType.None, 0, ModbusFunction.None, 0,
                    string.Empty, 0, Guid.Empty, false, 0)
                : new VariableModelData(model);
        }

        /// <summary>
        /// Null when the host gives back no variable for the id.
        /// </summary>
        public string GetVariableNameAsCommand(Guid variableAsCommandUId) =>
            _outputAdapter.GetVariableByUniqueId(variableAsCommandUId)?.VariableName;

        public void SetVariableName(ChangeValueCommand changeValueCommand, IValidateValueProcessor validateValueProcessor) =>
            ApplyValidated(changeValueCommand, validateValueProcessor);

        public void SetVariableType(ChangeValueCommand changeValueCommand, IValidateValueProcessor validateValueProcessor) =>
            ApplyValidated(changeValueCommand, validateValueProcessor);

        public void SetVariableRegister(ChangeValueCommand changeValueCommand, IValidateValueProcessor validateValueProcessor) =>
            ApplyValidated(changeValueCommand, validateValueProcessor);

        public void SetModbusFunction(ChangeValueCommand changeValueCommand, IValidateValueProcessor validateValueProcessor) =>
            ApplyValidated(changeValueCommand, validateValueProcessor);

        public void SetVariableBit(ChangeValueCommand changeValueCommand, IValidateValueProcessor validateValueProcessor) =>
            ApplyValidated(changeValueCommand, validateValueProcessor);

        public void SetVariableRegisterCount(ChangeValueCommand changeValueCommand, IValidateValueProcessor validateValueProcessor) =>
            ApplyValidated(changeValueCommand, validateValueProcessor);

        public void ChangePollingPeriod(int period, Guid variableUniqueId, Guid deviceUniqueId)
        {
            // The model changes first, then the device is marked, and only then is the host told.
            LoadVariable(variableUniqueId).ChangePeriod(new Period(period));
            MarkModified(deviceUniqueId);
            _outputAdapter.NotifyOnVariablePeriodChanging(period, variableUniqueId, deviceUniqueId);
        }

        /// <summary>
        /// The host is told -1, the disabled period.
        /// </summary>
        public void DisablePollingPeriod(Guid variableUniqueId, Guid deviceUniqueId)
        {
            var model = LoadVariable(variableUniqueId);
            // Keeps the current period value and only sets the disabled flag.
            model.ChangePeriod(new Period(model.Period.Value, true));
            MarkModified(deviceUniqueId);
            _outputAdapter.NotifyOnVariablePeriodChanging(-1, variableUniqueId, deviceUniqueId);
        }

        /// <summary>
        /// Lets the user pick the command variable among the project's Boolean variables. Returns
        /// its name, or null when the user cleared the link; throws OperationCanceledException when
        /// the user cancelled.
        /// </summary>
        public string SelectVariableAsCommand(Guid variableUniqueId, Guid deviceUniqueId)
        {
            var model = LoadVariable(variableUniqueId);
            // A null selection means the user cancelled. A selection with Guid.Empty means the
            // user cleared the link, and that is still applied and reported.
            var selected = _outputAdapter.SelectVariable(VariableType.Boolean, model.VariableAsCommand)
                           ?? throw new OperationCanceledException();
            // The old link is read before it is overwritten, so the host gets both the old and the
            // new id.
            var oldValue = model.VariableAsCommand;
            model.VariableAsCommand = selected.VariableUniqueId;
            MarkModified(deviceUniqueId);
            _outputAdapter.NotifyOnVariableAsCommandChanging(oldValue, selected.VariableUniqueId, variableUniqueId, deviceUniqueId);

            return selected.VariableUniqueId == Guid.Empty ? null : selected.VariableName;
        }

        public void SetVariableComment(string comment, Guid variableUniqueId, Guid deviceUniqueId)
        {
            LoadVariable(variableUniqueId).ChangeComment(comment);
            MarkModified(deviceUniqueId);
            _outputAdapter.NotifyOnVariableCommentChanging(comment, variableUniqueId, deviceUniqueId);
        }

        public void SetWritingByChanging(bool byChanging, Guid variableUniqueId, Guid deviceUniqueId)
        {
            // ByChanging is set directly, so no domain event is raised, unlike ChangeComment.
            LoadVariable(variableUniqueId).ByChanging = byChanging;
            MarkModified(deviceUniqueId);
            _outputAdapter.NotifyOnVariableByChanging(byChanging, variableUniqueId, deviceUniqueId);
        }

        /// <summary>
        /// Unlinks the command variable of a variable, as the host asks when that project variable is
        /// gone.
        /// </summary>
        public void ResetVariableAsCommand(Guid variableModelUId)
        {
            LoadVariable(variableModelUId).VariableAsCommand = Guid.Empty;
            // The host is not notified here, since the request comes from it. The variable must
            // belong to a device; otherwise LoadByVariableUniqueId gives null.
            _slaveDeviceRepository.LoadByVariableUniqueId(variableModelUId).IsModified = true;
        }

        public uint ParseRegister(object register, Guid variableGuid)
        {
            var model = LoadVariable(variableGuid);
            // The bound depends on the variable's current type, so the same text can pass for one
            // type and fail for another.
            var maxRegister = model.Register.GetMaxRegister(model.Type);
            if (!TryParse(register, out uint value) || value > maxRegister)
            {
                // The message shows the allowed range, 0 through maxRegister.
                throw new InvalidOperationException(string.Format(Resources.RegisterRange, 0, maxRegister));
            }

            return value;
        }

        public uint ParseBit(object bit)
        {
            if (!TryParse(bit, out uint value) || value > Register.MaxBit)
            {
                throw new InvalidOperationException(Resources.BitRange);
            }

            return value;
        }

        public int ParsePeriod(object period)
        {
            // Parsing as uint rejects any sign. Values above int.MaxValue fail as well, so the
            // cast below cannot overflow.
            if (!TryParse(period, out uint value) || value > int.MaxValue)
            {
                throw new InvalidOperationException(Resources.PeriodInvalid);
            }

            return (int)value;
        }

        /// <summary>
        /// Writes each value the chain accepted; a field the chain rejected or left out stays as it
        /// was. The device is marked modified when anything was accepted.
        /// </summary>
        private void ApplyValidated(ChangeValueCommand command, IValidateValueProcessor processor)
        {
            var model = LoadVariable(command.VariableUid);
            // The chain sees the command together with the current model, so its checks can
            // compare against the fields that are not being changed.
            var result = processor.Handle(new ChangeValueCommandWithVariableModel(command, model));
            if (result.Name != null)
            {
                model.ChangeName(result.Name);
            }

            if (result.VariableType != null)
            {
                model.ChangeType(result.VariableType.Value);
            }

            // Register, count and bit make one Register value, and fields the chain left null keep
            // their current value. For example, only bit 3 accepted on register 100 with count 1
            // gives Register(100, 1, 3).
            if (result.Register != null || result.RegisterCount != null || result.Bit != null)
            {
                model.ChangeRegister(new Register(result.Register ?? model.Register.Address,
                    result.RegisterCount ?? model.Register.Count, result.Bit ?? model.Register.BitNumber));
            }

            if (result.Function != null)
            {
                model.ChangeFunction(result.Function.Value);
            }

            // This tests what the chain accepted, not what actually changed. An accepted value
            // equal to the old one still marks the device modified.
            if (result.Name != null || result.VariableType != null || result.Register != null
                || result.RegisterCount != null || result.Bit != null || result.Function != null)
            {
                MarkModified(command.DeviceUid);
            }
        }

        /// <summary>
        /// An unknown variable id throws InvalidOperationException with no message.
        /// </summary>
        private VariableModel LoadVariable(Guid variableUniqueId) =>
            _variableModelRepository.GetByUniqueId(variableUniqueId) ?? throw new InvalidOperationException();

        /// <summary>
        /// The device must exist; for an unknown id LoadByUniqueId gives null.
        /// </summary>
        private void MarkModified(Guid deviceUniqueId) =>
            _slaveDeviceRepository.LoadByUniqueId(deviceUniqueId).IsModified = true;

        /// <summary>
        /// NumberStyles.None accepts digits only, with no sign, spaces or group separators, so
        /// "-5", " 5" and "1,000" all fail, and so does null.
        /// </summary>
        private static bool TryParse(object text, out uint value) =>
            uint.TryParse(Convert.ToString(text, CultureInfo.CurrentCulture), NumberStyles.None, CultureInfo.CurrentCulture, out value);
    }
}
