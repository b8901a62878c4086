// Stand-in for the IDE SDK's behavior of a grid that always ends with one empty row to type a new item into:
// when the last row gets a value, a new empty item is added after it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Owen.ExternalInterfaces.Behaviors
{
    public class AddNewRowBehavior
    {
        private readonly DataGridView _grid;
        private readonly Func<DataGridViewCell, bool> _isBasicCell;
        private readonly Action _addNewItem;

        public AddNewRowBehavior(Control owner, DataGridView grid, Func<DataGridViewCell, bool> isBasicCell, Action addNewItem)
        {
            _grid = grid;
            _isBasicCell = isBasicCell;
            _addNewItem = addNewItem;
            grid.CellValueChanged += (sender, args) => Optimize();
        }

        /// <summary>The value of a basic cell that counts as empty.</summary>
        public object NullCellValue { get; set; }

        /// <summary>Adds the empty last row when the last row is not empty (or there is none).</summary>
        public void Optimize()
        {
            var rows = _grid.Rows.Cast<DataGridViewRow>().Where(row => !row.IsNewRow).ToList();
            if (rows.Count == 0 || !IsEmpty(rows[rows.Count - 1]))
            {
                _addNewItem();
            }
        }

        public IEnumerable<DataGridViewRow> GetNotEmptyRows(IEnumerable<DataGridViewRow> rows) => rows.Where(row => !row.IsNewRow && !IsEmpty(row));

        private bool IsEmpty(DataGridViewRow row) =>
            row.Cells.Cast<DataGridViewCell>().Where(_isBasicCell).All(cell => Equals(cell.Value, NullCellValue) || cell.Value is DBNull);
    }
}
