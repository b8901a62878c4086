/*
 * Serializable base for a holder of RS485 validators; each validator chain is built lazily on the
 * first request and then cached.
 */
using System;
using Owen.ExternalInterfaces;
using Owen.ExternalInterfaces.Interfaces;
using Owen.ExternalInterfaces.Validators;

namespace ElreVio.InterfaceRs485
{
    /// <summary>
    /// Базовый класс прокси-контейнера набора валидаторов
    /// </summary>
    [Serializable]
    public abstract class ValidatorChainBaseProxy : IValidatorChain
    {
        /// <summary>
        /// Validator fields are not serialized, so they are null after deserialization and the
        /// getters rebuild them on the next call.
        /// </summary>
        [NonSerialized]
        protected BaseValidator<IRs485VariableInfo> _variableValidator;

        [NonSerialized]
        protected BaseValidator<IRs485DeviceInfo> _deviceValidator;

        public abstract BaseValidator<IRs485VariableInfo> GetVariableValidator();

        public BaseValidator<IRs485DeviceInfo> GetDeviceValidator()
        {
            // Device info passes through the name, address, attempts, polling and timeout
            // validators in that order, and the timeout validator gets null as its next link,
            // which ends the chain.
            return _deviceValidator ??
                   (_deviceValidator = new Rs485DeviceNameValidator(
                       new Rs485DeviceAddressValidator(
                           new Rs485DeviceAttemptsValidator(
                               new Rs485DevicePollingValidator(
                                   new Rs485DeviceTimeoutValidator(null))))));
        }
    }
}
