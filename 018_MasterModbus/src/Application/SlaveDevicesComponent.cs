/*
 * Edits the settings of Modbus slave devices kept in a shared repository and keeps a host adapter
 * in step with them. Most setters load a device model by unique id, change one property, set
 * IsModified and push a fresh SlaveDeviceData snapshot to the host. The four connection setters
 * (address, interface, IP address, port) share one path. GetChangedProperties compares the
 * incoming strings with the stored values, and the call returns early when nothing differs. A
 * duplicate check then rejects a clash with another device on the target interface, and
 * UpdateDeviceByChangedProperties parses and applies only the flagged values before notifying the
 * host. Creating and removing devices also raise domain events.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using MasterModbus.Application.BoundaryDataObjects;
using MasterModbus.Application.Exceptions;
using MasterModbus.Domain;
using MasterModbus.Domain.Events;
using MasterModbus.Domain.Exceptions;
using Owen.ExternalInterfaces;
using Owen.General;
using ModbusProtocol = MasterModbus.Domain.ModbusProtocol;

namespace MasterModbus.Application
{
    internal sealed class SlaveDevicesComponent : ISlaveDevicesComponent
    {
        private readonly ISlaveDeviceRepository _slaveDeviceRepository;
        /// <summary>
        /// Built in the constructor over the full DeviceAddress.Minimum to DeviceAddress.Maximum
        /// range and over the same repository, so it sees the devices this component stores.
        /// </summary>
        private readonly GetFirstAvailableDeviceAddressService _availableDeviceAddressService;
        private readonly IOutputAdapter _hostAdapter;
        private readonly IVariableModelRepository _variableModelRepository;
        private readonly IGetInterfaceService _getInterfaceService;

        /// <summary>
        /// Only the host adapter is null-checked here; the other dependencies are stored as given.
        /// </summary>
        public SlaveDevicesComponent(
            ISlaveDeviceRepository slaveDeviceRepository,
            IOutputAdapter hostAdapter,
            IVariableModelRepository variableModelRepository,
            IGetInterfaceService getInterfaceService)
        {
            _slaveDeviceRepository = slaveDeviceRepository;
            _hostAdapter = hostAdapter
                           ?? throw new ArgumentNullException(nameof(hostAdapter));
            _variableModelRepository = variableModelRepository;
            _availableDeviceAddressService = new(DeviceAddress.Minimum, DeviceAddress.Maximum, _slaveDeviceRepository);
            _getInterfaceService = getInterfaceService;
        }

        /// <summary>
        /// Creates a device with a generated name and the address the address service returns for
        /// the interface, and marks it modified. It is stored first, then the host is told and
        /// SlaveDeviceAddedEvent is raised, so both see a device that is already in the repository.
        /// A null interface name is rejected before anything is read.
        /// </summary>
        public SlaveDeviceData AddNewSlaveDevice(
            string interfaceName,
            InterfaceType interfaceType)
        {
            if (interfaceName is null)
            {
                throw new ArgumentNullException(nameof(interfaceName));
            }

            var getIndexedNameService = new GetIndexedNameService();
            var names = _slaveDeviceRepository.LoadAll().Select(sdm => sdm.Name);
            // The name comes from the indexed-name service, given every existing device name, the
            // resource base name and a start index of 1.
            var deviceName = getIndexedNameService.GetWithStartIndex(1, names, Properties.Resources.DeviceName);
            var address = _availableDeviceAddressService.GetByInterface(interfaceName);
            var slaveDevice = new SlaveDeviceModel(Guid.NewGuid(), deviceName, interfaceName, interfaceType, address)
            {
                IsModified = true
            };
            _slaveDeviceRepository.Store(slaveDevice);
            var newData = SlaveDeviceData.FromModel(slaveDevice);
            _hostAdapter.AddNewSlaveDevice(newData);
            DomainEvents.Raise(new SlaveDeviceAddedEvent(newData.UniqueId, deviceName, newData.Address));

            return newData;
        }

        public string GetDeviceName(Guid deviceUniqueId) => _slaveDeviceRepository.LoadByUniqueId(deviceUniqueId).Name;

        /// <summary>
        /// The name is stored as given, without a check against other device names; the host
        /// receives a snapshot taken after IsModified is set, the same pattern the other
        /// single-property setters follow.
        /// </summary>
        public void SetDeviceName(string name, Guid deviceUniqueId)
        {
            var device = _slaveDeviceRepository.LoadByUniqueId(deviceUniqueId);
            device.Name = name;
            device.IsModified = true;
            _hostAdapter.UpdateSlaveDevice(SlaveDeviceData.FromModel(device));
        }

        public ModbusProtocol GetProtocol(Guid deviceUniqueGuid)
        {
            var device = _slaveDeviceRepository.LoadByUniqueId(deviceUniqueGuid);

            return device.Protocol;
        }

        public void SetProtocol(ModbusProtocol protocol, Guid deviceUniqueId)
        {
            var device = _slaveDeviceRepository.LoadByUniqueId(deviceUniqueId);
            device.Protocol = protocol;
            device.IsModified = true;
            _hostAdapter.UpdateSlaveDevice(SlaveDeviceData.FromModel(device));
        }

        public IModelInfo GetModelInfoByUniqueId(Guid deviceUniqueId)
            => _slaveDeviceRepository.LoadByUniqueId(deviceUniqueId);

        /// <summary>
        /// Restores a device from a data object. The model is stored as built, without setting
        /// IsModified, telling the host or raising an event, unlike AddNewSlaveDevice.
        /// </summary>
        public void AddDeviceFromData(SlaveDeviceData data)
        {
            var model = CreateDeviceModel(data);
            _slaveDeviceRepository.Store(model);
        }

        /// <summary>
        /// Returns the raw integer held inside the device's address value.
        /// </summary>
        public int GetAddress(Guid deviceUniqueGuid)
        {
            var device = _slaveDeviceRepository.LoadByUniqueId(deviceUniqueGuid);

            return device.Address.Value;
        }

        /// <summary>
        /// The caller passes the device's whole connection set with the address as the edited
        /// field. The other values are compared too, so any difference in them is applied as well.
        /// </summary>
        public void SetAddress(
            string address,
            InterfaceType interfaceType,
            string interfaceName,
            string ipAddress,
            string port,
            Guid deviceUniqueId)
        {
            var slaveDevice = _slaveDeviceRepository.LoadByUniqueId(deviceUniqueId);
            var changedProperties = GetChangedProperties(
                slaveDevice,
                address,
                interfaceType,
                interfaceName,
                ipAddress,
                port);

            // Nothing is validated or sent to the host when every value matches the stored one.
            if (changedProperties == ChangedProperties.None) // Если свойства не изменились
            {
                return;
            }

            // The duplicate check runs before any field is written, so a clash leaves the model
            // unchanged. The message builder receives the clashing device's name and is called
            // only when a clash is found.
            EnforceSameDeviceInvariant(
                interfaceType,
                interfaceName,
                address,
                ipAddress,
                port,
                deviceUniqueId,
                deviceName =>
                    interfaceType switch
                    {
                        InterfaceType.RS485 => string.Format(
                            Properties.Resources.DeviceWithThisAddressAlreadyExists,
                            deviceName),
                        InterfaceType.Ethernet => string.Format(
                            Properties.Resources.DeviceWithThisAddressAndIpAddressAndPortAlreadyExists,
                            deviceName),
                        _ => throw new InvalidOperationException()
                    });

            UpdateDeviceByChangedProperties(
                changedProperties,
                slaveDevice,
                address,
                interfaceType,
                interfaceName,
                ipAddress,
                port);

            // Reached only after every flagged value parsed; a parse error leaves IsModified as it
            // was.
            slaveDevice.IsModified = true;
        }

        /// <summary>
        /// Moves a device to another interface. Unlike the other connection setters, it first asks
        /// the interface service whether the named interface is available, and it does so whenever
        /// any value changed, not only the interface name. interfaceDisplayName is used only to
        /// build the duplicate message.
        /// </summary>
        public void SetInterfaceName(
            string interfaceName,
            string interfaceDisplayName,
            InterfaceType interfaceType,
            string address,
            string ipAddress,
            string port,
            Guid deviceUniqueId)
        {
            var slaveDevice = _slaveDeviceRepository.LoadByUniqueId(deviceUniqueId);
            var changedProperties = GetChangedProperties(
                slaveDevice,
                address,
                interfaceType,
                interfaceName,
                ipAddress,
                port);

            if (changedProperties == ChangedProperties.None)
            {
                return;
            }

            // Availability is checked before the duplicate search, so a busy interface reports
            // InterfaceBusyException even when a clash also exists.
            if (!_getInterfaceService.CheckInterfaceAvailableByName(interfaceName))
            {
                throw new InterfaceBusyException();
            }

            // The Ethernet message lists the display name, clashing device name, address, IP and
            // port. The RS485 message leaves out IP and port because only the address decides a
            // clash there.
            EnforceSameDeviceInvariant(
                interfaceType,
                interfaceName,
                address,
                ipAddress,
                port,
                deviceUniqueId,
                deviceName => interfaceType switch
                              {
                                  InterfaceType.RS485 => string.Format(
                                      Properties.Resources.DeviceAlreadyExistOnThisInterface,
                                      interfaceDisplayName,
                                      deviceName,
                                      address),
                                  InterfaceType.Ethernet => string.Format(
                                      Properties.Resources.DeviceWithAddressAndIpAddressAndPortAlreadyExists,
                                      interfaceDisplayName,
                                      deviceName,
                                      address,
                                      ipAddress,
                                      port),
                                  _ => throw new InvalidOperationException()
                              });

            UpdateDeviceByChangedProperties(
                changedProperties,
                slaveDevice,
                address,
                interfaceType,
                interfaceName,
                ipAddress,
                port);

            slaveDevice.IsModified = true;
        }

        public string GetInterfaceName(Guid deviceUniqueId) => _slaveDeviceRepository.LoadByUniqueId(deviceUniqueId).InterfaceName;

        public InterfaceType GetInterfaceType(Guid deviceUniqueId) => _slaveDeviceRepository.LoadByUniqueId(deviceUniqueId).InterfaceType;

        public void SetAttemptCount(int attemptCount, Guid deviceUniqueId)
        {
            var device = _slaveDeviceRepository.LoadByUniqueId(deviceUniqueId);
            device.AttemptCount = attemptCount;
            device.IsModified = true;
            _hostAdapter.UpdateSlaveDevice(SlaveDeviceData.FromModel(device));
        }

        public int GetAttemptCount(Guid deviceUniqueId)
        {
            var device = _slaveDeviceRepository.LoadByUniqueId(deviceUniqueId);

            return device.AttemptCount;
        }

        public void SetResponseTimeout(int timeout, Guid deviceUniqueId)
        {
            var device = _slaveDeviceRepository.LoadByUniqueId(deviceUniqueId);
            device.ResponseTimeout = timeout;
            device.IsModified = true;
            _hostAdapter.UpdateSlaveDevice(SlaveDeviceData.FromModel(device));
        }

        public int GetResponseTimeout(Guid deviceUniqueId)
        {
            var device = _slaveDeviceRepository.LoadByUniqueId(deviceUniqueId);

            return device.ResponseTimeout;
        }

        /// <summary>
        /// The duplicate message is always the Ethernet one, while EnforceSameDeviceInvariant still
        /// chooses its comparison by interfaceType.
        /// </summary>
        public void SetIpAddress(
            string ipAddress,
            string interfaceName,
            InterfaceType interfaceType,
            string address,
            string port,
            Guid deviceUniqueId)
        {
            var slaveDevice = _slaveDeviceRepository.LoadByUniqueId(deviceUniqueId);
            var changedProperties = GetChangedProperties(
                slaveDevice,
                address,
                interfaceType,
                interfaceName,
                ipAddress,
                port);

            if (changedProperties == ChangedProperties.None)
            {
                return;
            }

            EnforceSameDeviceInvariant(
                interfaceType,
                interfaceName,
                address,
                ipAddress,
                port,
                deviceUniqueId,
                deviceName => string.Format(
                    Properties.Resources.DeviceWithThisAddressAndIpAddressAndPortAlreadyExists,
                    deviceName));

            UpdateDeviceByChangedProperties(
                changedProperties,
                slaveDevice,
                address,
                interfaceType,
                interfaceName,
                ipAddress,
                port);

            slaveDevice.IsModified = true;
        }

        public IPAddress GetIpAddress(Guid deviceUniqueId) => _slaveDeviceRepository.LoadByUniqueId(deviceUniqueId).IpAddress;

        /// <summary>
        /// Unlike the other connection setters, the duplicate search here ignores the passed
        /// interface name, address and IP. It scans the device's stored interface for another
        /// device with the stored address and IP and the new port, and it does this for any
        /// interface type.
        /// </summary>
        public void SetPort(
            string port,
            string interfaceName,
            InterfaceType interfaceType,
            string address,
            string ipAddress,
            Guid deviceUniqueId)
        {
            var slaveDevice = _slaveDeviceRepository.LoadByUniqueId(deviceUniqueId);
            var changedProperties = GetChangedProperties(
                slaveDevice,
                address,
                interfaceType,
                interfaceName,
                ipAddress,
                port);

            if (changedProperties == ChangedProperties.None)
            {
                return;
            }

            // The port is compared as text against the stored number, e.g. "502" matches 502 while
            // "0502" does not. SingleOrDefault throws InvalidOperationException if two other
            // devices match.
            var findSameDevice = _slaveDeviceRepository.LoadByInterfaceName(slaveDevice.InterfaceName).SingleOrDefault(d =>
                d.UniqueId != deviceUniqueId
                && d.Address.Value == slaveDevice.Address.Value
                && d.IpAddress.Equals(slaveDevice.IpAddress)
                && port.Equals(d.Port.ToString()));

            if (findSameDevice != null)
            {
                throw new DeviceWithThisAddressExistAlreadyException(
                    string.Format(
                        Properties.Resources.DeviceWithThisAddressAndIpAddressAndPortAlreadyExists,
                        findSameDevice.Name));
            }

            UpdateDeviceByChangedProperties(
                changedProperties,
                slaveDevice,
                address,
                interfaceType,
                interfaceName,
                ipAddress,
                port);

            slaveDevice.IsModified = true;
        }

        public uint GetPort(Guid deviceUniqueId) => _slaveDeviceRepository.LoadByUniqueId(deviceUniqueId).Port;

        public void SetComment(string comment, Guid deviceUniqueId)
        {
            var device = _slaveDeviceRepository.LoadByUniqueId(deviceUniqueId);
            device.Comment = comment;
            device.IsModified = true;
            _hostAdapter.UpdateSlaveDevice(SlaveDeviceData.FromModel(device));
        }

        public string GetComment(Guid deviceUniqueId) => _slaveDeviceRepository.LoadByUniqueId(deviceUniqueId).Comment;

        public bool GetElderRegisterForward(Guid deviceUniqueId) => _slaveDeviceRepository.LoadByUniqueId(deviceUniqueId).IsElderRegisterForward;

        public bool GetElderByteForward(Guid deviceUniqueId) => _slaveDeviceRepository.LoadByUniqueId(deviceUniqueId).IsElderByteForward;

        public void SetElderRegisterForward(bool value, Guid deviceUniqueId)
        {
            var device = _slaveDeviceRepository.LoadByUniqueId(deviceUniqueId);
            device.IsElderRegisterForward = value;
            device.IsModified = true;
            _hostAdapter.UpdateSlaveDevice(SlaveDeviceData.FromModel(device));
        }

        public void SetElderByteForward(bool value, Guid deviceUniqueId)
        {
            var device = _slaveDeviceRepository.LoadByUniqueId(deviceUniqueId);
            device.IsElderByteForward = value;
            device.IsModified = true;
            _hostAdapter.UpdateSlaveDevice(SlaveDeviceData.FromModel(device));
        }

        /// <summary>
        /// The host is told first and the model is loaded afterwards, so an unknown id throws
        /// InvalidOperationException after the host call. Each variable id the device lists is
        /// removed from the variable repository before the device itself, and
        /// SlaveDeviceRemovedEvent is raised last.
        /// </summary>
        public void RemoveDeviceByUniqueId(Guid deviceUniqueId)
        {
            _hostAdapter.RemoveSlaveDeviceByUniqueId(deviceUniqueId);
            var model = _slaveDeviceRepository.LoadByUniqueId(deviceUniqueId) ?? throw new InvalidOperationException();
            foreach (var variableUniqueId in model.GetAllVariables())
            {
                _variableModelRepository.RemoveByUniqueId(variableUniqueId);
            }

            _slaveDeviceRepository.Remove(deviceUniqueId);
            DomainEvents.Raise(new SlaveDeviceRemovedEvent(deviceUniqueId));
        }

        /// <summary>
        /// An unknown id throws InvalidOperationException rather than giving null.
        /// </summary>
        public SlaveDeviceData GetSlaveDeviceDataByGuid(Guid deviceGuid)
        {
            var model = _slaveDeviceRepository.LoadByUniqueId(deviceGuid) ?? throw new InvalidOperationException();

            return SlaveDeviceData.FromModel(model);
        }

        /// <summary>
        /// Copies every setting from the data object into a new model; data.Address is wrapped in
        /// the model's address type through its constructor.
        /// </summary>
        private static SlaveDeviceModel CreateDeviceModel(SlaveDeviceData data) =>
            new(
                data.UniqueId,
                data.Name,
                data.InterfaceName,
                data.InterfaceType,
                new(data.Address))
            {
                Comment = data.Comment,
                AttemptCount = data.AttemptCount,
                Protocol = data.Protocol,
                IpAddress = data.IpAddress,
                Port = data.Port,
                IsElderByteForward = data.IsElderByteForward,
                IsElderRegisterForward = data.IsElderRegisterForward,
                ResponseTimeout = data.ResponseTimeout
            };

        /// <summary>
        /// Ensure invariant SlaveDevice can not exist without unique combination of interface name, address and IP address and port
        /// If device found, getMessageOnDuplicate argument will pass device name
        /// </summary>
        private void EnforceSameDeviceInvariant(
            InterfaceType interfaceType,
            string interfaceName,
            string address,
            string ipAddress,
            string port,
            Guid deviceUniqueId,
            Func<string, string> getMessageOnDuplicate)
        {
            // Candidates come only from the target interface, and the device being edited is
            // excluded by id. On RS485 a clash needs just an equal address; on Ethernet it also
            // needs the same IP and the same port text. If ipAddress does not parse, no Ethernet
            // device matches and the bad text is reported later as DeviceIpAddressException when
            // it is parsed. Any other interface type throws ArgumentOutOfRangeException.
            var slaveDevice = interfaceType
                              switch
                              {
                                  // SingleOrDefault throws InvalidOperationException if more than
                                  // one other device matches, instead of picking one.
                                  InterfaceType.RS485 => _slaveDeviceRepository.LoadByInterfaceName(interfaceName)
                                      .SingleOrDefault(d =>
                                                           d.UniqueId != deviceUniqueId
                                                           && d.Address.Equals(address)),
                                  InterfaceType.Ethernet => _slaveDeviceRepository.LoadByInterfaceName(interfaceName)
                                      .SingleOrDefault(d =>
                                                           d.UniqueId != deviceUniqueId
                                                           && d.Address.Equals(address)
                                                           && IPAddress.TryParse(
                                                               ipAddress,
                                                               out var ip)
                                                           && d.IpAddress.Equals(ip)
                                                           && port.Equals(d.Port.ToString())),
                                  _ => throw new ArgumentOutOfRangeException(
                                      nameof(interfaceType),
                                      interfaceType,
                                      null)
                              };

            // The clashing device's name is passed to the message builder, and its result becomes
            // the exception text.
            if (slaveDevice != null)
            {
                throw new DeviceWithThisAddressExistAlreadyException(getMessageOnDuplicate(slaveDevice.Name));
            }
        }

        private static ChangedProperties GetChangedProperties(
            SlaveDeviceModel slaveDevice,
            string address,
            InterfaceType interfaceType,
            string interfaceName,
            string ipAddress,
            string port)
        {
            var result = ChangedProperties.None;

            if (!string.Equals(interfaceName, slaveDevice.InterfaceName, StringComparison.CurrentCulture))
            {
                result |= ChangedProperties.InterfaceName;
            }

            if (interfaceType != slaveDevice.InterfaceType)
            {
                result |= ChangedProperties.InterfaceType;
            }

            if (!string.Equals(ipAddress, slaveDevice.IpAddress.ToString(), StringComparison.CurrentCulture))
            {
                result |= ChangedProperties.IpAdress;
            }

            if (!string.Equals(port, slaveDevice.Port.ToString(), StringComparison.CurrentCulture))
            {
                result |= ChangedProperties.Port;
            }

            // The address uses the address value's Equals with the raw string.
            if (!slaveDevice.Address.Equals(address))
            {
                result |= ChangedProperties.Address;
            }

            return result;
        }

        /// <summary>
        /// Writes the flagged fields in the order interface name, interface type, IP, port,
        /// address, and notifies the host only after all succeed. Parse errors become domain
        /// exceptions carrying a range message. Because fields are written one by one, a failure on
        /// a later field leaves the earlier flagged fields already set on the model.
        /// </summary>
        private void UpdateDeviceByChangedProperties(
            ChangedProperties changedProperties,
            SlaveDeviceModel slaveDevice,
            string address,
            InterfaceType interfaceType,
            string interfaceName,
            string ipAddress,
            string port)
        {
            if (changedProperties.HasFlag(ChangedProperties.InterfaceName))
            {
                slaveDevice.InterfaceName = interfaceName;
            }

            if (changedProperties.HasFlag(ChangedProperties.InterfaceType))
            {
                slaveDevice.InterfaceType = interfaceType;
            }

            if (changedProperties.HasFlag(ChangedProperties.IpAdress))
            {
                try
                {
                    // A null or malformed IP raises ArgumentException or FormatException, and both
                    // are reported as DeviceIpAddressException.
                    slaveDevice.IpAddress = IPAddress.Parse(ipAddress);
                }
                catch (Exception ex) when (ex is ArgumentException or FormatException)
                {
                    throw new DeviceIpAddressException(Properties.Resources.IpAddressRange);
                }
            }

            if (changedProperties.HasFlag(ChangedProperties.Port))
            {
                try
                {
                    // "-1" overflows uint and "abc" is a format error; both are reported as
                    // DevicePortException.
                    slaveDevice.Port = Convert.ToUInt32(port);
                }
                catch (Exception ex) when (ex is ArgumentException or FormatException or OverflowException)
                {
                    throw new DevicePortException(Properties.Resources.PortRange);
                }
            }

            if (changedProperties.HasFlag(ChangedProperties.Address))
            {
                try
                {
                    // Parsed with the current culture. An ArgumentException raised by the address
                    // constructor is caught here as well and reported as DeviceAddressException.
                    slaveDevice.Address = new(Convert.ToInt32(address, CultureInfo.CurrentCulture));
                }
                catch (Exception ex) when (ex is ArgumentException or FormatException or OverflowException)
                {
                    throw new DeviceAddressException(Properties.Resources.DeviceAddressRange);
                }
            }

            _hostAdapter.UpdateSlaveDevice(SlaveDeviceData.FromModel(slaveDevice));
        }

        /// <summary>
        /// Power-of-two values let several changes combine in one value, e.g. InterfaceName | Port
        /// = 9, which the update step tests with HasFlag.
        /// </summary>
        [Flags]
        private enum ChangedProperties
        {
            None = 0,
            InterfaceName = 1,
            Address = 2,
            IpAdress = 4,
            Port = 8,
            InterfaceType = 16
        }
    }
}
