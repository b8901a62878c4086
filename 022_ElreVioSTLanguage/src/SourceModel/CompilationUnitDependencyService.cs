/*
 * Tracks, under one lock, the function names each source file's unit invokes and the latest unit
 * for each file. UpdateDependenciesOfUnit replaces both entries for a file, and
 * RemoveDependenciesOfUnit drops both. Two queries read them in opposite directions: from a
 * function name to the units that call it, and from a file to the files of units whose names it
 * calls. Names are matched case-insensitively.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElreVio.STLanguage.SyntaxTree.Symbols;

namespace ElreVio.STLanguage.SourceModel
{
    public class CompilationUnitDependencyService
    {
        private readonly object _lock = new object();
        private readonly Dictionary<string, ICompilationUnit> _sourceFileToUnit = new Dictionary<string, ICompilationUnit>();
        private readonly Dictionary<string, IEnumerable<string>> _unitToDependencies = new Dictionary<string, IEnumerable<string>>();

        public void UpdateDependenciesOfUnit(ICompilationUnit unit)
        {
            // The stored value is a deferred LINQ query over unit.Symbols yielding distinct
            // invoked function names. It is evaluated again on each later lookup rather than
            // captured here.
            IEnumerable<string> dependencySourceFiles =
                unit.Symbols.OfType<FunctionInvocationSymbol>().Select(fi => fi.Function.Name).Distinct();

            lock (_lock)
            {
                _unitToDependencies[unit.SourceFile] = dependencySourceFiles;
                _sourceFileToUnit[unit.SourceFile] = unit;
            }
        }

        public void RemoveDependenciesOfUnit(ICompilationUnit unit)
        {
            lock (_lock)
            {
                _unitToDependencies.Remove(unit.SourceFile);
                _sourceFileToUnit.Remove(unit.SourceFile);
            }
        }

        /// <summary>
        /// As an iterator, this method takes the lock only when enumeration starts. The lock is
        /// held until enumeration ends or the enumerator is disposed.
        /// </summary>
        public IEnumerable<ICompilationUnit> UnitsDependentOnFunction(string functionName)
        {
            lock (_lock)
            {
                foreach (KeyValuePair<string, IEnumerable<string>> unitToDependencies in _unitToDependencies)
                {
                    if (unitToDependencies.Value.Any(f => f.Equals(functionName, StringComparison.OrdinalIgnoreCase)))
                    {
                        // Both dictionaries are written and removed together under the lock, so
                        // this key is present.
                        yield return _sourceFileToUnit[unitToDependencies.Key];
                    }
                }
            }
        }

        /// <summary>
        /// Example: if a.st invokes FOO and the unit from b.st is named foo, asking for a.st
        /// returns [b.st]. Only CompilationUnit values are searched, an unknown file gives an empty
        /// result, and ToList materialises the result while the lock is held.
        /// </summary>
        public IEnumerable<string> UnitsDependencySources(string sourceFile)
        {
            lock (_lock)
            {
                _unitToDependencies.TryGetValue(sourceFile, out IEnumerable<string>? dependencies);

                return dependencies == null
                    ? Enumerable.Empty<string>()
                    : _sourceFileToUnit.Values.OfType<CompilationUnit>()
                        .Where(u => dependencies.Any(d => u.Name.Equals(d, StringComparison.OrdinalIgnoreCase)))
                        .Select(u => u.SourceFile)
                        .ToList();
            }
        }
    }
}
