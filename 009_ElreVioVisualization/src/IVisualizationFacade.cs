using ElreVio.Visualization.Domain;
using ElreVio.Visualization.Factories;
using Owen.ExternalInterfaces;
using System.Collections.Generic;

namespace ElreVio.Visualization
{
    /// <summary>
    /// Реализация интерфейса IVisualizationFacade
    /// </summary>
    public interface IVisualizationFacade
    {
        /// <summary>
        /// Получить сервис взаимодействия с контроллером.
        /// </summary>
        IHostContract Host { get; }

        /// <summary>
        /// Получить сервис данных визуализации.
        /// </summary>
        VisualDataProxy VisualData { get; }

        /// <summary>
        /// Получить фабрику переменных перехода между экранами.
        /// </summary>
        TransitionVariableReferenceFactory TransitionVariableReferenceFactory { get; }

        /// <summary>
        /// Получить узды сервиса визуализации
        /// </summary>
        /// <returns></returns>
        IEnumerable<ITreeNodeDescription> GetTreeNodeDescriptions();
    }
}
