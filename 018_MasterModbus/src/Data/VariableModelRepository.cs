using System;
using System.Collections.Generic;
using System.Linq;
using MasterModbus.Domain;

namespace MasterModbus.Data
{
    /// <summary>
    /// Every variable of every slave device, in memory. A variable not found loads as null.
    /// </summary>
    internal sealed class VariableModelRepository : IVariableModelRepository
    {
        private readonly Dictionary<Guid, VariableModel> _variables = new Dictionary<Guid, VariableModel>();

        public VariableModel GetByUniqueId(Guid modelUniqueId) =>
            _variables.TryGetValue(modelUniqueId, out var model) ? model : null;

        public void Add(VariableModel model) => _variables.Add(model.UniqueId, model);

        public void RemoveByUniqueId(Guid variableUniqueId) => _variables.Remove(variableUniqueId);

        public IEnumerable<VariableModel> GetAll() => _variables.Values.ToList();
    }
}
