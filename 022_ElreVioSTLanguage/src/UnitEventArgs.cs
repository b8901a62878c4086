using System;
using ElreVio.STLanguage.SourceModel;

namespace ElreVio.STLanguage
{
    /// <summary>
    /// Аргументы события об изменении, обработанной программной единицы.
    /// </summary>

    public class UnitEventArgs : EventArgs
    {

        /// <summary>
        /// Создает новый экземпляр аргументов.
        /// </summary>
        /// <param name="unit">Обработанная программная единица.</param>

        public UnitEventArgs(ICompilationUnit unit)
        {
            Unit = unit;
        }

        /// <summary>
        /// Обработанная программная единица.
        /// </summary>

        public ICompilationUnit Unit { get; }

    }

    /// <summary>
    /// Аргументы события об обновлении анализа.
    /// </summary>

    public class UnitUpdateEventArgs : UnitEventArgs
    {

        /// <summary>
        /// isNameChanged is taken as given and not compared against the two units' names here.
        /// </summary>
        public UnitUpdateEventArgs(ICompilationUnit unit, ICompilationUnit oldUnit, bool isNameChanged) :
            base(unit)
        {
            // OldUnit holds the version before the update, so handlers can compare it with Unit.
            OldUnit = oldUnit;
            IsNameChanged = isNameChanged;
        }
        /// <summary>
        /// Предыдущая версия единицы.
        /// </summary>

        public ICompilationUnit OldUnit { get; }


        /// <summary>
        /// Признак того, что имя программной единицы было изменено.
        /// </summary>

        public bool IsNameChanged { get; }
    }
}
