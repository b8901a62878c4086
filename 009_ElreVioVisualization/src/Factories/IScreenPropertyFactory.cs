using ElreVio.Visualization.Factories;
using Nevron.Diagram;

namespace ElreVio.Visualization.Factories
{
    /// <summary>
    /// Фабрика свойств экрана.
    /// </summary>
    internal interface IScreenPropertyFactory
    {
        /// <summary>
        /// Создать свойства экрана.
        /// </summary>
        /// <param name="screenDevice">Тип экрана.</param>
        /// <param name="owner">Владелец свойств.</param>
        ScreenBaseProperty Create(ScreenDevice screenDevice, NShape owner);
    }
}
