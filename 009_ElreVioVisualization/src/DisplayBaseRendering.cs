using System;
using ElreVio.Visualization.Strategies;
using Owen.ProgrammableRelay;

namespace ElreVio.Visualization
{
    /// <summary>
    /// Renderers are shared: Clone returns the same instance. The text strategy is not serialized
    /// and is rebuilt lazily after deserialization.
    /// </summary>
    [Serializable]
    public abstract class DisplayBaseRendering: ICloneable
    {
        #region Fields
        protected readonly BaseDisplayDescriptor _displayDescriptor;
        [NonSerialized]
        private IDrawTextStrategy _drawTextStrategy;
        #endregion

        #region Abstract methods

        /// <summary>
        /// Выполняет отрисовку элемента <see cref="ElementBaseRendering"/> на дисплее.
        /// </summary>
        /// <param name="elementRendering">Модель исполнения.</param>
        public abstract void Draw(ElementBaseRendering elementRendering);

        /// <summary>
        /// Возвращает логическое значение, указывающее успешность отрисовки текста.
        /// </summary>
        /// <param name="text">Заданный текст.</param>
        public abstract bool CanDrawText(string text);
        #endregion

        #region Properties

        /// <summary>
        /// Возвращает дескриптор устройства.
        /// </summary>
        internal BaseDisplayDescriptor DisplayDescriptor
        {
            get { return _displayDescriptor; }
        }
        #endregion
        
        #region Constructor
        /// <summary>
        /// Инициализация экземпляра класса <see cref="DisplayBaseRendering"/>
        /// </summary>
        protected DisplayBaseRendering()
        { }

        /// <summary>
        /// Инициализация экземпляра класса <see cref="DisplayBaseRendering"/>
        /// </summary>
        /// <param name="displayDescriptor">Заданный дескриптор устройства.</param>
        /// <param name="drawTextStrategy">Выполняемая стратегия.</param>
        protected DisplayBaseRendering(BaseDisplayDescriptor displayDescriptor, IDrawTextStrategy drawTextStrategy)
        {
            _displayDescriptor = displayDescriptor;
            _drawTextStrategy = drawTextStrategy;
        }
        #endregion

        /// <summary>
        /// Возвращает стратегию выполнения <see cref="IDrawTextStrategy"/>;
        /// при её отсутствии создаёт стратегию для кодовой страницы <paramref name="codePage"/>.
        /// </summary>
        /// <param name="codePage">Указанная кодовая страница.</param>
        protected IDrawTextStrategy GetDrawTextStrategy(int codePage)
        {
            // The strategy is created once, the first time it is needed, for the code page of that
            // call; later calls with other code pages get the same strategy back.
            return this._drawTextStrategy ?? (this._drawTextStrategy = new DrawTextCodePageWindows(codePage));
        }
        
        /// <summary>
        /// Cloning returns this instance, so a clone shares all state with the original.
        /// </summary>
        public object Clone()
        {
            return this;
        }
    }
}
