using System.Collections.Generic;
using Nevron.Diagram.WinForm;
using Nevron.Dom;
using Nevron.UI.WinForm.Controls;

namespace ElreVio.Visualization.Factories
{
    /// <summary>
    /// Chain of responsibility: each factory adds its own commands, then appends those of the next
    /// factory.
    /// </summary>
    internal abstract class ContextCommandsFactory
    {
        private readonly ContextCommandsFactory nextFactory;

        /// <summary>
        /// Создает новый экземпляр класса <see cref="ContextCommandsFactory"/>.
        /// </summary>
        /// <param name="nextFactory">Следующая фабрика в цепочки обязанностей</param>
        protected ContextCommandsFactory(ContextCommandsFactory nextFactory)
        {
            this.nextFactory = nextFactory;
        }

        /// <summary>
        /// Возвращает список комманд, которые должны быть добавлены в контекстное меню диаграммы для данного типа элемента
        /// </summary>
        protected abstract IEnumerable<NCommand> GetContextCommands(INElement element);

        /// <summary>
        /// Создает список комманд для конкретного типа элемента с учетом всех фабрик
        /// </summary>
        internal NCommand[] GetCommands(INElement element)
        {
            // добавляем то, что с текущего уровня
            var commands = new List<NCommand>(GetContextCommands(element));
            // Commands of this level come first, so the order of the chain sets the order of menu
            // items. A null next factory ends the chain.
            if (nextFactory != null)
                commands.AddRange(nextFactory.GetCommands(element));

            return commands.ToArray();
        }
    }
}
