using System.Collections.Generic;

namespace ElreVio.Visualization.ApplicationLayer
{
    /// <summary>
    /// Предоставляет интерфейс обработчика команд сериализации.
    /// </summary>
    public interface ISerializeCommandProcessor
    {
        /// <summary>
        /// Обработать команду
        /// </summary>
        /// <param name="command">Команда.</param>
        IEnumerable<byte> Handle(SerializeCommand command);
    }
}
