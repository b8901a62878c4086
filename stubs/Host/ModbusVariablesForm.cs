// Stand-in for the IDE's window of the project's Modbus master variables: a name or layout
// edited here goes to the master, and what the master refuses is shown and undone. Also the IDE's variable
// picker (Pick).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Host
{
    public sealed class ModbusVariablesForm : Form
    {
        private readonly string[] _editable =
        {
            nameof(ModbusVariable.Name), nameof(ModbusVariable.Type), nameof(ModbusVariable.Register),
            nameof(ModbusVariable.RegisterCount), nameof(ModbusVariable.Bit), nameof(ModbusVariable.Function)
        };

        public ModbusVariablesForm(LogicContext logic, Messages messages)
        {
            Text = "Modbus variables";
            ClientSize = new Size(760, 300);
            var grid = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false, DataSource = logic.Variables };
            Controls.Add(grid);
            // Mono's grid stays bound to the list after its window is disposed.
            FormClosed += (sender, args) => grid.DataSource = null;
            grid.DataBindingComplete += (sender, args) =>
            {
                foreach (DataGridViewColumn column in grid.Columns)
                {
                    column.ReadOnly = !_editable.Contains(column.DataPropertyName);
                    column.Visible = !column.DataPropertyName.EndsWith("UniqueId");
                }
            };
            object before = null;
            grid.CellBeginEdit += (sender, args) => before = grid[args.ColumnIndex, args.RowIndex].Value;
            grid.DataError += (sender, args) => args.ThrowException = false;
            grid.CellEndEdit += (sender, args) =>
            {
                var cell = grid[args.ColumnIndex, args.RowIndex];
                if (Equals(cell.Value, before))
                {
                    return;
                }
                try
                {
                    logic.SendEdit(logic.Variables[args.RowIndex], grid.Columns[args.ColumnIndex].DataPropertyName);
                }
                catch (InvalidOperationException e)
                {
                    messages.Show(e.Message, MessageBoxButtons.OK, this);
                    cell.Value = before;
                }
            };
        }

        /// <summary>The picker: a list of the candidates and "(none)"; the id chosen, Guid.Empty for none, null when cancelled.</summary>
        public static Guid? Pick(IList<ModbusVariable> candidates, Guid current)
        {
            using (var dialog = new Form { Text = "Select a variable", ClientSize = new Size(300, 240), StartPosition = FormStartPosition.CenterParent })
            {
                var list = new ListBox { Dock = DockStyle.Fill };
                list.Items.Add("(none)");
                list.Items.AddRange(candidates.Select(v => (object)v.Name).ToArray());
                list.SelectedIndex = candidates.ToList().FindIndex(v => v.UniqueId == current) + 1;
                var ok = new Button { Text = "OK", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
                dialog.Controls.Add(list);
                dialog.Controls.Add(ok);
                dialog.AcceptButton = ok;
                if (dialog.ShowDialog() != DialogResult.OK)
                {
                    return null;
                }
                return list.SelectedIndex > 0 ? candidates[list.SelectedIndex - 1].UniqueId : Guid.Empty;
            }
        }
    }
}
