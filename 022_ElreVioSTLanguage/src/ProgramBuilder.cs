/*
 * Entry point for parsing, analyzing, compiling and simulating a program, with each call building
 * a FrontendParser for its file over one shared module environment. The last successful
 * compilation is cached, and every parse or analyze call clears that cache, so CompileProgram
 * compiles again only after trees may have changed. SimulateFunction needs a prior successful
 * CompileProgram: it finds the network compiled from a file and runs it with the
 * network-to-unit-name map built during that compilation. The compile errors caught here are
 * returned inside a CompilationResult instead of being thrown.
 */
using ElreVio.STLanguage.Backend;
using ElreVio.STLanguage.Simulation;
using ElreVio.STLanguage.SourceModel;
using ElreVio.STLanguage.SyntaxTree;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ElreVio.STLanguage
{
    public class ProgramBuilder : IBuilder
    {
        public ProgramBuilder(ProgramEnvironment moduleEnviorment)
        {
            _moduleEnviorment = moduleEnviorment;
        }

        /// <summary>
        /// The environment parameter is not used; compilation uses the constructor's environment.
        /// On a cache hit, units are ignored and the cached networks are returned with no errors.
        /// </summary>
        public CompilationResult CompileProgram(ProgramEnvironment environment, IEnumerable<ICompilationUnit> units)
        {
            if (_cachedResult == null)
            {
                try
                {
                    Compiler compiler = new(_moduleEnviorment, units);

                    var compiled = compiler.Compile();

                    // Maps each network number to the name of the unit with the same source file.
                    _networkToUnitName = compiled.Networks
                        .ToDictionary(n => n.Number, n => units.First(u => u.SourceFile == n.SourceFile).Name);
                    // The result is cached only after the map is built, so if that step throws,
                    // the next call compiles again.
                    _cachedResult = compiled;
                }
                catch (AggregateException e)
                {
                    // Messages from all inner exceptions are deduplicated by text, and each
                    // becomes an error with no source file.
                    var errors = e.InnerExceptions
                        .Select(inner => inner.Message)
                        .Distinct()
                        .Select(m => new ProgramError(0, 0, 0, 0, m, ""));

                    // A failed compilation returns no networks and leaves the cache null.
                    return new CompilationResult([], errors);
                }
                catch (Exception e) when (e is CompilationException or IndexOutOfRangeException or ArgumentException)
                {
                    // The compiler throws these directly: a unit it cannot compile, a function
                    // without variables, names that clash.
                    return new CompilationResult([], [new ProgramError(0, 0, 0, 0, e.Message, "")]);
                }
            }

            // Reached either on a cache hit or right after a successful compile.
            return new CompilationResult(_cachedResult.Networks, []);
        }

        public AbstractSyntaxTree Parse(string document, string sourceFile)
        {
            // Any new parse invalidates the compiled program, so SimulateFunction will throw until
            // CompileProgram runs again.
            _cachedResult = null;

            return new FrontendParser(_moduleEnviorment, sourceFile)
                .BuildTree(document);
        }

        public AbstractSyntaxTree Parse(string document, string sourceFile, ProgramEnvironment oldEnvironment)
        {
            _cachedResult = null;

            return new FrontendParser(_moduleEnviorment, sourceFile)
                .BuildTree(document, oldEnvironment);
        }


        /// <summary>
        /// parses file that was modified
        /// </summary>
        /// <param name="changes">information about modified section of file</param>
        /// <param name="oldTree">tree representing old version of file</param>
        public AbstractSyntaxTree Parse(object changes, AbstractSyntaxTree oldTree, string sourceFile)
        {
            _cachedResult = null;

            return new FrontendParser(_moduleEnviorment, sourceFile)
                .RebuildTree(changes, oldTree);
        }

        public IEnumerable<AbstractSyntaxTree> Parse(
            IEnumerable<SourceDocument> files)
        {
            _cachedResult = null;

            // The cache is cleared when this method is called, but the PLINQ query runs only when
            // the result is enumerated, and its order need not match the order of files.
            return files
                .AsParallel()
                .Select(f => (new FrontendParser(_moduleEnviorment, f.File), f.Code))
                .Select(pair => pair.Item1.Parse(pair.Item2));
        }

        public IEnumerable<AbstractSyntaxTree> Analize(IEnumerable<AbstractSyntaxTree> trees)
        {
            _cachedResult = null;

            // Same lazy, unordered parallel shape as the Parse overload above, giving one parser
            // per tree.
            return trees
                .AsParallel()
                .Select(t => (new FrontendParser(_moduleEnviorment, t.SourceFile), t))
                .Select(pair => pair.Item1.Analize(pair.Item2));
        }

        public AbstractSyntaxTree Analize(AbstractSyntaxTree tree)
        {
            _cachedResult = null;
            FrontendParser parser = new(_moduleEnviorment, tree.SourceFile);

            // The tree's errors are updated in place, so the same instance is returned.
            parser.Analize(tree);
            return tree;
        }

        public IEnumerable<byte> SimulateFunction(string sourceFile, byte[] stack)
        {
            if (_cachedResult == null)
            {
                throw new InvalidOperationException("Program was not compiled");
            }

            // Only the first network whose source file matches is simulated.
            var network = _cachedResult.Networks
                .FirstOrDefault(n => n.SourceFile == sourceFile);

            if (network == null)
            {
                throw new InvalidOperationException("network was not compiled");
            }

            // A new Simulator is built for each call from the cached program and the unit-name
            // map.
            Simulator simulator = new(_cachedResult, _networkToUnitName);

            return simulator.SimulateFunction(network.Number, stack);
        }

        public void ClearCache()
        {
            _cachedResult = null;
        }


        private readonly ProgramEnvironment _moduleEnviorment;

        private ProgramCode _cachedResult;

        /// <summary>
        /// Maps each network number to its unit name and is kept from the last successful compile;
        /// clearing the cache does not reset it.
        /// </summary>
        private Dictionary<int, string> _networkToUnitName = [];
    }
}
