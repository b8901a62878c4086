using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using ElreVio.STLanguage;
using ElreVio.STLanguage.Simulation;
using ElreVio.STLanguage.SourceModel;
using ElreVio.STLanguage.SyntaxTree.Statements;

namespace Examples
{
    /// <summary>
    /// 022: Structured Text sources in a compilation module.
    /// Usage: st-compile FILE...                 errors of each unit, else the compiled networks
    ///        st-simulate FILE... FUNCTION ARGS... runs FUNCTION (a unit's name) with the arguments
    /// </summary>
    internal static class StLanguageExample
    {
        public static int Compile(string[] args)
        {
            var module = Load(args);
            var result = module.CompileProgram();
            if (PrintErrors(module, result))
                return 1;

            foreach (var network in result.Networks)
            {
                Console.WriteLine($"network {network.Number} ({network.SourceFile}), stack {network.MaxStackSize}:");
                Console.WriteLine("  " + BitConverter.ToString(network.Code).Replace("-", " "));
            }
            return 0;
        }

        public static int Simulate(string[] args)
        {
            // The leading arguments that name existing files are the sources, and the first one
            // that does not is the function name. There must be at least one file and a name.
            var files = args.TakeWhile(File.Exists).ToArray();
            if (files.Length == 0 || files.Length == args.Length)
            {
                Console.Error.WriteLine("Usage: st-simulate FILE... FUNCTION ARGS...");
                return 2;
            }

            var module = Load(files);
            var result = module.CompileProgram();
            if (PrintErrors(module, result))
                return 1;

            // The unit name is matched case-insensitively.
            var unit = module.CurrentUnits.FirstOrDefault(u => u.Name.Equals(args[files.Length], StringComparison.OrdinalIgnoreCase));
            if (unit == null)
            {
                Console.Error.WriteLine($"No function {args[files.Length]}");
                return 2;
            }

            var values = args.Skip(files.Length + 1).ToArray();
            var inputs = unit.Inputs.ToArray();
            if (values.Length != inputs.Length)
            {
                Console.Error.WriteLine($"{unit.Name} takes {inputs.Length} argument(s): " + string.Join(", ", inputs.Select(i => $"{i.Name}: {i.Type}")));
                return 2;
            }

            // Words [return slot, last argument ... first argument]; at least two words.
            var words = new List<uint> { 0 };
            // For f(a, b) the words are [0, b, a]. A function without inputs still gets [0, 0].
            words.AddRange(inputs.Zip(values, (input, value) => ToWord(input.Type, value)).Reverse());
            if (words.Count < 2)
                words.Add(0);
            try
            {
                // Each word is converted in host byte order, and the result is read from the first
                // four output bytes.
                var output = module.SimulateUnit(unit.SourceFile, words.SelectMany(BitConverter.GetBytes)).ToArray();
                Console.WriteLine($"{unit.Name}({string.Join(", ", values)}) = {FromWord(unit.Output, BitConverter.ToUInt32(output, 0))}");
                return 0;
            }
            catch (SimulationException e)
            {
                Console.Error.WriteLine("Simulation error: " + e.Message);
                return 1;
            }
        }

        private static ICompilationModule Load(IEnumerable<string> files)
        {
            var module = CompilationModuleFactory.CreateModule();
            foreach (var file in files)
                module.AddNewSource(file, File.ReadAllText(file));
            return module;
        }

        private static bool PrintErrors(ICompilationModule module, CompilationResult result)
        {
            // Errors that the module and the result both report are printed once. The return is
            // true if any error exists.
            var errors = module.Errors.Concat(result.Errors).Distinct().ToArray();
            foreach (var error in errors.OrderBy(e => e.SourceFile).ThenBy(e => e.Line).ThenBy(e => e.Column))
                Console.WriteLine($"{error.SourceFile}({error.Line},{error.Column}): {error.Message}");
            return errors.Length > 0;
        }

        private static uint ToWord(StType type, string value)
        {
            if (type == StType.Real)
                return BitConverter.ToUInt32(BitConverter.GetBytes(float.Parse(value, CultureInfo.InvariantCulture)), 0);
            if (type == StType.Bool)
                return bool.TryParse(value, out var flag) ? (flag ? 1u : 0u) : uint.Parse(value);
            // A negative or non-numeric value throws here.
            return uint.Parse(value, CultureInfo.InvariantCulture);
        }

        private static string FromWord(StType type, uint word)
        {
            if (type == StType.Real)
                return BitConverter.ToSingle(BitConverter.GetBytes(word), 0).ToString(CultureInfo.InvariantCulture);
            if (type == StType.Bool)
                return (word != 0).ToString().ToUpper();
            return word.ToString(CultureInfo.InvariantCulture);
        }
    }
}
