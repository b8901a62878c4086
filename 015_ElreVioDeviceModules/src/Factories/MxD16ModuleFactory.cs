using System;
using System.Linq;
using Owen.ExternalInterfaces.Interfaces;
using Owen.ProgrammableRelay;

namespace ElreVio.DeviceModules.Factories
{
    /// <summary>
    /// Класс фабрики обработчика модуля в ПР
    /// </summary>
    [System.Serializable]
    internal sealed class MxD16ModuleFactory : IDeviceModuleFactory
    {
        #region Implementation of IDeviceModuleFactory

        /// <summary>
        /// Создать обработчика ПР-модуля
        /// </summary>
        /// <param name="hardwareDev">Аппаратный идентификатор модуля</param>
        /// <param name="host">Ссылка на интерфейс вызывающей программы</param>
        /// <returns>Ссылка на интерфейс ПР-модуля</returns>
        public IModule CreateDeviceModule(string hardwareDev, IModuleHost host)
        {
            // The host must also implement IDeviceModuleHost, or the cast throws
            // InvalidCastException. The Dev match ignores case.
            DeviceDescription descr = ((IDeviceModuleHost)host).GetModuleDescriptions().FirstOrDefault(item => string.Equals(item.Dev, hardwareDev, StringComparison.OrdinalIgnoreCase));
            // An unknown hardware identifier is reported as ArgumentNullException carrying the
            // formatted message.
            if (descr == null)
                throw new ArgumentNullException(string.Format(Owen.ExternalInterfaces.Properties.Resources.ModuleDescriptionNotFound, hardwareDev));
            return new MxD16Module(descr, host);
        }

        #endregion
    }
}
