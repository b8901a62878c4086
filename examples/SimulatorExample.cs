using System;
using System.Globalization;
using System.Linq;
using Simulator;

namespace Examples
{
    /// <summary>
    /// 021: a few steps of SimulatePid and SimulatePidValve through the device's native library.
    /// Usage: pid [setpoint [Kp Ti Td low high]]
    /// </summary>
    internal static class SimulatorExample
    {
        public static unsafe int Run(string[] args)
        {
            var numbers = args.Select(a => float.Parse(a, CultureInfo.InvariantCulture)).ToArray();
            var setpoint = numbers.Length > 0 ? numbers[0] : 50f;
            // The five settings are used only when all of them follow the setpoint. With fewer,
            // the defaults apply and any extras are ignored.
            var settings = numbers.Length >= 6 ? numbers.Skip(1).Take(5).ToArray() : new[] { 2f, 10f, 0f, 0f, 100f };
            var pidMemory = stackalloc byte[64];
            var valveMemory = stackalloc byte[64];
            // settings stays pinned while the native calls read it through these pointers.
            fixed (float* p = settings)
            {
                var parameters = stackalloc void*[5];
                for (var i = 0; i < 5; i++)
                {
                    parameters[i] = p + i;
                }
                var pv = 20f;
                for (byte step = 0; step < 5; step++)
                {
                    // The flag argument is 1 only on the first step.
                    var output = Native.SimulatePid(pidMemory, parameters, pv, setpoint, 1, (byte) (step == 0 ? 1 : 0), 1000);
                    var move = Native.SimulatePidValve(valveMemory, parameters, pv, setpoint, 1, (byte) (step == 0 ? 1 : 0), 1000);
                    Console.WriteLine($"step {step}: pv {pv,6:F2}  pid output {output,7:F3}  valve move {move,7:F3}");
                    // pv moves a tenth of the way toward the output. For example, pv 20 and output
                    // 50 give 23.
                    pv += (output - pv) * 0.1f;
                }
            }
            return 0;
        }
    }
}
