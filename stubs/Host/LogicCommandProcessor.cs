// Stand-in for the IDE's logic context as a graphic visualization module's editors reach it: a project variable
// by its id, the variable picker among the project's variables of the types asked, a warning in the message
// window; the simulator's commands go to the start's simulation (a button, pressed, runs the module's toolbar
// command; a variable's value is kept); the commands it does not answer go to the host's command processor.
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CommandProcessor;
using Owen.ProgrammableRelay;
using ProgramRelayFbd.Messages.CommandResults;
using ProgramRelayFbd.Messages.Commands;
using ProgramRelayFbd.Messages.Commands.Simulator;
using VisualizationContext.Messages.Commands;
using Fbd = ProgramRelayFbd.Messages;

namespace Host
{
    public sealed class LogicCommandProcessor : BaseCommandProcessor
    {
        /// <summary>The program's types of the project's variable types.</summary>
        private static readonly Dictionary<VariableType, Fbd.VariableType> Types = new Dictionary<VariableType, Fbd.VariableType>
        {
            { VariableType.TYPE_BOOL, Fbd.VariableType.Bool },
            { VariableType.TYPE_DI32, Fbd.VariableType.Dint },
            { VariableType.UINT32, Fbd.VariableType.Dint },
            { VariableType.Float, Fbd.VariableType.Real },
            { VariableType.String, Fbd.VariableType.String },
        };

        private readonly ModuleHost _host;
        private readonly ICommandProcessor _visualizationContext;

        public LogicCommandProcessor(ModuleHost host, ICommandProcessor visualizationContext) : base(null)
        {
            _host = host;
            _visualizationContext = visualizationContext;
        }

        protected override CommandResult HandleCommand(Command command)
        {
            switch (command)
            {
                case GetVariableDescriptorCommand get:
                    var variable = _host.Variables.Find(get.VariableUniqueId);
                    return variable == null ? null : new GetVariableDescriptorResult(ToFbd(variable));
                case SelectVariableCommand select:
                    var types = Types.Where(type => select.VariableTypes.Contains(type.Value)).Select(type => type.Key);
                    var selected = _host.Variables.Select(types, _host.Variables.Find(select.CurrentVariableUniqueId));
                    return selected == null ? null : new SelectVariableResult(ToFbd(selected));
                case DisplayWarningCommand warning:
                    _host.Messages.Show(warning.Message, MessageBoxButtons.OK);
                    return SuccessfulResult.Instance;
                case AddSimulationToolbarButtonCommand button:
                    _host.Visualization.Simulation.AddButton(button.Description, button.Image, () => _visualizationContext.Handle(new ExecuteToolbarCommand(button.CommandUniqueId)));
                    return SuccessfulResult.Instance;
                case UpdateSimulationVariableCommand update:
                    _host.Visualization.Simulation.Write(update.VariableUniqueId, update.Value);
                    return SuccessfulResult.Instance;
            }
            return _host.Handle(command) ?? throw new UnhandledCommandException(command);
        }

        private static Fbd.VariableData ToFbd(IVariableDescriptor variable)
            => new Fbd.VariableData(variable.UniqueId, variable.NameVariable, false, Types[variable.TypeVariable]);
    }
}
