// Stand-in for the IDE's code generator as it builds the device's extension modules: each module's
// status variable and configuration block (from its parameters), one line per module for the build log.
using System;
using System.Collections.Generic;
using System.Linq;
using Owen.ExternalInterfaces.Interfaces;
using Owen.General.Interfaces;
using Owen.ProgrammableRelay.Exceptions;
using Owen.ProgrammableRelay.Helper;
using Owen.ProgrammableRelay.Interfaces;

namespace Host
{
    public sealed class ModulesBuilder : IGeneratorFacade, ISeries200BuilderFacade
    {
        private readonly ModuleHost _host;

        public ModulesBuilder(ModuleHost host)
        {
            _host = host;
        }

        public Architecture Architecture { get; set; } = Architecture.Arm;

        public IRealVariable GetVariable(Guid variableUniqueId) => _host.Variables.Find(variableUniqueId);

        public List<string> Build()
        {
            var modules = _host.DeviceModules;
            var log = new List<string>();
            foreach (var model in modules.Models.OfType<IDeviceModuleModelInfo>())
            {
                var type = modules.Find(model.HardwareDev);
                log.Add(Run(() =>
                {
                    var status = ((IDeviceModuleModel)model).GetStatusRealVariable(this);
                    return $"{type.Description.Name} (slot {model.SlotNumber + 1}): status {status?.ToString() ?? "none"}, block {Block(type)}";
                }));
            }
            foreach (var type in modules.Types.Where(type => type.ModuleFactory == null))
            {
                log.Add(Run(() => $"{type.Description.Name}: block {Block(type)}"));
            }
            return log;
        }

        private string Block(ModuleType type)
        {
            var block = type.ParametersFactory.CreateModuleParameters(type.InputParameters, type.OutputParameters, this).ToArray();
            return BitConverter.ToString(block).Replace('-', ' ');
        }

        private static string Run(Func<string> build)
        {
            try
            {
                return build();
            }
            catch (Exception e) when (e is InvalidReferenceException || e is InvalidOperationException || e is FormatException || e is OverflowException)
            {
                return "error: " + e.Message;
            }
        }
    }
}
