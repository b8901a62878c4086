/*
 * A ContentControl that shows or hides a set of adorners chosen by type. When IsDecoratorsVisible
 * turns true, it creates one adorner per entry in DecoratorTypes through AdornerFactory and adds
 * them to the control's adorner layer. When it turns false, it removes them. The private _adorners
 * list is the state both paths share, and the add path empties it first, so running the add path
 * again replaces the adorners instead of stacking them. If the control has no adorner layer yet,
 * adding waits for the Loaded event and retries once if the property is still true.
 */
namespace ElreVio.LibraryGraphDisplay.Controls
{
    using Adorners;
    using Factories;
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;

    public class DecoratedControl : ContentControl
    {
        /// <summary>
        /// Defaults to false. The callback runs only when the value actually changes, so setting
        /// true twice adds adorners once.
        /// </summary>
        public static readonly DependencyProperty IsDecoratorsVisibleProperty =
            DependencyProperty.Register(nameof(IsDecoratorsVisible), 
                                        typeof(bool), 
                                        typeof(DecoratedControl),
                                        new FrameworkPropertyMetadata(false, IsDecoratorsVisiblePropertyCallback));

        /// <summary>
        /// Has no default value. It is enumerated when adorners are added, so it must hold a
        /// non-null sequence before IsDecoratorsVisible becomes true.
        /// </summary>
        public static readonly DependencyProperty DecoratorTypesProperty =
            DependencyProperty.Register(nameof(DecoratorTypes),
                                        typeof(IEnumerable<Type>),
                                        typeof(DecoratedControl),
                                        new FrameworkPropertyMetadata());

        public bool IsDecoratorsVisible
        {
            get => (bool) GetValue(IsDecoratorsVisibleProperty);
            set => SetValue(IsDecoratorsVisibleProperty, value);
        }

        private static void IsDecoratorsVisiblePropertyCallback(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e)
        {
            // Ignores any other DependencyObject the callback is invoked for.
            if (dependencyObject is not DecoratedControl control) return;

            if ((bool)e.NewValue)
            {
                AddDornersOnElement(control);
            }
            else
            {
                ClearAdornersFromElement(control);
            }
        }

        private static void AddDornersOnElement(DecoratedControl decoratedElement)
        {
            var adornerLayer = AdornerLayer.GetAdornerLayer(decoratedElement);
            // GetAdornerLayer returns null when no AdornerDecorator is found above the control,
            // for example before it is placed in the visual tree.
            if (adornerLayer == null)
            {
                // Try again once the control has been loaded into the visual tree.
                decoratedElement.Loaded -= decoratedElement.OnLoadedAddAdorners;
                // The unsubscribe before this line keeps the handler attached at most once if
                // visibility is toggled repeatedly before loading.
                decoratedElement.Loaded += decoratedElement.OnLoadedAddAdorners;
                return;
            }

            // Removes any adorners left from an earlier add so the new set replaces them; any
            // exception here is swallowed.
            try
            {
                foreach (var adorner in decoratedElement._adorners)
                {
                    adornerLayer.Remove(adorner);
                }

                decoratedElement._adorners.Clear();
            }
            catch (Exception)
            { }

            // Adorners are built in DecoratorTypes order, and each one receives this control as
            // the adorned element.
            foreach (var type in decoratedElement.DecoratorTypes)
            {
                decoratedElement._adorners.Add(AdornerFactory.CreateAdorner(type, decoratedElement));
            }

            foreach (var adorner in decoratedElement._adorners)
            {
                // Each add is guarded on its own, so one failing adorner does not stop the rest. A
                // failed adorner still stays in _adorners.
                try
                {
                    adornerLayer.Add(adorner);
                }
                catch (Exception)
                { }
            }
        }

        private void OnLoadedAddAdorners(object sender, RoutedEventArgs e)
        {
            // Detaches right away so the handler serves a single Loaded event. It re-checks the
            // property because it may have turned false before the control loaded.
            Loaded -= OnLoadedAddAdorners;
            if (IsDecoratorsVisible)
            {
                AddDornersOnElement(this);
            }
        }

        private static void ClearAdornersFromElement(DecoratedControl decoratedElement)
        {
            // The layer may be null here. In that case removal is skipped, but the list is still
            // cleared.
            var adornerLayer = AdornerLayer.GetAdornerLayer(decoratedElement);

            try
            {
                foreach (var adorner in decoratedElement._adorners)
                {
                    adornerLayer?.Remove(adorner);
                }

                decoratedElement._adorners.Clear();
            }
            catch (Exception)
            { }
        }

        public IEnumerable<Type> DecoratorTypes
        {
            get => (IEnumerable<Type>)GetValue(DecoratorTypesProperty);
            set => SetValue(DecoratorTypesProperty, value);
        }

        /// <summary>
        /// Adorners created for this control, filled by the add path and emptied by both paths.
        /// </summary>
        private readonly List<Adorner> _adorners = new List<Adorner>();
    }
}
