/*
 * Storage for slave device models, with lookups by device Guid, by the Guid of a variable the
 * device holds, or by interface name.
 */
using System;
using System.Collections.Generic;
namespace MasterModbus.Domain
{
    public interface ISlaveDeviceRepository
    {
        void Store(SlaveDeviceModel model);
        SlaveDeviceModel LoadByUniqueId(Guid uniqueId);
        SlaveDeviceModel LoadByVariableUniqueId(Guid variableModelUId);
        IEnumerable<SlaveDeviceModel> LoadAll();
        IEnumerable<SlaveDeviceModel> LoadByInterfaceName(string interfaceName);
        void Remove(Guid uniqueGuid);
    }
}
