// Stand-in for the device's password protection: an empty password leaves the device unprotected; a new
// password is taken only with the current one.
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;
using Owen.ExternalInterfaces;

namespace Host
{
    public sealed class DevicePassword
    {
        private readonly Device _device;

        public DevicePassword(Device device)
        {
            _device = device;
        }

        public string Current { get; set; } = string.Empty;

        public Task<bool> IsNotProtected(CancellationToken token)
        {
            if (!_device.IsOnline)
            {
                return Task.FromException<bool>(new DeviceOfflineException());
            }
            return Task.FromResult(Current.Length == 0);
        }

        public Task Set(string newPassword, string oldPassword, CancellationToken token)
        {
            if (!_device.IsOnline)
            {
                return Task.FromException(new DeviceOfflineException());
            }
            if (oldPassword != Current)
            {
                return Task.FromException(new CryptographicException());
            }
            Current = newPassword;
            return Task.CompletedTask;
        }
    }
}
