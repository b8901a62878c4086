using System;
using Owen.ExternalInterfaces;
using Owen.ExternalInterfaces.Interfaces;
using Owen.ProgrammableRelay.Helper;
using Owen.ProgrammableRelay.Interfaces;
using ElreVio.DeviceModules.Models;
using ElreVio.DeviceModules.Presenters;
using ElreVio.DeviceModules.Views;

namespace ElreVio.DeviceModules.Factories
{
    /// <summary>
    /// Фабрика контейнера ПР-модуля
    /// </summary>
    [System.Serializable]
    public sealed class MxD16NodeContainerFactory : INodeContainerFactory
    {
        #region Implementation of INodeContainerFactory

        /// <summary>
        /// Создать контейнер модуля
        /// </summary>
        /// <param name="model">Ссылка на интерфейс описания свойств модуля соединения</param>
        /// <param name="deviceModuleHost">Ссылка на интерфейс вызывающей программы</param>
        /// <returns>Ссылка на интерфейс контейнера модуля</returns>
        public INodeContainer CreateNodeContainer(IModelInfo model, IModuleHost deviceModuleHost)
        {
            // Only hosts that implement IDeviceModuleHost are accepted. Any other host throws
            // NotSupportedException naming both interfaces.
            if (!(deviceModuleHost is IDeviceModuleHost host))
                throw new NotSupportedException(string.Format(Owen.ExternalInterfaces.Properties.Resources.InterfaceNotImplement, nameof(deviceModuleHost), nameof(IDeviceModuleHost)));
            try
            {
                // The model must be a DeviceModuleModel, or the cast throws InvalidCastException,
                // which is not caught here.
                return new MxD16View(new DeviceModulePresenter((DeviceModuleModel)model, host));
            }
            catch (InvalidOperationException)
            {
                // An InvalidOperationException while building the presenter or view gives null, so
                // callers must handle a missing container.
                return null;
            }
        }

        #endregion
    }
}
