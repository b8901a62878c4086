// Stand-in for the IDE SDK's error of a device call while the device is not connected.
using System;

namespace Owen.ExternalInterfaces
{
    [Serializable]
    public class DeviceOfflineException : Exception
    {
        public DeviceOfflineException() : base("The device is not connected.")
        {
        }
    }
}
