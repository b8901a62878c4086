/*
 * Keeps a ListBox selection and a bindable IObservableRangeCollection in sync in both directions.
 * Changes to the collection are replayed onto the ListBox SelectedItems, and ListBox selection
 * changes are pushed into the collection as range removals and additions. Each direction
 * unsubscribes from the other side's change event while it writes and resubscribes afterwards, so
 * an update does not echo back. The handler field holds the collection subscription so it can be
 * detached when the bound collection is replaced, and during those writes.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;

namespace ElreVio.LibraryGraphDisplay.WpfExtensions
{
    public class ListBoxMultipleSelectionAttached :
            Behavior<ListBox> {
        public static readonly DependencyProperty SelectedItemsProperty =
            DependencyProperty.Register("SelectedItems", typeof(IObservableRangeCollection), typeof(ListBoxMultipleSelectionAttached),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnSelectedItemsChanged));

        /// <summary>
        /// The same delegate instance is needed to subscribe and unsubscribe, so it is stored here.
        /// </summary>
        NotifyCollectionChangedEventHandler _collectionChangedHandler;
        public IObservableRangeCollection SelectedItems {
            get { return (IObservableRangeCollection)GetValue(SelectedItemsProperty); }
            set { SetValue(SelectedItemsProperty, value); }
        }

        private static void OnSelectedItemsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            ListBoxMultipleSelectionAttached selection = (ListBoxMultipleSelectionAttached)d;

            if(e.OldValue is INotifyCollectionChanged oldValue) {
                oldValue.CollectionChanged -= selection._collectionChangedHandler;
            }

            // The old collection is detached with the previous handler before a fresh handler is
            // created for the new value.
            selection._collectionChangedHandler = (s, args) => OnItemsSourceChanged(selection, args);

            if(e.NewValue is INotifyCollectionChanged newValue) {
                newValue.CollectionChanged += selection._collectionChangedHandler;
            }
        }


        protected override void OnAttached() {
            base.OnAttached();
            this.AssociatedObject.SelectionChanged += OnListBoxSelectionChanged;
        }

        protected override void OnDetaching() {
            base.OnDetaching();

            if(AssociatedObject != null) {
                this.AssociatedObject.SelectionChanged -= OnListBoxSelectionChanged;
            }

        }

        /// <summary>
        /// Removed items are deselected before added ones are selected.
        /// </summary>
        private static void OnItemsSourceChanged(ListBoxMultipleSelectionAttached selection, NotifyCollectionChangedEventArgs args) {
            selection.AssociatedObject.SelectionChanged -= selection.OnListBoxSelectionChanged;

            if(args.OldItems != null) {
                foreach(var removedItem in args.OldItems) {
                    selection.AssociatedObject.SelectedItems.Remove(removedItem);
                }
            }
            if(args.NewItems != null) {
                foreach(var addedItem in args.NewItems) {
                    selection.AssociatedObject.SelectedItems.Add(addedItem);
                }
            }

            // Reset carries no item lists, so the whole ListBox selection is cleared.
            if(args.Action == NotifyCollectionChangedAction.Reset) {
                selection.AssociatedObject.SelectedItems.Clear();
            }

            selection.AssociatedObject.SelectionChanged += selection.OnListBoxSelectionChanged;
        }

        private void OnListBoxSelectionChanged(object sender, SelectionChangedEventArgs e) {
            // Removed items are passed with the Reset action and added ones with the Add action.
            var selectedItems = (IObservableRangeCollection)GetValue(SelectedItemsProperty);

            selectedItems.CollectionChanged -= _collectionChangedHandler;
            if(e.RemovedItems != null) {
                selectedItems.RemoveRange(e.RemovedItems, NotifyCollectionChangedAction.Reset);
            }
            if(e.AddedItems != null) {
                selectedItems.AddRange(e.AddedItems, NotifyCollectionChangedAction.Add);
            }
            selectedItems.CollectionChanged += _collectionChangedHandler;
        }
    }
}
