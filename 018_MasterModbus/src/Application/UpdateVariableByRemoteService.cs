/*
 * Applies variable edits that arrive from a remote source and marks the owning slave device as
 * modified when an edit takes effect. Each method loads the variable model and returns silently if
 * it is not found. It then performs the change inside a using block that registers a handler for
 * the matching domain event, and the handler sets IsModified on the device given by id. The device
 * is therefore marked only if the model raises that event during the call. The register edits
 * build a new register value from the current one and turn an ArgumentException into an
 * InvalidOperationException with a range message.
 */
using System;
using MasterModbus.Domain;
using MasterModbus.Domain.Events;
using MasterModbus.Properties;
using Owen.General;

namespace MasterModbus.Application
{
    internal sealed class UpdateVariableByRemoteService : IUpdateVariableByRemoteService
    {
        private readonly IVariableModelRepository _variableModelRepository;

        private readonly ISlaveDeviceRepository _slaveDeviceRepository;

        public UpdateVariableByRemoteService(
            IVariableModelRepository variableModelRepository,
            ISlaveDeviceRepository slaveDeviceRepository)
        {
            _variableModelRepository = variableModelRepository;
            _slaveDeviceRepository = slaveDeviceRepository;
        }

        public void UpdateVariableName(string name, Guid variableUniqueId, Guid deviceUniqueId)
        {
            var model = _variableModelRepository.GetByUniqueId(variableUniqueId);
            if (model == null)
            {
                return;
            }

            // The registration is disposed when the block ends, so the handler covers only events
            // raised during this one ChangeName call.
            using (DomainEvents.RegisterHandler<VariableNameChangedEvent>(
                       _ =>
                       {
                           _slaveDeviceRepository.LoadByUniqueId(deviceUniqueId).IsModified = true;
                       }))
            {
                model.ChangeName(name);
            }
        }

        /// <summary>
        /// Type changes have no try block, so an ArgumentException from ChangeType reaches the
        /// caller unchanged.
        /// </summary>
        public void UpdateVariableType(VariableType type, Guid variableGuid, Guid deviceGuid)
        {
            var model = _variableModelRepository.GetByUniqueId(variableGuid);
            if (model == null)
            {
                return;
            }

            using (DomainEvents.RegisterHandler<VariableTypeChangedEvent>(
                       _ =>
                       {
                           _slaveDeviceRepository.LoadByUniqueId(deviceGuid).IsModified = true;
                       }))
            {
                model.ChangeType(type);
            }
        }

        /// <summary>
        /// Sets register address and count together; the variable's current type is passed to
        /// ChangeAddress along with them.
        /// </summary>
        public void UpdateVariableRegister(uint register, int registerCount, Guid variableUniqueId, Guid deviceUniqueId)
        {
            var model = _variableModelRepository.GetByUniqueId(variableUniqueId);
            if (model == null)
            {
                return;
            }

            try
            {
                using (DomainEvents.RegisterHandler<RegisterChangedEvent>(
                           _ =>
                           {
                               _slaveDeviceRepository.LoadByUniqueId(deviceUniqueId).IsModified = true;
                           }))
                {
                    model.ChangeRegister(model.Register.ChangeAddress(register, registerCount, model.Type));
                }
            }
            catch (ArgumentException)
            {
                // The message gives the allowed range as 0 to the maximum register for the
                // variable's current type. Any ArgumentException in the try lands here, including
                // one from ChangeRegister.
                throw new InvalidOperationException(
                    string.Format(Resources.RegisterRange, 0, model.Register.GetMaxRegister(model.Type)));
            }
        }

        public void UpdateVariableFunction(ModbusFunction function, Guid variableUniqueId, Guid deviceUniqueId)
        {
            var model = _variableModelRepository.GetByUniqueId(variableUniqueId);
            if (model == null)
            {
                return;
            }

            using (DomainEvents.RegisterHandler<ModbusFunctionChangedEvent>(
                       _ =>
                       {
                           _slaveDeviceRepository.LoadByUniqueId(deviceUniqueId).IsModified = true;
                       }))
            {
                model.ChangeFunction(function);
            }
        }

        /// <summary>
        /// Only the bit changes; ChangeBit builds the new register from the current one and the
        /// variable's type.
        /// </summary>
        public void UpdateVariableBit(uint bit, Guid variableUniqueId, Guid deviceUniqueId)
        {
            var model = _variableModelRepository.GetByUniqueId(variableUniqueId);
            if (model == null)
            {
                return;
            }

            try
            {
                using (DomainEvents.RegisterHandler<RegisterChangedEvent>(
                           _ =>
                           {
                               _slaveDeviceRepository.LoadByUniqueId(deviceUniqueId).IsModified = true;
                           }))
                {
                    model.ChangeRegister(model.Register.ChangeBit(bit, model.Type));
                }
            }
            catch (ArgumentException)
            {
                // Bit errors use a fixed message with no range numbers.
                throw new InvalidOperationException(Resources.BitRange);
            }
        }

        /// <summary>
        /// Keeps the current register count and moves only the address, e.g. a count of 2 stays 2.
        /// </summary>
        public void UpdateVariableAddress(uint address, Guid variableUniqueId, Guid deviceUniqueId)
        {
            var model = _variableModelRepository.GetByUniqueId(variableUniqueId);
            if (model == null)
            {
                return;
            }

            try
            {
                using (DomainEvents.RegisterHandler<RegisterChangedEvent>(
                           _ =>
                           {
                               _slaveDeviceRepository.LoadByUniqueId(deviceUniqueId).IsModified = true;
                           }))
                {
                    model.ChangeRegister(model.Register.ChangeAddress(address, model.Register.Count, model.Type));
                }
            }
            catch (ArgumentException)
            {
                throw new InvalidOperationException(
                    string.Format(Resources.RegisterRange, 0, model.Register.GetMaxRegister(model.Type)));
            }
        }

        /// <summary>
        /// Keeps the current address and changes only the count; a rejected count is reported with
        /// the same register-range message as an address error.
        /// </summary>
        public void UpdateVariableRegisterCount(int registerCount, Guid variableUniqueId, Guid deviceUniqueId)
        {
            var model = _variableModelRepository.GetByUniqueId(variableUniqueId);
            if (model == null)
            {
                return;
            }

            try
            {
                using (DomainEvents.RegisterHandler<RegisterChangedEvent>(
                           _ =>
                           {
                               _slaveDeviceRepository.LoadByUniqueId(deviceUniqueId).IsModified = true;
                           }))
                {
                    model.ChangeRegister(model.Register.ChangeAddress(model.Register.Address, registerCount, model.Type));
                }
            }
            catch (ArgumentException)
            {
                throw new InvalidOperationException(
                    string.Format(Resources.RegisterRange, 0, model.Register.GetMaxRegister(model.Type)));
            }
        }
    }
}
