/*
 * An immutable copy of a DeviceModuleModel's state: identity, hardware code, slot, input and
 * output element Guids, name and the status variable's Guid, with an empty Guid meaning none is
 * bound. It is produced by DeviceModuleModel.CreateSnapshot and consumed by
 * DeviceModuleModel.FromSnapshot.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ElreVio.DeviceModules.Models
{
    public sealed class DeviceModuleModelSnapshot
    {
        /// <summary>
        /// Gets the unique identifier of this <see cref="DeviceModuleModel" />.
        /// </summary>
        public Guid UniqueId { get; private set; }

        public string HardwareDev { get; private set; }

        public uint SlotNumber { get; private set; }

        public Guid[] InputIdentificators { get; private set; }

        public Guid[] OutputIdentificators { get; private set; }

        public string Name { get; private set; }

        /// <summary>
        /// Gets the unique identifier of the status variable.
        /// </summary>
        public Guid StatusVariableUId { get; private set; }

        public DeviceModuleModelSnapshot(Guid uniqueId, string hardwareDev, uint slotNumber, IEnumerable<Guid> inputIdentificators,
                            IEnumerable<Guid> outputIdentificators, string name, Guid statusVariableUId)
        {
            HardwareDev = hardwareDev;
            SlotNumber = slotNumber;
            // ToArray copies the sequences, so later changes to the model's lists do not reach the
            // snapshot; null sequences throw here.
            InputIdentificators = inputIdentificators.ToArray();
            OutputIdentificators = outputIdentificators.ToArray();
            Name = name;
            StatusVariableUId = statusVariableUId;
            UniqueId = uniqueId;
        }
    }
}
