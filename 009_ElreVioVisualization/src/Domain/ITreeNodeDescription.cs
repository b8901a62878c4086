using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System;

namespace ElreVio.Visualization.Domain
{
    /// <summary>
    /// Описывает свойства узла дерева.
    /// </summary>
    public interface ITreeNodeDescription : INotifyPropertyChanged
    {
        /// <summary>
        /// Получить уникальный идентификатор. 
        /// </summary>
        Guid UniqueId { get; }

        /// <summary>
        /// Получить или установить текст узла.
        /// </summary>
        string Text { get; set; }

        /// <summary>
        /// Получить картринку.
        /// </summary>
        Image Image { get; }

        /// <summary>
        /// Получить описание.
        /// </summary>
        string Description { get; }

        /// <summary>
        /// Получить родительский узел.
        /// Если родитель является корневым коллекцией, то возвращается имя пустая строка,
        /// так как корневым узлам не слудует присваивать команды.
        /// </summary>
        ITreeNodeDescription Parent { get; }

        /// <summary>
        /// Получить дочерние узлы.
        /// </summary>
        BindingList<ITreeNodeDescription> Children { get; }

        /// <summary>
        /// Получить команды в контекстном меню.
        /// </summary>
        IEnumerable<ICommandDescription> GetContextMenuCommands();

        /// <summary>
        /// Получить команду по умолчанию.
        /// </summary>
        ITreeNodeCommand GetDefaultCommand();

        /// <summary>
        /// Проверить возможность перемещения узла в другую позицию.
        /// </summary>
        /// <param name="parent">Родитель.</param>
        /// <param name="position">Позиция в дочерней коллекции.</param>
        bool CanMoveTo(ITreeNodeDescription parent, int position);
    }

}
