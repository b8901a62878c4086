using System;
using System.Collections.Generic;

namespace ElreVio.Visualization.Domain
{
    /// <summary>
    /// Описывает команду дерева узлов.
    /// </summary>
    public interface ITreeNodeCommand
    {
        /// <summary>
        /// Получить уникальный идентификатор.
        /// Используется для сохранения идентификатора в буфер обмена.
        /// </summary>
        Guid UniqueId { get; }

        /// <summary>
        /// Выполнить команду.
        /// </summary>
        /// <param name="treeNodes">Узлы дерева.</param>
        void Execute(IEnumerable<ITreeNodeDescription> treeNodes);
    }
}
