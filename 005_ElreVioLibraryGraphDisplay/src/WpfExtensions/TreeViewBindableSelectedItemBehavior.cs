/*
 * Gives a TreeView a bindable SelectedItem by syncing it in both directions. When the tree's
 * selection changes, the behavior copies the new item into its SelectedItem property. When
 * SelectedItem is set from outside, the callback finds the matching TreeViewItem and marks it
 * selected. The container lookup goes through TreeViewHelper, which searches the tree's item
 * container generators depth first.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;

namespace ElreVio.LibraryGraphDisplay.WpfExtensions
{
    public class TreeViewBindableSelectedItemBehavior : Behavior<TreeView>
    {
        public static readonly DependencyProperty SelectedItemProperty =
            DependencyProperty.Register("SelectedItem", typeof(object), typeof(TreeViewBindableSelectedItemBehavior),
                new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnSelectedItemChanged)));

        public object SelectedItem
        {
            get { return GetValue(SelectedItemProperty); }
            set { SetValue(SelectedItemProperty, value); }
        }

        private static void OnSelectedItemChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            // A TreeViewItem value is selected directly. Any other value is treated as a data item
            // whose container has to be searched for.
            if (e.NewValue is TreeViewItem tvi)
                tvi.SetValue(TreeViewItem.IsSelectedProperty, true);
            else if (sender is TreeViewBindableSelectedItemBehavior tvbsib && tvbsib.AssociatedObject != null)
            {
                // Setting IsSelected raises the tree's SelectedItemChanged, which writes the same
                // value back to SelectedItem. Because the value has not changed, this callback
                // does not fire again.
                TreeViewItem itemContainer = TreeViewHelper.ContainerFromItemRecursive(tvbsib.AssociatedObject.ItemContainerGenerator, e.NewValue);
                // Without a generated container the current selection is left as it is.
                if (itemContainer is null)
                {
                    return;
                }

                itemContainer.SetValue(TreeViewItem.IsSelectedProperty, true);
            }
        }

        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.SelectedItemChanged += OnTreeViewSelectedItemChanged;
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();
            if (AssociatedObject != null)
                AssociatedObject.SelectedItemChanged -= OnTreeViewSelectedItemChanged;
        }

        void OnTreeViewSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // Stores whatever the TreeView reports as selected, which is either the data item or
            // the TreeViewItem itself.
            SelectedItem = e.NewValue;
        }
    }

    static class TreeViewHelper
    {
        /// <summary>
        /// Checks the generator's own containers first. Then, for each item that has a container,
        /// it recurses into that container's generator and returns the first match. Only containers
        /// the generators have already created can be found.
        /// </summary>
        public static TreeViewItem ContainerFromItemRecursive(ItemContainerGenerator root, object item)
        {
            if (root is null)
            {
                return null;
            }

            // 何も取れなければ自分以下のGene(再帰的)に対してFromItemを行う
            var treeViewItem =
                root.ContainerFromItem(item) as TreeViewItem;
            if (treeViewItem is not null)
            {
                return treeViewItem;
            }

            // 取得できなかったらなにもしない
            var info = typeof(ItemContainerGenerator).GetProperty("Items", BindingFlags.Public | BindingFlags.Instance);
            if (info is null)
            {
                return null;
            }

            var rootItemsSource =
                info.GetValue(root, null) as IEnumerable<object> ?? Enumerable.Empty<object>();
            foreach (var subObj in rootItemsSource)
            {
                treeViewItem =
                    root.ContainerFromItem(subObj) as TreeViewItem;
                if (treeViewItem is not null)
                {
                    var resultContainer = ContainerFromItemRecursive(treeViewItem?.ItemContainerGenerator, item);
                    if (resultContainer is not null)
                    {
                        return resultContainer;
                    }
                }
            }

            return null;
        }
    }
}
