/*
 * Mirrors an IObservableRangeCollection into a ListBox's own Items collection instead of binding
 * ListBox.ItemsSource. When the ItemsSource property changes, the callback removes the stored
 * handler from the old collection and subscribes a new local handler to the new one. It then
 * copies the new collection's current items into the list box. After that, Add, Remove and Reset
 * notifications are replayed onto ListBox.Items, and other actions leave it unchanged.
 */
using System.Collections;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;

namespace ElreVio.LibraryGraphDisplay.WpfExtensions
{
    public class ListBoxObservableRangeSource : Behavior<ListBox>
    {
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register("ItemsSource", typeof(IObservableRangeCollection), typeof(ListBoxObservableRangeSource), new FrameworkPropertyMetadata(default(IObservableRangeCollection), FrameworkPropertyMetadataOptions.None, new PropertyChangedCallback(ItemsSourceChanged)));

        /// <summary>
        /// Holds the exact delegate that was subscribed, so that same delegate can be removed from
        /// the collection when ItemsSource moves elsewhere.
        /// </summary>
        private NotifyCollectionChangedEventHandler _collectionChangedHandler;

        public IObservableRangeCollection ItemsSource
        {
            get { return (IObservableRangeCollection)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        private static void ItemsSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ListBoxObservableRangeSource behavior = (ListBoxObservableRangeSource)d;
            // Unsubscribes before the field is overwritten, because afterwards the old delegate
            // could no longer be reached.
            if (e.OldValue is INotifyCollectionChanged oldNotifier) oldNotifier.CollectionChanged -= behavior._collectionChangedHandler;
            behavior._collectionChangedHandler = OnItemsSourceCollectionChanged;
            if (e.NewValue is INotifyCollectionChanged newNotifier) newNotifier.CollectionChanged += behavior._collectionChangedHandler;

            void OnItemsSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
            {
                ListBox listBox = ((ListBoxObservableRangeSource)d).AssociatedObject;

                switch (e.Action)
                {
                    case NotifyCollectionChangedAction.Add:
                        IList newItems = e.NewItems ?? new object[0];
                        for (int i = 0; i < newItems.Count; i++)
                        {
                            object newItem = newItems[i];
                            // Inserts at NewStartingIndex plus the offset so a range add keeps
                            // source order: items A and B added at index 3 land at positions 3 and
                            // 4.
                            listBox.Items.Insert(e.NewStartingIndex + i, newItem);
                        }

                        break;

                    case NotifyCollectionChangedAction.Remove:
                        // Removes by value rather than by index, so with duplicate items the first
                        // equal entry in the list box is the one removed.
                        foreach (object item in e.OldItems ?? new object[0]) listBox.Items.Remove(item);

                        break;

                    case NotifyCollectionChangedAction.Reset:
                        listBox.Items.Clear();

                        break;
                }
            }

            // Copies the existing contents once, and later changes arrive only through the
            // handler. A source that is not an IList adds nothing here.
            foreach (object item in (e.NewValue as IList) ?? new object[0]) ((ListBoxObservableRangeSource)d).AssociatedObject.Items.Add(item);
        }
    }
}
