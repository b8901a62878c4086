namespace ElreVio.Visualization
{
    /// <summary>
    /// Реализация шаблонного текста,
    /// когда в тексте указаны следующие параметры: "##Value##".
    /// </summary>
    internal interface IPropertyTextElement
    {
        /// <summary>
        /// Получить или установить текст.
        /// </summary>
        string Text { get; set; }
    }
}
