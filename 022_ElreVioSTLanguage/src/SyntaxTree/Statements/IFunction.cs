/*
 * A function's name, type, arguments and locals. FunctionCompilationEnvironment turns the
 * arguments and locals into stack positions and array ranges.
 */
using System.Collections.Generic;

namespace ElreVio.STLanguage.SyntaxTree.Statements
{
    public interface IFunction
    {
        string Name { get; }

        StType Type { get; }

        IList<IVariable> Arguments { get; }

        IList<IInternalVariable> Locals { get; }
                
        bool IsPredefined { get; }
    }
}
