using ElreVio.Visualization.ApplicationLayer;
using ElreVio.Visualization.Domain;
using Owen.ExternalInterfaces;
using Owen.General;
using Owen.General.Interfaces;
using System;
using System.Collections.Generic;

namespace ElreVio.Visualization
{
    /// <summary>
    /// Предоставляет интерфейс для представления менеджера экранов визуализации.
    /// </summary>
    public interface IScreensManagerView : IDisposable
    {
        /// <summary>
        /// Показывает страницу по умолчанию.
        /// </summary>
        void ShowDefaultPage();

        /// <summary>
        /// Получить размещённые узлы в сервисе визуализации
        /// </summary>
        /// <returns></returns>
        IEnumerable<ITreeNodeDescription> GetTreeNodeDescriptions();

        /// <summary>
        /// Выполняет сброс данных.
        /// </summary>
        void ResetData();

        /// <summary>
        /// Сериализовать данные менеджера.
        /// </summary>
        IEnumerable<byte> Serialize(ISerializeCommandProcessor commandProcessor);

        /// <summary>
        /// Десериализовать данные менеджера.
        /// </summary>
        void Deserialize(IEnumerable<byte> data, IDeserializeCommandProcessor commandProcessor);

        /// <summary>
        /// Выполнить анализ визуализации.
        /// </summary>
        IVisualObject AnaliseVisualization(IBuilderFacade buildingFacade);

        /// <summary>
        /// Получить размер выделяемый под данные для визуализации.
        /// </summary>
        int GetAllocatedSize(ICollection<byte> visualizationData, ICollection<byte> constantData);
    }
}
