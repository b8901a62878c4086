// Stand-in for the IDE's project variables: a few program variables of its own and the variables of the
// RS-485 devices, and the IDE's dialog that picks one of given types (Cancel: none).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Owen.ProgrammableRelay;

namespace Host
{
    public sealed class ProjectVariables : IVariableSource
    {
        private readonly Func<IList<VariableDescriptor>, VariableDescriptor> _choose;

        public ProjectVariables() : this(Choose)
        {
        }

        /// <param name="choose">Shows the variables offered and returns the one chosen, or null.</param>
        public ProjectVariables(Func<IList<VariableDescriptor>, VariableDescriptor> choose)
        {
            _choose = choose;
            All = new List<VariableDescriptor>
            {
                new VariableDescriptor("Status", VariableType.UINT32),
                new VariableDescriptor("EnablePolling", VariableType.UINT32),
                new VariableDescriptor("StartRead", VariableType.TYPE_BOOL),
                new VariableDescriptor("StartWrite", VariableType.TYPE_BOOL),
                new VariableDescriptor("ExchangeStatus", VariableType.TYPE_DI32),
                new VariableDescriptor("ModuleState1", VariableType.TYPE_BOOL),
                new VariableDescriptor("ModuleState2", VariableType.TYPE_BOOL),
                new VariableDescriptor("Counter", VariableType.TYPE_DI32),
                new VariableDescriptor("Mode", VariableType.TYPE_DI32),
                new VariableDescriptor("Temperature", VariableType.Float),
            };
        }

        public List<VariableDescriptor> All { get; private set; }

        public VariableDescriptor Find(Guid uniqueId) => All.FirstOrDefault(variable => variable.UniqueId == uniqueId);

        public IVariableDescriptor Select(IEnumerable<VariableType> types, IVariableDescriptor current)
        {
            return _choose(All.Where(variable => types.Contains(variable.TypeVariable)).ToList());
        }

        internal void Replace(List<VariableDescriptor> variables)
        {
            All = variables;
        }

        private static VariableDescriptor Choose(IList<VariableDescriptor> variables)
        {
            using (var form = new Form { Text = "Select variable", ClientSize = new System.Drawing.Size(260, 220), StartPosition = FormStartPosition.CenterParent })
            {
                var list = new ListBox { Dock = DockStyle.Fill, DataSource = variables };
                var ok = new Button { Text = "OK", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
                form.Controls.Add(list);
                form.Controls.Add(ok);
                form.AcceptButton = ok;
                return form.ShowDialog() == DialogResult.OK ? (VariableDescriptor)list.SelectedItem : null;
            }
        }

        /// <summary>The unique id of the project's program, which owns its variables.</summary>
        public static readonly Guid ProgramUniqueId = Guid.NewGuid();

        public IVariableDescriptor GetVariableDescriptor(Guid uniqueId) => Find(uniqueId);

        public IEnumerable<IVariableDescriptor> GetVariableDescriptors() => All;
    }
}
