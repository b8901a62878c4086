using Owen.General;

namespace ElreVio.Visualization
{
    /// <summary>
    /// Фабрика объектов сериализации.
    /// </summary>
    internal interface ISerializationSectionFactory
    {
        /// <summary>
        /// Создать объект сериализации.
        /// </summary>
        SerializationSection CreateSerializationSection();
    }
}
