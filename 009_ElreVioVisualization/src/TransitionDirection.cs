namespace ElreVio.Visualization
{
    /// <summary>
    /// Направление перехода
    /// </summary>
    public enum TransitionDirection
    {
        /// <summary>
        /// Направление сверху вниз.
        /// </summary>
        Down,

        /// <summary>
        /// Направление снизу вверх.
        /// </summary>
        Up
    }
}
