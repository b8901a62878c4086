/*
 * Read-only pair of a variable's Guid and name, which IOutputAdapter returns when a variable is
 * looked up or selected.
 */
using System;
namespace MasterModbus.Application.BoundaryDataObjects
{
    public class BindingVariableData
    {
        public Guid VariableUniqueId { get; }
        public string VariableName { get; }

        public BindingVariableData(Guid variableUniqueId, string variableName)
        {
            VariableUniqueId = variableUniqueId;
            VariableName = variableName;
        }
    }
}
