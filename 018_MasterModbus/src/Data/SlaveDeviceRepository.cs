using System;
using System.Collections.Generic;
using System.Linq;
using MasterModbus.Domain;

namespace MasterModbus.Data
{
    /// <summary>
    /// Slave devices of the master in memory, in the order they were first stored. A device not
    /// found loads as null.
    /// </summary>
    internal sealed class SlaveDeviceRepository : ISlaveDeviceRepository
    {
        private readonly List<SlaveDeviceModel> _devices = new List<SlaveDeviceModel>();

        /// <summary>
        /// A device with a known UniqueId is replaced in place and keeps its position. A new id is
        /// appended.
        /// </summary>
        public void Store(SlaveDeviceModel model)
        {
            var index = _devices.FindIndex(device => device.UniqueId == model.UniqueId);
            if (index < 0)
            {
                _devices.Add(model);
            }
            else
            {
                _devices[index] = model;
            }
        }

        public SlaveDeviceModel LoadByUniqueId(Guid uniqueId) =>
            _devices.FirstOrDefault(device => device.UniqueId == uniqueId);

        /// <summary>
        /// Returns the first device whose variable list holds the id, or null if none does.
        /// </summary>
        public SlaveDeviceModel LoadByVariableUniqueId(Guid variableModelUId) =>
            _devices.FirstOrDefault(device => device.GetAllVariables().Contains(variableModelUId));

        /// <summary>
        /// Returns a copy, so callers can enumerate it while the repository changes.
        /// </summary>
        public IEnumerable<SlaveDeviceModel> LoadAll() => _devices.ToList();

        /// <summary>
        /// Interface names match ordinally and case-sensitively, and ToList fixes the result at
        /// call time.
        /// </summary>
        public IEnumerable<SlaveDeviceModel> LoadByInterfaceName(string interfaceName) =>
            _devices.Where(device => string.Equals(device.InterfaceName, interfaceName, StringComparison.Ordinal)).ToList();

        public void Remove(Guid uniqueGuid) => _devices.RemoveAll(device => device.UniqueId == uniqueGuid);
    }
}
