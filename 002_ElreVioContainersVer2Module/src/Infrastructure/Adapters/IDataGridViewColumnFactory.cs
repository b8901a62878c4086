/*
 * Creates the name, value and variable columns of a WinForms DataGridView, passing the relay
 * context adapter only to the variable column.
 */
using System.Windows.Forms;
using ElreVio.ContainersVer2Module.ApplicationLayer;

namespace ElreVio.ContainersVer2Module.Infrastructure.Adapters
{
    public interface IDataGridViewColumnFactory
    {
        DataGridViewColumn CreateNameColumn();
        DataGridViewColumn CreateValueColumn();
        DataGridViewColumn CreateVariableColumn(IProgramRelayContextAdapter programRelayContextAdapter);
    }
}
