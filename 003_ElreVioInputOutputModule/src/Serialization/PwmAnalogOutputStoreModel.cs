/*
 * Store form of a PWM analog output's settings: parameter index, output mode, PWM period and
 * minimum impulse, copied from a snapshot by From.
 */
using ElreVio.InputOutputModule.ElementProperties;
using ElreVio.InputOutputModule.Models;

namespace ElreVio.InputOutputModule.Serialization
{
    public class PwmAnalogOutputStoreModel
    {
        public int ParameterIndex { get; init; }
        public ModeDiscreteOutput OutputMode { get; init; }
        public int PwmPeriod { get; init; }
        public int PwmMinImpulse { get; init; }

        /// <summary>
        /// A plain field-for-field copy with no range checks, so a store model holds whatever the
        /// snapshot held.
        /// </summary>
        internal static PwmAnalogOutputStoreModel From(PwmAnalogOutputModelSnapshot snapshot)
        {
            return new PwmAnalogOutputStoreModel
            {
                ParameterIndex = snapshot.ParameterIndex,
                OutputMode = snapshot.OutputMode,
                PwmPeriod = snapshot.PwmPeriod,
                PwmMinImpulse = snapshot.PwmMinImpulse
            };
        }
    }
}
