// Stand-in for the IDE's variable manager: the project variables with the places that use each (the
// modules' references), removing a program variable (its references are cleared first) and moving a
// variable's references to another variable of its type.
using System;
using System.Linq;
using System.Windows.Forms;
using Owen.ProgrammableRelay;

namespace Host
{
    public sealed class VariablesForm : Form
    {
        private readonly ProjectVariables _variables;
        private readonly ListBox _list = new ListBox { Name = "variables", Dock = DockStyle.Left, Width = 200 };
        private readonly ListBox _references = new ListBox { Name = "references", Dock = DockStyle.Fill };

        public VariablesForm(ProjectVariables variables)
        {
            _variables = variables;
            Text = "Project variables";
            ClientSize = new System.Drawing.Size(560, 300);
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 32 };
            buttons.Controls.Add(new Button { Text = "Remove", AutoSize = true });
            buttons.Controls.Add(new Button { Text = "Move references to...", AutoSize = true });
            buttons.Controls[0].Click += (sender, args) => Remove((VariableDescriptor)_list.SelectedItem);
            buttons.Controls[1].Click += (sender, args) => MoveReferences((VariableDescriptor)_list.SelectedItem);
            Controls.Add(_references);
            Controls.Add(_list);
            Controls.Add(buttons);
            _list.SelectedIndexChanged += (sender, args) => ShowReferences();
            ShowVariables();
        }

        /// <summary>A program variable leaves the project; every place that used it forgets it.</summary>
        public void Remove(VariableDescriptor variable)
        {
            if (variable == null || variable.Variable != null)
                return;

            foreach (var reference in variable.GetReferences())
            {
                reference.ClearReference();
            }
            _variables.All.Remove(variable);
            ShowVariables();
        }

        /// <summary>Every place that uses the variable uses the chosen variable of its type instead.</summary>
        public void MoveReferences(VariableDescriptor variable)
        {
            var target = variable == null ? null : _variables.Select(new[] { variable.TypeVariable }, variable);
            if (target == null || target == variable)
                return;

            foreach (var reference in variable.GetReferences().OfType<ICopyVariableReferenceTo>())
            {
                reference.CopyTo(target);
            }
            ShowReferences();
        }

        private void ShowVariables()
        {
            _list.DataSource = null;
            _list.DataSource = _variables.All.ToList();
        }

        private void ShowReferences()
        {
            _references.DataSource = (_list.SelectedItem as VariableDescriptor)?.GetReferences().Select(reference => reference.GetPath()).ToList();
        }
    }
}
