// Stand-in for the GongSolutions.Wpf.DragDrop library (not on NuGet here): the attached properties that drag
// an items control's items (the selected ones, or the one under the mouse) and hand drops to an IDropTarget.
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace GongSolutions.Wpf.DragDrop
{
    public static class DragDrop
    {
        private const string Format = "GongSolutions.Wpf.DragDrop";

        public static readonly DependencyProperty IsDragSourceProperty = DependencyProperty.RegisterAttached(
            "IsDragSource", typeof(bool), typeof(DragDrop), new PropertyMetadata(false, OnIsDragSourceChanged));

        public static readonly DependencyProperty IsDropTargetProperty = DependencyProperty.RegisterAttached(
            "IsDropTarget", typeof(bool), typeof(DragDrop), new PropertyMetadata(false, OnIsDropTargetChanged));

        public static readonly DependencyProperty DropHandlerProperty = DependencyProperty.RegisterAttached(
            "DropHandler", typeof(IDropTarget), typeof(DragDrop));

        public static bool GetIsDragSource(DependencyObject o) => (bool)o.GetValue(IsDragSourceProperty);
        public static void SetIsDragSource(DependencyObject o, bool value) => o.SetValue(IsDragSourceProperty, value);
        public static bool GetIsDropTarget(DependencyObject o) => (bool)o.GetValue(IsDropTargetProperty);
        public static void SetIsDropTarget(DependencyObject o, bool value) => o.SetValue(IsDropTargetProperty, value);
        public static IDropTarget GetDropHandler(DependencyObject o) => (IDropTarget)o.GetValue(DropHandlerProperty);
        public static void SetDropHandler(DependencyObject o, IDropTarget value) => o.SetValue(DropHandlerProperty, value);

        private static void OnIsDragSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Setting false never detaches the handler here; the library unsubscribes.
            if (d is ItemsControl items && (bool)e.NewValue)
                items.PreviewMouseMove += (s, a) =>
                {
                    var item = ItemUnder(items, a.OriginalSource as DependencyObject);
                    // Here a drag starts on any move with the button down; the library waits until
                    // the system drag distance is passed.
                    if (a.LeftButton != System.Windows.Input.MouseButtonState.Pressed || item == null)
                        return;
                    var selected = (items as MultiSelector)?.SelectedItems ?? (items as ListBox)?.SelectedItems;
                    object data = selected != null && selected.Contains(item) ? selected.Cast<object>().ToList() : item;
                    System.Windows.DragDrop.DoDragDrop(items, new DataObject(Format, data), DragDropEffects.Move);
                };
        }

        private static void OnIsDropTargetChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (!(d is ItemsControl items) || !(bool)e.NewValue)
                return;
            items.AllowDrop = true;
            items.DragOver += (s, a) => Handle(items, a, (h, i) => h.DragOver(i));
            items.Drop += (s, a) => Handle(items, a, (h, i) => h.Drop(i));
        }

        private static void Handle(ItemsControl items, DragEventArgs args, System.Action<IDropTarget, IDropInfo> call)
        {
            var handler = GetDropHandler(items);
            if (handler == null || !args.Data.GetDataPresent(Format))
                return;
            var target = ItemUnder(items, args.OriginalSource as DependencyObject);
            var info = new DropInfo(args.Data.GetData(Format), target == null ? items.Items.Count : items.Items.IndexOf(target));
            call(handler, info);
            args.Effects = info.Effects;
            args.Handled = true;
        }

        private static object ItemUnder(ItemsControl items, DependencyObject element)
        {
            var container = element == null ? null : ItemsControl.ContainerFromElement(items, element);
            return container == null ? null : items.ItemContainerGenerator.ItemFromContainer(container);
        }

        private sealed class DropInfo : IDropInfo
        {
            public DropInfo(object data, int insertIndex)
            {
                Data = data;
                InsertIndex = insertIndex;
            }

            public object Data { get; }

            public int InsertIndex { get; }

            public DragDropEffects Effects { get; set; }
        }
    }
}
