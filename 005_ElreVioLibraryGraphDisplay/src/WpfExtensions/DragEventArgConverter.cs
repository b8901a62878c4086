/*
 * Adapts WPF DragEventArgs for an MVVM Light event-to-command binding. The converter wraps the
 * event in a DragDataFromEvent whose Effects and SetHandled forward through closures to the
 * original event args, so a view model can set drop effects and mark the event handled without
 * holding the args.
 */
using System;
using System.Windows;
using GalaSoft.MvvmLight.Command;

namespace ElreVio.LibraryGraphDisplay.WpfExtensions {
    public class DragEventArgsConverter : IEventArgsConverter {
        public object Convert(object value, object parameter) {
            // Anything other than DragEventArgs, including null, throws ArgumentException.
            var dragEvent = value as DragEventArgs ?? throw new ArgumentException(nameof(value));

            return new DragDataFromEvent(dragEvent.Data,
                ef => dragEvent.Effects = ef,
                () => dragEvent.Effects,
                b => dragEvent.Handled = b);
        }
    }

    public class DragDataFromEvent {
        readonly Action<DragDropEffects> _updateEffectsAction;
        readonly Func<DragDropEffects> _currentEffects;
        readonly Action<bool> _updateHandled;

        public DragDataFromEvent(IDataObject data, Action<DragDropEffects> updateEffectsAction, Func<DragDropEffects> currentEffects, Action<bool> updateHandled) {
            Data = data;
            _updateEffectsAction = updateEffectsAction;
            _currentEffects = currentEffects;
            _updateHandled = updateHandled;
        }

        public IDataObject Data { get; }
        public DragDropKeyStates KeyState { get; }
        /// <summary>
        /// Reads and writes go straight to the live event args through the closures, so this object
        /// keeps no copy of the effects.
        /// </summary>
        public DragDropEffects Effects {
            get {
                return _currentEffects();
            }
            set {
                _updateEffectsAction(value);
            }
        }        
        public void SetHandled(bool value) => _updateHandled(value);
    }
}
