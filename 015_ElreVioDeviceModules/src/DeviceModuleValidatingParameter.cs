using System;

namespace ElreVio.DeviceModules
{
    /// <summary>
    /// Перечень вариантов расширенной проверки модуля
    /// </summary>
    [Flags()]
    internal enum DeviceModuleValidatingParameter : int
    {
        /// <summary>
        /// Отклонения от конфигурации модуля в ПО OWEN Logic
        /// </summary>
        ModuleName = 0x0001,

        /// <summary>
        /// Временные зоны
        /// </summary>
        TimeFilter = 0x0002
    }
}
