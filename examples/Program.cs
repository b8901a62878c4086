using System;
using System.Collections.Generic;
using System.Linq;

namespace Examples
{
    /// <summary>
    /// One short example per library part, chosen by the first argument.
    /// </summary>
    internal static class Program
    {
        private static readonly Dictionary<string, Func<string[], int>> Examples = new Dictionary<string, Func<string[], int>>
        {
            { "transport", TransportExample.Run },
            { "debug", DebugExample.Run },
            { "pid", SimulatorExample.Run },
            { "st-compile", StLanguageExample.Compile },
            { "st-simulate", StLanguageExample.Simulate },
            { "vizu-build", BinaryVisualizationExample.Run },
            { "addons", AddonsExample.Run },
            { "message", MessageExample.Run },
        };

        [STAThread]
        private static int Main(string[] args)
        {
            // The lookup is case-sensitive. A missing or unknown name prints the list of names and
            // returns 2.
            if (args.Length == 0 || !Examples.TryGetValue(args[0], out var example))
            {
                Console.Error.WriteLine("Usage: Examples.exe (" + string.Join(" | ", Examples.Keys) + ") [arguments]");
                return 2;
            }
            // The example sees only the arguments after its name.
            return example(args.Skip(1).ToArray());
        }
    }
}
