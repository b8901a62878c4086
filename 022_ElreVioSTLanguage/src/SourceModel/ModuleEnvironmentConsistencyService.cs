/*
 * Keeps a map from unit name to the owning CompilationUnit, driven by the module's add, remove and
 * update events. The first file to claim a name owns it. A later file with the same name does not
 * replace the owner; it gets a "function already declared" error, recorded per name and per file.
 * Removing or renaming the owner drops its function from the module environment and frees the
 * name, while removing a non-owner only clears its overlap error. UnitNamesOverlaps exposes the
 * distinct current errors.
 */
using System.Collections.Generic;
using System.Linq;
using ElreVio.STLanguage.Properties;
using ElreVio.STLanguage.SyntaxTree;
using ElreVio.STLanguage.SyntaxTree.Symbols;

namespace ElreVio.STLanguage.SourceModel
{
    internal class ModuleEnvironmentConsistencyService
    {
        private readonly ProgramEnvironment _moduleEnvironment;
        private readonly Dictionary<string, CompilationUnit> _unitNameToUnit = new Dictionary<string, CompilationUnit>();

        private readonly Dictionary<string, Dictionary<string, ProgramError>> _unitNamesOverlaps =
            new Dictionary<string, Dictionary<string, ProgramError>>();

        public ModuleEnvironmentConsistencyService(CompilationModule module, ProgramEnvironment environment)
        {
            _moduleEnvironment = environment;
            module.UnitAdded += OnModuleUnitAdded;
            module.UnitRemoved += OnModuleUnitRemoved;
            module.UnitUpdated += OnModuleUnitUpdated;
        }

        private void OnModuleUnitUpdated(object sender, UnitUpdateEventArgs e)
        {
            // These casts throw InvalidCastException if an event carries a unit that is not a
            // CompilationUnit.
            CompilationUnit newUnit = (CompilationUnit)e.Unit;
            CompilationUnit oldUnit = (CompilationUnit)e.OldUnit;

            // Updates that keep the same name change nothing here, and the map keeps the
            // previously stored instance.
            if (e.IsNameChanged)
            {
                AddUnitToRepo(newUnit);
                // The old name is fully released only if this file owned it. Otherwise only this
                // file's overlap error under the old name is cleared.
                if (_unitNameToUnit.TryGetValue(oldUnit.Name, out CompilationUnit? owner) &&
                    owner.SourceFile == oldUnit.SourceFile)
                {
                    RemoveUnit(oldUnit);
                }
                else
                {
                    RemoveOverlapError(oldUnit.Name, oldUnit.SourceFile);
                }
            }
        }

        private void OnModuleUnitRemoved(object sender, UnitEventArgs e)
        {
            if (_unitNameToUnit.TryGetValue(e.Unit.Name, out CompilationUnit? unit) &&
                unit.SourceFile == e.Unit.SourceFile)
            {
                RemoveUnit((CompilationUnit)e.Unit);
            }
            else
            {
                RemoveOverlapError(e.Unit.Name, e.Unit.SourceFile);
            }
        }

        private void OnModuleUnitAdded(object sender, UnitEventArgs e)
        {
            AddUnitToRepo((CompilationUnit)e.Unit);
        }

        private void AddUnitToRepo(CompilationUnit newUnit)
        {
            // Re-adding from the owning file overwrites the entry. Another file claiming a taken
            // name leaves the owner in place and records an overlap error instead.
            if (_unitNameToUnit.TryGetValue(newUnit.Name, out CompilationUnit? unit) &&
                unit.SourceFile != newUnit.SourceFile)
            {
                // The error is anchored at the unit's function declaration symbol, or at a
                // placeholder token when there is none.
                ICodeElement? element = newUnit.Symbols.FirstOrDefault(s => s is FunctionDeclarationSymbol);
                string message = string.Format(Resources.ProgramError_FunctionIsAlreadyDeclared, unit.Name);
                AddOverlapError(newUnit.Name, newUnit.SourceFile, new ProgramError(element ?? new Token(0, 1, 1, "", TokenType.Unknown), message, newUnit.SourceFile));
            }
            else
            {
                _unitNameToUnit[newUnit.Name] = newUnit;
            }
        }

        private void RemoveUnit(CompilationUnit unit)
        {
            // This removes the function from the module environment by name, then clears the
            // owner's entry in any overlap group.
            _moduleEnvironment.RemoveFunctionFromScope(unit.Name);
            _unitNameToUnit.Remove(unit.Name);
            RemoveOverlapError(unit.Name, unit.SourceFile);
        }

        private void AddOverlapError(string functionName, string sourceFile, ProgramError error)
        {
            // An existing group gains or replaces this file's error. A new group stores the same
            // error instance under both the owner's file and the new file, so both sides show the
            // conflict. The owner lookup relies on AddUnitToRepo having just found it.
            if (_unitNamesOverlaps.TryGetValue(functionName, out Dictionary<string, ProgramError>? errors))
            {
                errors[sourceFile] = error;
            }
            else
            {
                Dictionary<string, ProgramError> errorsFromSourceFiles = new Dictionary<string, ProgramError>();
                _unitNamesOverlaps[functionName] = errorsFromSourceFiles;
                errorsFromSourceFiles[_unitNameToUnit[functionName].SourceFile] = error;
                errorsFromSourceFiles[sourceFile] = error;
            }
        }

        private void RemoveOverlapError(string functionName, string sourceFile)
        {
            if (_unitNamesOverlaps.TryGetValue(functionName, out Dictionary<string, ProgramError>? errors))
            {
                errors.Remove(sourceFile);
                // Example: the owner a.st and the duplicate b.st form {a, b}. Removing b leaves
                // {a}, and a lone entry is no longer a conflict, so it is cleared. The empty group
                // stays in the dictionary.
                if (errors.Count == 1)
                {
                    errors.Clear();
                }
            }
        }

        /// <summary>
        /// Distinct is needed because one error instance may be stored under two files.
        /// </summary>
        public IEnumerable<ProgramError> UnitNamesOverlaps =>
            _unitNamesOverlaps.Values.SelectMany(v => v.Values).Distinct();
    }
}
