/*
 * Application operations on variables that belong to slave devices. Adding, listing and looking up
 * variables work on VariableModelData. The Set methods for name, type, register, function, bit and
 * register count take a ChangeValueCommand together with an IValidateValueProcessor chain that
 * checks and applies the new value. The Parse methods turn untyped input into register, bit or
 * period numbers.
 */
using System;
using System.Collections.Generic;
using MasterModbus.Application.BoundaryDataObjects;
using MasterModbus.Application.Variables;
using MasterModbus.Domain;
namespace MasterModbus.Application
{
    public interface IVariableComponent
    {
        VariableModelData AddNewVariableToDevice(Guid deviceUniqueId);
        void AddVariableToDevice(VariableModelData data, Guid deviceUniqueId);
        void RemoveVariableFromDeviceByUniqueId(Guid variableUniqueId, Guid deviceUniqueId);
        IEnumerable<VariableModelData> GetDeviceVariables(Guid deviceUniqueId);
        VariableModelData GetVariable(Guid variableUniqueId);
        string GetVariableNameAsCommand(Guid variableAsCommandUId);
        /// <summary>
        /// The processor chain passed in decides which checks run. For a name,
        /// ValidateVariableNameProcessor rejects blank names and names already held by another
        /// variable.
        /// </summary>
        void SetVariableName(ChangeValueCommand changeValueCommand,
            IValidateValueProcessor validateValueProcessor);

        void SetVariableType(ChangeValueCommand changeValueCommand,
            IValidateValueProcessor validateValueProcessor);

        void SetVariableRegister(ChangeValueCommand changeValueCommand, IValidateValueProcessor validateValueProcessor);
        void SetModbusFunction(ChangeValueCommand changeValueCommand,
            IValidateValueProcessor validateValueProcessor);

        void SetVariableBit(ChangeValueCommand changeValueCommand,
            IValidateValueProcessor validateValueProcessor);

        void SetVariableRegisterCount(ChangeValueCommand changeValueCommand,
            IValidateValueProcessor validateValueProcessor);
        void ChangePollingPeriod(int period, Guid variableUniqueId, Guid deviceUniqueId);
        /// <summary>
        /// Disabling is separate from ChangePollingPeriod, and VariableModelData reports a disabled
        /// period as -1.
        /// </summary>
        void DisablePollingPeriod(Guid variableUniqueId, Guid deviceUniqueId);
        string SelectVariableAsCommand(Guid variableUniqueId, Guid deviceUniqueId);
        void SetVariableComment(string comment, Guid variableUniqueId, Guid deviceUniqueId);
        void SetWritingByChanging(bool byChanging, Guid variableUniqueId, Guid deviceUniqueId);
        void ResetVariableAsCommand(Guid variableModelUId);
        /// <summary>
        /// Unlike ParseBit and ParsePeriod, register parsing also receives the variable Guid.
        /// </summary>
        uint ParseRegister(object register, Guid variableGuid);
        uint ParseBit(object bit);
        int ParsePeriod(object period);
    }
}
