using ElreVio.STLanguage.Properties;
using ElreVio.STLanguage.SyntaxTree.Analyzers;
using ElreVio.STLanguage.SyntaxTree.Statements;
using ElreVio.STLanguage.SyntaxTree.Symbols;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ElreVio.STLanguage.SourceModel
{
    /// <summary>
    /// Model, ktery spravuje nalezene jednotky programu a dokaze je prekladat.
    /// </summary>
    internal class CompilationModule : ICompilationModule
    {
        /// <summary>
        /// Prostredi modulu.
        /// </summary>
        private readonly ProgramEnvironment _moduleEnviorment;

        /// <summary>
        /// Instance sluzby pro kontrolu jednotek s prostredi programu.
        /// </summary>
        private readonly ModuleEnvironmentConsistencyService _moduleEnvironmentConsistencyService;

        /// <summary>
        /// Zamek, pro vyhradni pristup.
        /// </summary>
        private readonly object _lock = new object();

        /// <summary>
        /// Zasobnik jednotek.
        /// </summary>
        private readonly CompilationUnitsRepository _unitsRepository = new CompilationUnitsRepository();

        /// <summary>
        /// Analyzator symbolu v jednotke programu.
        /// </summary>
        private readonly SymbolAnalyzer _symbolAnalizer = new SymbolAnalyzer();

        /// <summary>
        /// Instance sluzby pro praci se zavislostmi.
        /// </summary>
        private readonly CompilationUnitDependencyService _dependencyService = new CompilationUnitDependencyService();

        /// <summary>
        /// Instance analyzatoru pro rekurence.
        /// </summary>
        private readonly RecursionDetectionAnalizer _recursionDetectionAnalizer = new RecursionDetectionAnalizer();

        /// <summary>
        /// Instance generators.
        /// </summary>
        private readonly ProgramBuilder _programBuilder;

        /// <summary>
        /// Instantuje novy CompilationModule.
        /// </summary>
        public CompilationModule()
        {
            _moduleEnviorment = new ProgramEnvironment(ProgramEnvironment.Global);
            _programBuilder = new ProgramBuilder(_moduleEnviorment);
            _moduleEnvironmentConsistencyService = new ModuleEnvironmentConsistencyService(this, _moduleEnviorment);
        }

        /// <summary>
        /// Udalost, ktera je vyvolana pri aktualizaci jednotky.
        /// </summary>
        public event EventHandler<UnitUpdateEventArgs> UnitUpdated;

        /// <summary>
        /// Udalost, ktera je vyvolana pri pridani jednotky.
        /// </summary>
        internal event EventHandler<UnitEventArgs> UnitAdded;

        /// <summary>
        /// Udalost, ktera je vyvolana pri odstraneni jednotky.
        /// </summary>
        internal event EventHandler<UnitEventArgs> UnitRemoved;

        /// <summary>
        /// Jednotky programu.
        /// </summary>
        public IEnumerable<ICompilationUnit> CurrentUnits => _unitsRepository.CompilationUnits;

        /// <summary>
        /// Jednotky neobsahujici chyby.
        /// </summary>
        private IEnumerable<ICompilationUnit> UnitsWithoutErros
        {
            get
            {
                // A unit can be compiled only when neither it nor any unit it depends on, directly
                // or further down, has errors, and its name does not clash with another unit.
                return _unitsRepository.CompilationUnits
                    .Where(IsUnitOrDependenciesWithoutErrors)
                    .Where(unit => _moduleEnvironmentConsistencyService.UnitNamesOverlaps.Where(e => e.SourceFile == unit.SourceFile).IsEmpty());

                bool IsUnitOrDependenciesWithoutErrors(ICompilationUnit unit)
                {
                    // This recursion has no guard against cycles in the dependencies: every unit
                    // is checked for recursion when it is made, so a cycle holds a unit with errors
                    // and the walk stops there.
                    var dependentSource = _dependencyService.UnitsDependencySources(unit.SourceFile).Select(s => _unitsRepository.GetUnit(s));
                    return !unit.Errors.Any() && dependentSource.All(IsUnitOrDependenciesWithoutErrors);
                }
            }
        }
        /// <summary>
        /// Vsechny chyby modulu.
        /// </summary>
        public IEnumerable<ProgramError> Errors => CurrentUnits.SelectMany(u => u.Errors).Concat(_moduleEnvironmentConsistencyService.UnitNamesOverlaps);

        /// <summary>
        /// Prida novy zdrojovy kod.
        /// </summary>
        /// <param name="sourceFile">Nazev zdrojoveho kodu.</param>
        /// <param name="source">Zdrojovy kod.</param>
        /// <returns>Jednotka prekladu.</returns>
        public ICompilationUnit AddNewSource(string sourceFile, string source)
        {
            // After a unit is added, every other unit is parsed again, because its calls may now
            // resolve to the new unit.
            var tree = _programBuilder.Parse(source, sourceFile);
            var unit = CreateCompilationUnit(tree);
            unit.AddErrors(_recursionDetectionAnalizer.Analize(CurrentUnits, unit));
            AddUnit(unit);
            _dependencyService.UpdateDependenciesOfUnit(unit);
            UpdatedDepenentUnits(unit);
            return unit;
        }

        /// <summary>
        /// Aktualizuje zavisle jednotky.
        /// </summary>
        private void UpdatedDepenentUnits(ICompilationUnit unit)
        {
            // The list is copied to an array first, because SlimUpdateUnit replaces units in the
            // repository while the loop runs.
            foreach (ICompilationUnit u in _unitsRepository.CompilationUnits.ToArray().Where(o => o.SourceFile != unit.SourceFile))
            {
                // Other units are rebuilt from their existing syntax tree and are not parsed again
                // from source.
                var tree = _programBuilder.Parse(null, u.AST, u.SourceFile);
                SlimUpdateUnit(u.SourceFile, u.SourceCode, tree);
            }
        }

        /// <summary>
        /// Odstrani jednotku programu.
        /// </summary>
        /// <param name="fileName">Nazev zdrojoveho kodu, podle ktereho je identifikuovan.</param>
        public void RemoveUnit(string fileName)
        {
            // The unit is read before it is removed, because its dependencies have to be cleared
            // afterwards.
            var unit = _unitsRepository.GetUnit(fileName);
            RemoveLocalUnit(fileName);
            _dependencyService.RemoveDependenciesOfUnit(unit);
            UpdatedDepenentUnits(unit);
            // The builder cache is cleared so that nothing compiled from the removed unit is used
            // again.
            _programBuilder.ClearCache();
        }

        /// <summary>
        /// Aktualizuje zdrojove kody daneho modulu.
        /// </summary>
        /// <param name="files">Aktualizovane zdrojove kody daneho modulu.</param>
        public IEnumerable<ICompilationUnit> UpdateSources(IEnumerable<SourceDocument> files)
        {
            // Nejprve vymaze z prostredi jednotky, ktere se budou prepisovat.
            RemoveCurrentFunctionsFromEnviorment(files);

            // Zparsuje vsechny jednotky.
            // All files are parsed before any is analysed, so each sees the functions of the others.
            IEnumerable<AbstractSyntaxTree> trees = _programBuilder.Parse(files).ToList();
            // ohodnoti je syntaktickym analyzatorem a aktualizuje prostredi, tzn. i jednotky.
            trees = _programBuilder.Analize(trees).ToList();

            // Units are created only after all files have been parsed and analysed together, so
            // calls between the updated files can be resolved.
            List<ICompilationUnit> updateUnits = new List<ICompilationUnit>();
            foreach (AbstractSyntaxTree tree in trees)
            {
                var unit = CreateCompilationUnit(tree);
                unit.AddErrors(_recursionDetectionAnalizer.Analize(CurrentUnits, unit));
                _dependencyService.UpdateDependenciesOfUnit(unit);
                AddUnit(unit);
                RaiseUnitUpdated(unit, unit, false);
                updateUnits.Add(unit);
            }
            return updateUnits;
        }

        private void RemoveCurrentFunctionsFromEnviorment(IEnumerable<SourceDocument> files)
        {
            // ToList runs the removal right away, before any parsing, so the old versions are gone
            // from the environment first.
            files.Select(f => f.File).ToList().ForEach(f => RemoveLocalUnit(f));
        }

        /// <summary>
        /// Aktualizuje zdrojovy kod a provede znovu preklad.
        /// </summary>
        /// <param name="sourceFile">Nazev zdrojoveho kodu.</param>
        /// <param name="source">Zdrojovy kod.</param>
        /// <returns>Jednotka prekladu.</returns>
        public ICompilationUnit UpdateUnit(string sourceFile, string source)
        {
            // This is the only public operation that takes the lock.
            lock (_lock)
            {
                var current = _unitsRepository.GetUnit(sourceFile);
                // The new source is parsed in the old unit's environment, so its context stays the
                // same.
                var tree = _programBuilder.Parse(source, sourceFile, current.Environment);
                var unit = CreateCompilationUnit(tree);
                // Recursion is checked against the current units, which at this point still
                // include the old version of this unit.
                unit.AddErrors(_recursionDetectionAnalizer.Analize(CurrentUnits, unit));
                _unitsRepository.AddUnit(unit);
                // The unit name is compared without regard to case, so a change of case alone does
                // not count as a rename.
                var isNameChanged = !unit.Name.Equals(current.Name, StringComparison.OrdinalIgnoreCase);
                RaiseUnitUpdated(unit, current, isNameChanged);

                _dependencyService.UpdateDependenciesOfUnit(unit);
                // When the signature changes, dependencies of the old version are removed. The old
                // name is removed from scope only if the unit was renamed.
                if (!unit.AreSignaturesEquivalent(current))
                {
                    if (isNameChanged)
                    {
                        _moduleEnviorment.RemoveFunctionFromScope(current.Name);
                    }
                    _dependencyService.RemoveDependenciesOfUnit(current);
                }
                // Dependent units are always rebuilt, even when the signature did not change.
                UpdatedDepenentUnits(current);
                return unit;
            }
        }

        public CompilationResult CompileProgram()
        {
            return _programBuilder.CompileProgram(_moduleEnviorment, UnitsWithoutErros);
        }

        public IEnumerable<byte> SimulateUnit(string sourceFile, IEnumerable<byte> stack)
        {
            // The stack is copied into an array because the simulator takes an array.
            return _programBuilder.SimulateFunction(sourceFile, stack.ToArray());
        }

        public IEnumerable<Snippets.ISnippet> GetSnippetsForUnit(string sourceFile)
        {
            return _unitsRepository.GetUnit(sourceFile).Snippets;
        }

        public IEnumerable<CodeActions.ICodeAction> GetActionsForUnit(string sourceFile, int offset, int selectionLength)
        {
            // Actions can use the symbols of all units, not only the symbols of this one.
            return _unitsRepository.GetUnit(sourceFile).GetActions(offset, selectionLength, CurrentUnits.SelectMany(u => u.Symbols));
        }

        /// <summary>
        /// Vrati jednotku programu.
        /// </summary>
        /// <param name="sourceFile">Nazev zdrojoveho kodu, podle ktereho je identifikuovan.</param>
        /// <returns>Nalezena jednotka; v opacnem null.</returns>
        public ICompilationUnit GetUnit(string sourceFile)
        {
            return _unitsRepository.GetUnit(sourceFile);
        }

        /// <summary>
        /// Vrati formulare, ktere zavisi na jednotce.
        /// </summary>
        /// <param name="sourceFile">Nazev zdrojoveho kodu, podle ktereho je identifikuovan.</param>
        /// <returns>Formulare zavisle na jednotce.</returns>
        public IEnumerable<ICompilationUnit> GetDependentUnits(string sourceFile)
        {
            return _dependencyService.UnitsDependentOnFunction(_unitsRepository.GetUnit(sourceFile).Name);
        }

        /// <summary>
        /// Vrati symboly, ktere existuji v daném modulu pro jméno funkce..
        /// </summary>
        /// <param name="unitName">Jméno formuláře.</param>
        /// <returns>Nalezene symboly.</returns>
        public IEnumerable<ISymbol> SelectUnitUsages(string unitName)
        {
            // Function names are compared without regard to case.
            return CurrentUnits.SelectMany(u => u.Symbols).OfType<FunctionInvocationSymbol>().Where(i => i.Function.Name.Equals(unitName, StringComparison.OrdinalIgnoreCase));
        }

        private void SlimUpdateUnit(string sourceFile, string source, AbstractSyntaxTree tree)
        {
            _programBuilder.Analize(tree);
            var unit = CreateCompilationUnit(tree);
            unit.AddErrors(_recursionDetectionAnalizer.Analize(CurrentUnits, unit));
            AddUnit(unit);
            // The same unit is passed as both old and new, because a rebuild does not change the
            // source.
            RaiseUnitUpdated(unit, unit, false);
        }

        private void RaiseUnitUpdated(CompilationUnit updatedUnit, CompilationUnit oldUnit, bool isNameChanged)
        {
            UnitUpdated?.Invoke(this, new UnitUpdateEventArgs(updatedUnit, oldUnit, isNameChanged));
        }

        private void RaiseUnitRemoved(CompilationUnit updatedUnit)
        {
            UnitRemoved?.Invoke(this, new UnitEventArgs(updatedUnit));
        }

        private void RaiseUnitAdded(CompilationUnit updatedUnit)
        {
            UnitAdded?.Invoke(this, new UnitEventArgs(updatedUnit));
        }

        private CompilationUnit CreateCompilationUnit(AbstractSyntaxTree tree)
        {
            return new CompilationUnit(tree.SourceFile, tree.SourceCode, tree, _symbolAnalizer.SelectSymbolsFromTree(tree));
        }

        /// <summary>
        /// AddUnit replaces any unit with the same file, because UpdateSources and SlimUpdateUnit
        /// add units without removing them first.
        /// </summary>
        private void AddUnit(CompilationUnit unit)
        {
            _unitsRepository.AddUnit(unit);
            RaiseUnitAdded(unit);
        }


        private void RemoveLocalUnit(string sourceFile)
        {
            // Removing a file that is not present raises no event.
            var unit = _unitsRepository.RemoveUnit(sourceFile);
            if (unit != null)
            {
                RaiseUnitRemoved(unit);
            }
        }
    }
}
