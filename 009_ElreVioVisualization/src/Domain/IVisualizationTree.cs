using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace ElreVio.Visualization.Domain
{
    /// <summary>
    /// Описывает дерево визуализации.
    /// </summary>
    public interface IVisualizationTree
    {
        /// <summary>
        /// Получить или установить выбранные узлы.
        /// </summary>
        ICollection<ITreeNodeDescription> SelectedNodeDescriptions { get; set; }

        /// <summary>
        /// Получить дочерние узлы.
        /// </summary>
        BindingList<ITreeNodeDescription> TreeNodeDescriptions { get; }

        /// <summary>
        /// Получить коману панели инструментов.
        /// </summary>
        List<ICommandDescription> ToolbarCommands { get; }

        /// <summary>
        /// Показать страницу по умолчанию.
        /// </summary>
        void ShowDefaultPage();

        /// <summary>
        /// Получить узел дерева по идентификатору.
        /// </summary>
        /// <param name="uniqueId">Уникальный идентификатор.</param>
        /// <returns>Узел дерева .</returns>
        ITreeNodeDescription FindByUniqueId(Guid uniqueId);
    }
}
