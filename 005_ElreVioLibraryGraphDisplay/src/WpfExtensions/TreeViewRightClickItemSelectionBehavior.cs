using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace ElreVio.LibraryGraphDisplay.WpfExtensions
{
    /// <summary>
    /// Selects TreeViewItem when sees RMB is pushed
    /// </summary>
    public class TreeViewRightClickItemSelectionBehavior : System.Windows.Interactivity.Behavior<TreeView>
    {
        #region Behavior_boilerplate

        protected override void OnAttached()
        {
            base.OnAttached();
            // Uses the preview (tunnelling) event so the item is selected before any context menu
            // opens and before the tree handles the click itself.
            AssociatedObject.PreviewMouseRightButtonDown += OnControlPreviewMouseRightButtonDown;
        }

        void OnControlPreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The original source is usually an inner visual of the item, such as the text block,
            // so the search climbs to the enclosing TreeViewItem.
            TreeViewItem treeViewItem = VisualUpwardSearch(e.OriginalSource as DependencyObject);

            if (treeViewItem != null)
            {
                treeViewItem.IsSelected = true;
                // Marked handled only when an item was hit; clicks on empty tree space pass
                // through unchanged.
                e.Handled = true;
            }
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();
            AssociatedObject.PreviewMouseRightButtonDown -= OnControlPreviewMouseRightButtonDown;
        }

        #endregion // Behavior_boilerplate

        /// <summary>Search upwards for the object that is of type TreeViewItem.</summary>
        /// <param name="source">
        /// The DependencyObject to start from. Normally the object that was clicked.
        /// </param>
        /// <returns>The found parent or null.</returns>
        private static TreeViewItem VisualUpwardSearch(DependencyObject source)
        {
            // Stops at the first TreeViewItem found, so for nested items the innermost one under
            // the cursor is selected.
            while (source != null && !(source is TreeViewItem))
                source = VisualTreeHelper.GetParent(source);

            return source as TreeViewItem;
        }
    }
}
