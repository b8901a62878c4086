/*
 * Swallows the Delete key when the selection covers every item of a DataGrid whose ItemsSource is
 * an ICollection, so the Delete key cannot remove all rows at once.
 */
namespace ElreVio.LibraryGraphDisplay.WpfExtensions;

using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interactivity;

public class DataGridLastRowDeletionCancellationBehavior : Behavior<DataGrid>
{
    protected override void OnAttached()
    {
        base.OnAttached();
        AssociatedObject.PreviewKeyDown += OnDeleteKeyAbortLastRowDeletion;
    }

    protected override void OnDetaching()
    {
        AssociatedObject.PreviewKeyDown -= OnDeleteKeyAbortLastRowDeletion;
        base.OnDetaching();
    }

    private void OnDeleteKeyAbortLastRowDeletion(object sender, KeyEventArgs e)
    {
        if (e.Key == Key.Delete)
        {
            if (AssociatedObject.ItemsSource is ICollection collection)
            {                
                // Selected cells are mapped to their row items and deduplicated, so a row with
                // three selected cells counts once; with 4 items and all 4 rows selected, the key
                // is cancelled.
                if (collection.Count == GetRealSelectedItems().Count())
                {
                    e.Handled = true;
                }
            }            
        }
    }

    private IEnumerable<object> GetRealSelectedItems() =>
        AssociatedObject.SelectedCells.Select(c => c.Item).Distinct();
}
