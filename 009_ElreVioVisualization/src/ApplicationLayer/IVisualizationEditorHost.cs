using Owen.ExternalInterfaces.Interfaces;
using Owen.ProgrammableRelay;
using System.Collections.Generic;

namespace ElreVio.Visualization.ApplicationLayer
{
    /// <summary>
    /// Предоставляет интерфейс для хоста редактирования визуализации.
    /// </summary>
    public interface IVisualizationEditorHost :  ISelectVariableDescriptor
    {
        /// <summary>
        /// Получить путь к пакету устройства.
        /// </summary>
        string DevicePackageLocation { get; }

        /// <summary>
        /// Получить открытые окна.
        /// </summary>
        IEnumerable<IVisualizationItemView> GetOpenedEditors();

        /// <summary>
        /// Добавить окно.
        /// </summary>
        /// <param name="view">Окно.</param>
        void AddEditor(IVisualizationItemView view);

        /// <summary>
        /// Активировать окно.
        /// </summary>
        /// <param name="view">Окно.</param>
        void ActivateEditor(IVisualizationItemView view);

        /// <summary>
        /// Удалить окно.
        /// </summary>
        /// <param name="view">Окно.</param>
        void RemoveEditor(IVisualizationItemView view);

        /// <summary>
        /// Получить фабрику библиотеки компонентов.
        /// </summary>
        /// <returns>Фабрика библиотеки компонентов.</returns>
        ILibraryFactory GetComponentLibraryFactory();

        /// <summary>
        /// Выполняет действие, когда модифицирвоан проект.
        /// </summary>
        void SetModifiedProject();

        /// <summary>
        /// Получить дескриптор переменной по идентификатору.
        /// </summary>
        /// <param name="idVariableDescriptor">Идентификатор переменной.</param>
        /// <returns>Переменная.</returns>
        IVariableDescriptor GetVariableDescriptor(System.Guid idVariableDescriptor);
    }
}
