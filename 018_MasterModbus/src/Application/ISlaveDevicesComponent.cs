/*
 * Application-side operations on slave devices, each addressed by the device Guid. They cover
 * creating a device on a named interface, restoring one from SlaveDeviceData, reading back a full
 * snapshot, removing a device, and getting or setting single fields. Getters return typed values,
 * while several setters take raw strings, so parsing happens behind this interface.
 */
using System;
using System.Net;
using MasterModbus.Application.BoundaryDataObjects;
using MasterModbus.Domain;
using Owen.ExternalInterfaces;
namespace MasterModbus.Application
{
    public interface ISlaveDevicesComponent
    {
        /// <summary>
        /// Creates a device on the given interface and returns its snapshot, including the Guid
        /// that every other member uses to address it.
        /// </summary>
        SlaveDeviceData AddNewSlaveDevice(string interfaceName, InterfaceType interfaceType);
        void AddDeviceFromData(SlaveDeviceData data);
        string GetDeviceName(Guid deviceUniqueId);
        void SetDeviceName(string name, Guid deviceUniqueId);
        ModbusProtocol GetProtocol(Guid deviceUniqueGuid);
        void SetProtocol(ModbusProtocol protocol, Guid deviceUniqueGuid);

        IModelInfo GetModelInfoByUniqueId(Guid deviceUniqueId);
        int GetAddress(Guid deviceUniqueGuid);
        /// <summary>
        /// The address arrives as a string together with the interface type and name and the IP
        /// address and port strings, so one call carries the whole connection setup.
        /// </summary>
        void SetAddress(string address, InterfaceType interfaceType, string interfaceName, string ipAddress,
            string port, Guid deviceUniqueGuid);

        /// <summary>
        /// Takes both the internal and the display name of the interface, plus the current address,
        /// IP address and port as strings.
        /// </summary>
        void SetInterfaceName(string interfaceName, string interfaceDisplayName, InterfaceType interfaceType,
            string address, string ipAddress, string port, Guid deviceUniqueId);

        string GetInterfaceName(Guid deviceUniqueId);
        InterfaceType GetInterfaceType(Guid deviceUniqueId);
        void SetAttemptCount(int attemptCount, Guid deviceUniqueId);
        int GetAttemptCount(Guid deviceUniqueId);
        void SetResponseTimeout(int timeout, Guid deviceUniqueId);
        int GetResponseTimeout(Guid deviceUniqueId);
        /// <summary>
        /// As with SetAddress, the remaining connection fields arrive as strings alongside the new
        /// IP address, and SetPort below follows the same pattern.
        /// </summary>
        void SetIpAddress(string ipAddress, string interfaceName, InterfaceType interfaceType, string address, string port, Guid deviceUniqueId);
        IPAddress GetIpAddress(Guid deviceUniqueId);
        void SetPort(string port, string interfaceName, InterfaceType interfaceType, string address, string ipAddress, Guid deviceUniqueId);
        uint GetPort(Guid deviceUniqueId);
        void SetComment(string comment, Guid deviceUniqueId);
        string GetComment(Guid deviceUniqueId);
        bool GetElderRegisterForward(Guid deviceUniqueId);
        bool GetElderByteForward(Guid deviceUniqueId);
        void SetElderRegisterForward(bool value, Guid deviceUniqueId);
        void SetElderByteForward(bool value, Guid deviceUniqueId);
        void RemoveDeviceByUniqueId(Guid deviceUniqueId);
        SlaveDeviceData GetSlaveDeviceDataByGuid(Guid deviceGuid);
    }
}
