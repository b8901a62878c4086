using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using ElreVio.GraphicInterfaces;
using ElreVio.LibraryGraphDisplay.Classes;
using ElreVio.LibraryGraphDisplay.ScreensTransitions;
using ElreVio.LibraryGraphDisplay.Tree;
using ElreVio.LibraryGraphDisplay.UndoRedo;
using GalaSoft.MvvmLight.Ioc;

namespace ElreVio.LibraryGraphDisplay.Editors
{
    /// <summary>
    /// A screen: its controls (in z-order, the topmost last), the device's buttons, and its transitions
    /// and full name as the visualization holds them. Controls added or deleted tell the references manager
    /// of their variables; every change of the controls is raised as ControlsChanged.
    /// </summary>
    public abstract class ScreenModel : IGraphicScreen, IControlHost
    {
        /// <summary>
        /// Z-order: index 0 is the bottom control, the last one is the topmost.
        /// </summary>
        protected List<IControl> _controls = new List<IControl>();

        protected ScreenModel(string title, IEnumerable<IDeviceButton> deviceButtons)
        {
            Title = title;
            DeviceButtons = deviceButtons.ToList();
        }

        public event NotifyCollectionChangedEventHandler ControlsChanged;

        /// <summary>
        /// A new Id for each instance.
        /// </summary>
        public Guid Id { get; } = Guid.NewGuid();

        public string Title { get; set; }

        /// <summary>
        /// Throws InvalidOperationException while the screen is not in the visualization.
        /// </summary>
        public string FullName => SimpleIoc.Default.GetInstance<IScreensFullNameToIdMapService>().GetScreenNameById(Id);

        public IEnumerable<IControl> ControlElements
        {
            get => _controls;
            set
            {
                // Replacing the list sends no references, unlike adding and deleting; only a Reset
                // is raised.
                _controls = value.ToList();
                RaiseControlsChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            }
        }

        public IEnumerable<IDeviceButton> DeviceButtons { get; }

        /// <summary>
        /// Controls first, then the device buttons.
        /// </summary>
        public IEnumerable<IControl> InteractiveElements => _controls.Concat(DeviceButtons);

        public IEnumerable<ITransition> Transitions => SimpleIoc.Default.GetInstance<IReadOnlyTransitionRepository>().GetTransitionsForScreen(this);

        public IEnumerable<IElementProperty> Properties => Enumerable.Empty<IElementProperty>();

        public void AddControl(IControl control) => AddControls(control.ToEnumerable());

        public void AddControls(IEnumerable<IControl> controls)
        {
            var added = controls.ToList();
            _controls.AddRange(added);
            Changed(NotifyCollectionChangedAction.Add, added);
        }

        public void InsertControls(IEnumerable<ControlToIndex> controls)
        {
            // Inserted in ascending index so each index applies to the list as it grows.
            // Out-of-range indexes go to the ends: indexes 5 and 1 into 3 controls put one at 1,
            // then the other at 4.
            var inserted = controls.OrderBy(c => c.Index).ToList();
            inserted.ForEach(c => _controls.Insert(Math.Min(Math.Max(c.Index, 0), _controls.Count), c.Control));
            Changed(NotifyCollectionChangedAction.Add, inserted.Select(c => c.Control).ToList());
        }

        public void DeleteControls(IEnumerable<IControl> controls)
        {
            // Controls not on the screen are skipped, so they send no removal.
            var deleted = controls.Where(_controls.Contains).ToList();
            deleted.ForEach(c => _controls.Remove(c));
            Changed(NotifyCollectionChangedAction.Remove, deleted);
        }

        protected void RaiseControlsChanged(NotifyCollectionChangedEventArgs e) => ControlsChanged?.Invoke(this, e);

        private void Changed(NotifyCollectionChangedAction action, List<IControl> controls)
        {
            // An empty change raises nothing.
            if (controls.Count == 0)
                return;
            // Only ControlModel instances send their references.
            controls.OfType<ControlModel>().ForEach(c => c.SendReferences(action == NotifyCollectionChangedAction.Add));
            RaiseControlsChanged(new NotifyCollectionChangedEventArgs(action, controls));
        }
    }
}
