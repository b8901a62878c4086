/*
 * Outbound port through which application code reports variable and device changes and asks for
 * variable selections. Variable-level calls carry both the variable Guid and its device Guid. The
 * validators call NotifyOnVariableNameChanging and ChangeVariableRegister only after marking the
 * device modified.
 */
using MasterModbus.Domain;
using System;
using System.Collections.Generic;
using MasterModbus.Application.BoundaryDataObjects;
namespace MasterModbus.Application
{
    public interface IOutputAdapter
    {
        BindingVariableData GetVariableByUniqueId(Guid variableUniqueId);
        /// <summary>
        /// Takes the preferred type and the Guid of the currently linked variable, and returns the
        /// chosen variable as BindingVariableData.
        /// </summary>
        BindingVariableData SelectVariable(VariableType preferVariableType, Guid currentVariableId);
        void ChangeVariableRegister(VariableValidatingData variableData, Guid variableUniqueId, Guid deviceUniqueId);
        /// <summary>
        /// Receives the new type together with the variable's current register, count, bit and
        /// function, and returns the type and function as a TypeDependentVariableParameters.
        /// </summary>
        TypeDependentVariableParameters ChangeVariableType(VariableType type, uint register,
            int registerCount, uint bit, ModbusFunction function, Guid variableUniqueId, Guid deviceUniqueId);
        void NotifyOnVariableNameChanging(string name, Guid variableUniqueId, Guid deviceUniqueId);
        void NotifyOnVariablePeriodChanging(int period, Guid variableUniqueId, Guid deviceUniqueId);
        /// <summary>
        /// Receives both the previous and the new command-variable Guid in the same call.
        /// </summary>
        void NotifyOnVariableAsCommandChanging(Guid oldValue, Guid newValue, Guid variableUniqueId,
            Guid deviceUniqueId);

        void NotifyOnVariableCommentChanging(string comment, Guid variableUniqueId, Guid deviceUniqueId);
        void NotifyOnVariableByChanging(bool byChanging, Guid variableUniqueId, Guid deviceUniqueId);
        void AddVariable(VariableModelData variable, Guid deviceUniqueId);
        void RemoveVariableByUniqueId(Guid variableUniqueId, Guid deviceUniqueId);
        void UpdateSlaveDevice(SlaveDeviceData slaveDevice);
        void AddNewSlaveDevice(SlaveDeviceData slaveDeviceData);
        void RemoveSlaveDeviceByUniqueId(Guid slaveDeviceUniqueId);
        IEnumerable<InterfaceDescriptionData> GetInterfaceDescriptions();
    }
}
