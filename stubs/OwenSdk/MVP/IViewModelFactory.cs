// Stand-in for the vendor library MVP: makes the view model of one device.
using System;

namespace MVP
{
    public interface IViewModelFactory<T>
    {
        T ByDeviceUniqueId(Guid deviceUniqueId);
    }
}
