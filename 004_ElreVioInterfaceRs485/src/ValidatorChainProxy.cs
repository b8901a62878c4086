/*
 * Supplies the RS485 variable validator chain, whose register range check uses the network
 * storages given at construction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Owen.ExternalInterfaces.Interfaces;
using Owen.ExternalInterfaces.Validators;
using Owen.ProgrammableRelay;

namespace ElreVio.InterfaceRs485
{
    /// <summary>
    /// Прокси-контейнер набора валидаторов
    /// </summary>
    [Serializable]
    internal sealed class ValidatorChainProxy : ValidatorChainBaseProxy
    {
        private readonly List<StorageDescription> _networkStorages;

        public ValidatorChainProxy(IEnumerable<StorageDescription> networkStorages)
        {
            // ToList copies the sequence, so later changes to the source do not reach the
            // validators, and a null argument throws ArgumentNullException.
            _networkStorages = networkStorages.ToList();
        }

        public override BaseValidator<IRs485VariableInfo> GetVariableValidator()
        {
            // The chain runs address, then Modbus register range, then bit; the ranges are read
            // from the storages once, when the chain is first built and cached.
            return _variableValidator ??
                   (_variableValidator = new NetworkVariableAddressValidator(
                       new ModbusRegisterRangeValidator(
                           _networkStorages.GetModbusRegisterRanges(),
                           new NetworkVariableBitValidator(null))));
        }
    }
}
