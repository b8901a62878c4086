/*
 * Storage of variable models keyed by Guid, whose GetAll feeds the name uniqueness check.
 */
using System;
using System.Collections.Generic;

namespace MasterModbus.Domain
{
    public interface IVariableModelRepository
    {
        VariableModel GetByUniqueId(Guid modelUniqueId);
        void Add(VariableModel model);
        void RemoveByUniqueId(Guid variableUniqueId);
        IEnumerable<VariableModel> GetAll();
    }
}
