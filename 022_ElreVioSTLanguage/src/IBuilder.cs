/*
 * Contract for compiling a program's units in an environment and for running one function on a
 * byte stack.
 */
using System.Collections.Generic;
using ElreVio.STLanguage.SourceModel;

namespace ElreVio.STLanguage
{
    public interface IBuilder
    {
        CompilationResult CompileProgram(ProgramEnvironment environment, IEnumerable<ICompilationUnit> units);

        IEnumerable<byte> SimulateFunction(string sourceFile, byte[] stack);
    }
}
