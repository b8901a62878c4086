using System;
using System.Linq;
using MasterModbus.Domain;

namespace MasterModbus.Application
{
    /// <summary>
    /// Finds the lowest address in min..max that no device on a link uses yet.
    /// </summary>
    internal sealed class GetFirstAvailableDeviceAddressService
    {
        private readonly int _minimum;
        private readonly int _maximum;
        private readonly ISlaveDeviceRepository _slaveDeviceRepository;

        public GetFirstAvailableDeviceAddressService(int minimum, int maximum, ISlaveDeviceRepository slaveDeviceRepository)
        {
            _minimum = minimum;
            _maximum = maximum;
            _slaveDeviceRepository = slaveDeviceRepository;
        }

        /// <summary>
        /// Throws InvalidOperationException when every address of the link is taken.
        /// </summary>
        public DeviceAddress GetByInterface(string interfaceName)
        {
            var used = _slaveDeviceRepository.LoadByInterfaceName(interfaceName).Select(device => device.Address.Value).ToList();
            for (var value = _minimum; value <= _maximum; value++)
            {
                if (!used.Contains(value))
                {
                    return new DeviceAddress(value);
                }
            }

            throw new InvalidOperationException();
        }
    }
}
