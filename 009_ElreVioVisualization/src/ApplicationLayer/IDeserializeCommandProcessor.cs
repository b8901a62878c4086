namespace ElreVio.Visualization.ApplicationLayer
{
    /// <summary>
    /// Предоставляет интерфейс обработчика команд десериализации .
    /// </summary>
    public interface IDeserializeCommandProcessor
    {
        /// <summary>
        /// Обработать команду
        /// </summary>
        /// <param name="command">Команда .</param>
        void Handle(DeserializeCommand command);
    }
}
