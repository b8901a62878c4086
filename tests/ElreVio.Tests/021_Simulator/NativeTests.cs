using Simulator;
using Xunit;

namespace ElreVio.Tests.Simulator
{
    public unsafe class NativeTests
    {
        private static float[] Step(bool valve, float[] settings, float pv, float sp, byte enable, int steps)
        {
            // One state block is reused across all steps. firstRun is 1 only on step 0, which
            // starts the controller from scratch.
            var memory = stackalloc byte[64];
            var outputs = new float[steps];
            fixed (float* p = settings)
            {
                // The native call takes a pointer to each setting, not the values.
                var parameters = stackalloc void*[settings.Length];
                for (var i = 0; i < settings.Length; i++)
                {
                    parameters[i] = p + i;
                }
                for (var i = 0; i < steps; i++)
                {
                    var firstRun = (byte) (i == 0 ? 1 : 0);
                    outputs[i] = valve
                        ? Native.SimulatePidValve(memory, parameters, pv, sp, enable, firstRun, 1000)
                        : Native.SimulatePid(memory, parameters, pv, sp, enable, firstRun, 1000);
                }
            }
            return outputs;
        }

        [Fact]
        public void PidStepsThroughTheDeviceLibrary()
        {
            // Kp 2, Ti 10 s, no Td, output 0..100; error 30 each second.
            var outputs = Step(false, new[] { 2f, 10f, 0f, 0f, 100f }, 20f, 50f, 1, 3);

            // Proportional part 2 × 30 = 60. The integral adds 2 × 30 / 10 = 6 per second: 66, 72,
            // 78.
            Assert.Equal(new[] { 66f, 72f, 78f }, outputs);
        }

        [Fact]
        public void PidValveStepsThroughTheDeviceLibrary()
        {
            var moves = Step(true, new[] { 2f, 10f, 0f, 0f, 100f }, 20f, 50f, 1, 2);

            // Each valve move is 6, the same amount by which the plain PID output rises per step.
            Assert.Equal(new[] { 6f, 6f }, moves);
        }
    }
}
