/*
 * Setters for single variable fields, each keyed by the variable Guid and its device Guid. A
 * register update carries the register count alongside the register number, and the count can also
 * be changed on its own.
 */
using System;
using MasterModbus.Domain;
namespace MasterModbus.Application
{
    public interface IUpdateVariableByRemoteService
    {
        void UpdateVariableName(string name, Guid variableUniqueId, Guid deviceUniqueId);
        void UpdateVariableType(VariableType type, Guid variableGuid, Guid deviceGuid);
        void UpdateVariableRegister(uint register, int registerCount, Guid variableUniqueId, Guid deviceUniqueId);
        void UpdateVariableFunction(ModbusFunction function, Guid variableUniqueId, Guid deviceUniqueId);
        void UpdateVariableBit(uint bit, Guid variableUniqueId, Guid deviceUniqueId);
        void UpdateVariableAddress(uint address, Guid variableUniqueId, Guid deviceUniqueId);
        void UpdateVariableRegisterCount(int registerCount, Guid variableUniqueId, Guid deviceUniqueId);
    }
}
