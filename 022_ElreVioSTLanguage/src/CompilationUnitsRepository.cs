/*
 * Keeps compilation units keyed by their source file name, at most one unit per file, so callers
 * can add, look up, remove and enumerate them.
 */
using System.Collections.Generic;
using System;
using ElreVio.STLanguage.SourceModel;

namespace ElreVio.STLanguage
{
    /// <summary>
    /// This class allows to map compilation unit to source file name
    /// </summary>
    internal class CompilationUnitsRepository
    {
        public IEnumerable<ICompilationUnit> CompilationUnits => _sourceToUnit.Values;

        /// <summary>
        /// A unit whose source file is already stored replaces the earlier one instead of throwing.
        /// </summary>
        public void AddUnit(CompilationUnit unit)
        {
            _sourceToUnit[unit.SourceFile] = unit;
        }

        /// <summary>
        /// Throws ArgumentException for an unknown file, whereas RemoveUnit returns null for one.
        /// </summary>
        public CompilationUnit GetUnit(string sourceFile)
        {
            if (!_sourceToUnit.TryGetValue(sourceFile, out CompilationUnit unit))
            {
                throw new ArgumentException($"{nameof(_sourceToUnit)} doesn't store {sourceFile}");
            }

            return unit;
        }

        public CompilationUnit RemoveUnit(string sourceFile)
        {
            if (!_sourceToUnit.TryGetValue(sourceFile, out CompilationUnit unit))
            {
                return null;
            }

            _sourceToUnit.Remove(sourceFile);

            return unit;
        }


        private readonly Dictionary<string, CompilationUnit> _sourceToUnit = new();
    }
}
