namespace ElreVio.Visualization
{
    /// <summary> События </summary>
    public enum TypeEvents
    {
        /// <summary> Кнопками </summary>
        [MyDescription("String31")]
        ButtonEvents,
        /// <summary> Переменной </summary>
        [MyDescription("String32")]
        VariableEvents
    }
}
