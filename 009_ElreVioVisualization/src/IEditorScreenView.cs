namespace ElreVio.Visualization
{
    /// <summary>
    /// Editor window of one screen, bound to its presenter.
    /// </summary>
    public interface IEditorScreenView
    {
        /// <summary>
        /// Получить или установить имя экрана
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// Получить презентер экрана
        /// </summary>
        BaseVisualizationItemEditorPresenter Presenter { get; }

        /// <summary>
        /// Инициализировать окно
        /// </summary>
        void Initialize();
    }

}
