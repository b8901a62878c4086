/*
 * Builds the environment for a program statement from its direct children: function statements
 * become Function entries with return type, input arguments and locals, variable statements become
 * local variables, and both maps go into a ProgramEnvironment chained to the module environment.
 */
using ElreVio.STLanguage.SourceModel;
using ElreVio.STLanguage.SyntaxTree.Statements;
using System.Collections.Generic;
using System.Linq;

namespace ElreVio.STLanguage.SyntaxTree.Analyzers
{
    public class ProgramEnviormentAnalyzer : EnviormentAnalyzer
    {
        public static ProgramEnvironment CreateEnviorment(ProgramStatement program, ProgramEnvironment moduleEnvironment)
        {
            var functions = program.Children.OfType<FunctionStatement>()
                            .Select(f => new Function(f.Name, SelectType(f.Type), SelectArgs(f), SelectLocals(f), false))
                            .Distinct(new FunctionComparer())
                            .ToDictionary(v => v.Name.ToLower(), v => (IFunction)v);

            var variables = program.Children.OfType<VariableStatement>()
                                 .SelectMany(v => SelectVariables(v.Variables, VariableScope.Local))
                                 .Distinct(new VariableComparer())
                                 .ToDictionary(v => v.Name.ToLower(), v => (IVariable)v);

            return new ProgramEnvironment(variables, functions, moduleEnvironment);
        }

        private static IList<IVariable> SelectArgs(FunctionStatement f)
        {
            // Function inputs are registered with public scope, while the program's own variables
            // above are local.
            return SelectVariables(f.InputVariables.Variables, VariableScope.Public);
        }
        private static IList<IInternalVariable> SelectLocals(FunctionStatement f)
        {
            return SelectInternalVariables(f.LocalVariables.Variables);
        }
    }
}
