/*
 * Validates and applies a variable rename after running the optional inner processor. The name
 * must not be blank, and no other variable may already hold it. On success the device is flagged
 * modified, the adapter is notified, and the name is written into the inner result or into a new
 * one.
 */
using System;
using System.Linq;
using MasterModbus.Domain;
using MasterModbus.Properties;
namespace MasterModbus.Application.Variables
{
    public sealed class ValidateVariableNameProcessor : IValidateValueProcessor
    {
        private readonly IValidateValueProcessor _next;
        private readonly ISlaveDeviceRepository _deviceRepository;
        private readonly IVariableModelRepository _variableModelRepository;
        private readonly IOutputAdapter _outputAdapter;

        public ValidateVariableNameProcessor(ISlaveDeviceRepository deviceRepository, IVariableModelRepository variableModelRepository, IOutputAdapter outputAdapter, IValidateValueProcessor next = null)
        {
            _variableModelRepository = variableModelRepository;
            _deviceRepository = deviceRepository;
            _outputAdapter = outputAdapter;
            _next = next;
        }

        public ChangeValueCommandResult Handle(ChangeValueCommandWithVariableModel command)
        {
            // Inner processors run first, so their effects stand even if a name check below
            // throws.
            var result = _next?.Handle(command);
            if (string.IsNullOrWhiteSpace(command.Name))
            {
                throw new InvalidOperationException(Resources.VariableNameInvalid);
            }

            // Uniqueness is checked across every variable the repository returns, not only this
            // device's, while skipping the variable being renamed. The CurrentCulture comparison
            // is case-sensitive, so "Temp" and "temp" can both exist.
            if (_variableModelRepository.GetAll()
                .Where(variableModel => !variableModel.UniqueId.Equals(command.VariableUid))
                .Any(variableModel => string.Equals(variableModel.Name, command.Name, StringComparison.CurrentCulture)))
            {
                throw new InvalidOperationException(Resources.NameVariableIsAlreadyUsed);
            }

            // Flagging the device and notifying the adapter happen only after both name checks
            // have passed.
            var deviceModel = _deviceRepository.LoadByUniqueId(command.DeviceUid);
            deviceModel.IsModified = true;
            _outputAdapter.NotifyOnVariableNameChanging(command.Name, command.VariableUid, command.DeviceUid);
            if (result != null)
            {
                result.Name = command.Name;
            }
            return result ?? new ChangeValueCommandResult {Name = command.Name};
        }
    }
}
