namespace ElreVio.Visualization
{
    /// <summary>
    /// Реализация порядка сортировки.
    /// </summary>
    internal interface IOrderable
    {
        /// <summary>
        /// Порядок сортировки.
        /// </summary>
        int Order { get; }
    }
}
