using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ElreVio.LibraryGraphDisplay.ControlsProperties.ViewModels;
using ElreVio.LibraryGraphDisplay.Editors.Graphic;
using ElreVio.LibraryGraphDisplay.ExternalVariables;
using ElreVio.LibraryGraphDisplay.Persistency;
using ElreVio.LibraryGraphDisplay.UndoRedo;
using ElreVio.LibraryGraphDisplay.Views;
using GalaSoft.MvvmLight.Command;

namespace ElreVio.LibraryGraphDisplay.Editors.Slot
{
    /// <summary>
    /// The editor of a slot display's screen: a control from the library dropped on a slot takes it, a
    /// selected slot's control is shown in the property grid or deleted.
    /// </summary>
    internal sealed class SlotEditorViewModel : BaseEditorViewModel
    {
        private readonly SlotEditorModel _model;
        private readonly IDropAdapter _dropAdapter;
        /// <summary>
        /// -1 means no slot is selected.
        /// </summary>
        private int _selectedSlot = -1;

        public SlotEditorViewModel(SlotEditorModel model, IDropAdapter dropAdapter, IHost host, IVariablesReferencesManager manager, IPersistencyModelSerializer serializer)
            : base(host, model.Id)
        {
            _model = model;
            _dropAdapter = dropAdapter;
            // Any change of the controls refreshes the slot list.
            _model.ControlsChanged += (s, e) => RaisePropertyChanged(nameof(Slots));
            DropCommand = new RelayCommand<DragEventArgs>(OnDrop);
            // Delete clears the selected slot's control and is enabled only for a slot in range.
            DeleteCommand = new RelayCommand(() => _model.SetSlotControl(SelectedSlot, null), () => _model.Slots.Count > SelectedSlot && SelectedSlot >= 0);
        }

        /// <summary>
        /// Each read makes a new view.
        /// </summary>
        public override ContentControl View => new SlotEditorView { DataContext = this };

        /// <summary>
        /// The right-most edge of the slots, or 0 with none.
        /// </summary>
        public double Width => _model.Slots.Select(s => s.X + s.Width).DefaultIfEmpty(0).Max();

        public double Height => _model.Slots.Select(s => s.Y + s.Height).DefaultIfEmpty(0).Max();

        /// <summary>
        /// Each slot: its index, place and the title of its control.
        /// </summary>
        public IEnumerable<Tuple<int, Rect, string>> Slots
            => _model.Slots.Select((s, i) => Tuple.Create(i, new Rect(s.X, s.Y, s.Width, s.Height), _model.GetSlotControl(i)?.Title ?? string.Empty)).ToList();

        public int SelectedSlot
        {
            get => _selectedSlot;
            set
            {
                // No control selects nothing in the host's grid. A control gets a grid with a new
                // history that does not record, so slot edits cannot be undone.
                _selectedSlot = value;
                var control = value >= 0 ? _model.GetSlotControl(value) : null;
                if (control == null)
                    _host.ElementSelected(Guid.Empty, string.Empty, new object(), _model.Id);
                else
                    _host.ElementSelected(control.Id, control.Title, ProperyGridViewModelFactory.CreateViewModel(control, _host, new ScreenHistoryManager(), false), _model.Id);
            }
        }

        public ICommand DropCommand { get; }

        public ICommand DeleteCommand { get; }

        private void OnDrop(DragEventArgs e)
        {
            // Only a library control dropped on a slot's element counts; other drops are ignored.
            if ((e.OriginalSource as FrameworkElement)?.DataContext is Tuple<int, Rect, string> slot
                && _dropAdapter.UnwrapObjectFromDropData(e.Data) is VisualControlModel control)
            {
                _model.SetSlotControl(slot.Item1, control);
                // The host is told only after a slot took a control.
                _host.NotifyOnVisualizationChanges();
            }
        }
    }
}
