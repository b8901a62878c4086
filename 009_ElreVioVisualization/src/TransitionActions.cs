namespace ElreVio.Visualization
{
    /// <summary>
    /// Описывает действия перехода экранов визуализации.
    /// </summary>
    public enum TransitionActions
    {
        /// <summary>
        /// Добавить переход.
        /// </summary>
        AddTransition,

        /// <summary>
        /// Удалить переход.
        /// </summary>
        RemoveTransition,

        /// <summary>
        /// Удалить соединительную линию
        /// </summary>
        RemoveConnector,

        /// <summary>
        /// Изменить переход.
        /// </summary>
        ChangedTransition
    }
}
