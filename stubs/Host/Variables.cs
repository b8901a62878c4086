// Stand-in for the IDE's project variables and its variable picker: a list of the variables of the
// wanted types to choose from (Cancel: none).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Owen.ProgrammableRelay;

namespace Host
{
    public sealed class Variables
    {
        public List<Variable> All { get; } = new List<Variable>
        {
            new Variable("ModuleState1", VariableType.Discrete, 0x100),
            new Variable("ModuleState2", VariableType.Discrete, 0x101),
            new Variable("Counter", VariableType.Integer, 0x102),
            new Variable("Mode", VariableType.Integer, 0x104),
            new Variable("Temperature", VariableType.Float, 0x106),
        };

        /// <summary>Shows the candidates and returns the chosen one, or null.</summary>
        public Func<IList<Variable>, Variable> Picker { get; set; } = Pick;

        public IVariableDescriptor Select(IEnumerable<VariableType> variableTypes)
        {
            return Picker(All.Where(variable => variableTypes.Contains(variable.TypeVariable)).ToList());
        }

        public Variable Find(Guid uniqueId) => All.FirstOrDefault(variable => variable.UniqueId == uniqueId);

        private static Variable Pick(IList<Variable> candidates)
        {
            using (var form = new Form { Text = "Select variable", ClientSize = new System.Drawing.Size(260, 220), StartPosition = FormStartPosition.CenterParent })
            {
                var list = new ListBox { Dock = DockStyle.Fill, DataSource = candidates };
                var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 32, FlowDirection = FlowDirection.RightToLeft };
                var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
                var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
                buttons.Controls.AddRange(new Control[] { cancel, ok });
                form.Controls.Add(list);
                form.Controls.Add(buttons);
                form.AcceptButton = ok;
                form.CancelButton = cancel;
                return form.ShowDialog() == DialogResult.OK ? (Variable)list.SelectedItem : null;
            }
        }
    }
}
