using System.Collections.Generic;
using MasterModbus.Domain;

namespace MasterModbus.Data
{
    /// <summary>
    /// The links of the device, filled once from the host's device description.
    /// </summary>
    internal sealed class InterfaceRepository : IInterfaceRepository
    {
        private readonly List<InterfaceModel> _interfaces = new List<InterfaceModel>();

        public void Add(InterfaceModel model) => _interfaces.Add(model);

        public IEnumerable<InterfaceModel> GetAll() => _interfaces.AsReadOnly();
    }
}
