/*
 * Runs the required inner chain first. Once register, bit, function and register count are all
 * known, it marks the device modified and passes the combined values to
 * IOutputAdapter.ChangeVariableRegister. This class itself makes no comparison with other
 * variables.
 */
using System;
using MasterModbus.Application.BoundaryDataObjects;
using MasterModbus.Domain;
namespace MasterModbus.Application.Variables
{
    public sealed class ValidateVariableAddressIntersectingProcessor : IValidateValueProcessor
    {
        private readonly IValidateValueProcessor _next;
        private readonly ISlaveDeviceRepository _deviceRepository;
        private readonly IOutputAdapter _outputAdapter;

        public ValidateVariableAddressIntersectingProcessor(ISlaveDeviceRepository deviceRepository, IOutputAdapter outputAdapter, IValidateValueProcessor next)
        {
            _deviceRepository = deviceRepository;
            _outputAdapter = outputAdapter;
            _next = next ?? throw new ArgumentNullException(nameof(next));
        }

        public ChangeValueCommandResult Handle(ChangeValueCommandWithVariableModel command)
        {
            var result = _next.Handle(command);
            // If any of the four values is still null, the result is returned unchanged, the
            // device is not marked modified, and the adapter is not called.
            if (result.Register == null || result.Bit == null || result.Function == null || result.RegisterCount == null)
            {
                return result;
            }

            var deviceModel = _deviceRepository.LoadByUniqueId(command.DeviceUid);
            deviceModel.IsModified = true;

            // The variable type is taken from the command, not from the result.
            var variableData = new VariableValidatingData(result.Register.Value, result.RegisterCount.Value, result.Bit.Value, result.Function.Value, command.Type);
            _outputAdapter.ChangeVariableRegister(variableData, command.VariableUid, command.DeviceUid);

            return result;
        }
    }
}
