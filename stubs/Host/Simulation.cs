// Stand-in for the IDE's simulation of the device's program as a graphic display's editor (005) follows it, in the
// Screens window of a graphic display device: Play, Pause and Stop told to the modules (SimulationModeChangedEvent),
// a step told while it plays (StepWasRunEvent), the simulator's buttons that a module asks for (pressed: the
// module's command), and the variables' values the simulated screens write, kept and handed back as the
// program's changed values (VariableValueChangedEvent) at the next step. No program runs here.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CommandProcessor;
using Owen.ProgrammableRelay.ContainersVer2;
using ProgramRelayFbd.Messages.Events;
using ProgramRelayFbd.Messages.Events.Simulator;

namespace Host
{
    public sealed class Simulation : ToolStrip
    {
        private readonly VisualizationHost _visualization;
        private readonly Timer _steps = new Timer { Interval = 100 };
        private readonly Dictionary<Guid, object> _changed = new Dictionary<Guid, object>();
        private readonly List<ToolStripItem> _buttons = new List<ToolStripItem>();

        public Simulation(VisualizationHost visualization)
        {
            _visualization = visualization;
            Visible = visualization.Host.Device.Description.DeviceFamily is ContainersVer2System;
            Items.Add("Play", null, (sender, args) => Change(SimulationMode.Play));
            Items.Add("Pause", null, (sender, args) => Change(SimulationMode.Pause));
            Items.Add("Stop", null, (sender, args) => Change(SimulationMode.Stop));
            // A step's error pauses the steps (its message would be shown again at each one).
            _steps.Tick += (sender, args) =>
            {
                _steps.Stop();
                _steps.Enabled = Run(Step);
            };
        }

        /// <summary>A module's button on the simulator's toolbar: pressed, it runs the module's command.</summary>
        public void AddButton(string description, Image image, Func<CommandResult> press)
        {
            var button = new ToolStripButton(description, image, (sender, args) => Run(() => press().ThrowIfCommandExecutedWithException()));
            _buttons.Add(button);
            Items.Add(button);
        }

        /// <summary>A variable's value written by the simulated screens (as text: a number is kept as one).</summary>
        public void Write(Guid variable, string value) => _changed[variable] = double.TryParse(value, out var number) ? number : (object)value;

        /// <summary>The module leaves: the simulation stops and its buttons go.</summary>
        public void Leave()
        {
            Change(SimulationMode.Stop);
            _buttons.ForEach(Items.Remove);
            _buttons.Clear();
        }

        private void Change(SimulationMode mode)
        {
            _steps.Enabled = mode == SimulationMode.Play;
            if (mode == SimulationMode.Stop)
            {
                _changed.Clear();
            }
            Run(() => _visualization.Publish(new SimulationModeChangedEvent(mode)));
        }

        private void Step()
        {
            _visualization.Publish(new StepWasRunEvent());
            if (_changed.Count > 0)
            {
                var values = _changed.Select(value => new VariableValue(value.Key, value.Value)).ToList();
                _changed.Clear();
                _visualization.Publish(new VariableValueChangedEvent(values));
            }
        }

        private bool Run(Action action)
        {
            try
            {
                action();
                return true;
            }
            catch (Exception e) when (!(e is OutOfMemoryException))
            {
                Console.Error.WriteLine(e);
                _visualization.Host.Messages.Show(e.GetBaseException().Message, MessageBoxButtons.OK, FindForm());
                return false;
            }
        }
    }
}
