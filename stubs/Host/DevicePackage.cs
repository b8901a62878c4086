// Stand-in for the device package of the start's device: the extension module types it describes (the
// input/output module of each input and output), the factories of the 015 part that it names for them, and
// the values of their inputs' and outputs' parameters that no element gives.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ElreVio.DeviceModules;
using Owen.ExternalInterfaces;
using Owen.ProgrammableRelay;

namespace Host
{
    public static class DevicePackage
    {
        private static readonly Assembly DeviceModulesPart = typeof(M6AACModuleParametersFactory).Assembly;

        public static List<ModuleType> CreateModuleTypes(IDeviceParameterFactory parameters)
        {
            var mxD16 = DeviceModulesPart.GetType("ElreVio.DeviceModules.Factories.MxD16ModuleFactory");
            return new List<ModuleType>
            {
                Create("M16DAC", "M220.D16", mxD16, "ElreVio.DeviceModules.M220D16ModuleParametersFactory", parameters,
                    8, Discrete, new string[0], 8, DiscreteOutput, new[] { "d.Ini=0" }),
                Create("M16DDC", "M24.D16", mxD16, "ElreVio.DeviceModules.M24D16ModuleParametersFactory", parameters,
                    8, Discrete, new[] { "d.cnt=5" }, 8, DiscreteOutput, new[] { "d.Ini=1" }),
                Create("M6AAC", "M6AAC", null, "ElreVio.DeviceModules.M6AACModuleParametersFactory", parameters,
                    2, Analog, new[] { "in-t=3", "a.res=1", "f.tau=2", "ain.l=0", "ain.h=100" }, 2, "AnaloqueOutputModule", new[] { "a.ini=4", "Pou=1" }),
                Create("M8ADAC", "M8ADAC", null, "ElreVio.DeviceModules.Factories.M8ADACParametersFactory", parameters,
                    2, Analog, new[] { "in.m=1", "in-t=2", "dot=1", "F.Cnt=3", "F.tAu=1", "Ain.L=0", "Ain.H=50", "A.0L=4", "A.1L=20" }, 2, DiscreteOutput, new[] { "d.ini=0" }),
            };
        }

        private const string Discrete = "DiscreteInputModule", DiscreteOutput = "DiscreteOutputModule", Analog = "AnaloqueInputModule";

        /// <summary>A module type; each input and output names its input/output module, its channel is its parameter index.</summary>
        private static ModuleType Create(string dev, string name, Type moduleFactory, string parametersFactory, IDeviceParameterFactory parameters,
            int inputs, string inputModule, string[] inputSettings, int outputs, string outputModule, string[] outputSettings)
        {
            var description = new DeviceDescription { Name = name, Dev = dev };
            description.InputDescriptions.AddRange(Enumerable.Range(0, inputs).Select(index => new InOutDescription { VariableIndex = index, ParameterId = index, ModuleName = inputModule, Title = "I" + (index + 1) }));
            description.OutputDescriptions.AddRange(Enumerable.Range(0, outputs).Select(index => new InOutDescription { VariableIndex = index, ParameterId = index, ModuleName = outputModule, Title = "Q" + (index + 1) }));
            var type = new ModuleType(description, moduleFactory, DeviceModulesPart.GetType(parametersFactory));
            type.InputParameters.AddRange(CreateParameters(parameters, inputs, inputSettings));
            type.OutputParameters.AddRange(CreateParameters(parameters, outputs, outputSettings));
            return type;
        }

        /// <summary>Each setting ("name=value") once per channel, the channel being the parameter's index.</summary>
        private static IEnumerable<IParameter> CreateParameters(IDeviceParameterFactory parameters, int channels, string[] settings)
        {
            for (var channel = 0; channel < channels; channel++)
            {
                foreach (var setting in settings.Select(item => item.Split('=')))
                {
                    var parameter = parameters.Create(setting[0], typeof(string), channel, setting[0], false);
                    parameter.Value = setting[1];
                    yield return parameter;
                }
            }
        }
    }
}
