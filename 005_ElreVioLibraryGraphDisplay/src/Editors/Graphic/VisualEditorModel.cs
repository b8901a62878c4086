using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using ElreVio.GraphicInterfaces;

namespace ElreVio.LibraryGraphDisplay.Editors.Graphic
{
    /// <summary>
    /// A screen of the graphic display: its size, and the help labels of the device's buttons.
    /// </summary>
    public class VisualEditorModel : ScreenModel
    {
        private readonly ISpecialViusalControlsBuilder _builder;

        public VisualEditorModel(string title, float width, float height, IEnumerable<IDeviceButton> deviceButtons, ISpecialViusalControlsBuilder builder)
            : base(title, deviceButtons)
        {
            Width = width;
            Height = height;
            _builder = builder;
        }

        public float Width { get; }

        public float Height { get; }

        public VisualControlModel CreateDeviceButtonHelpLabel(string text, string buttonTitle) => _builder.CreateDeviceButtonHelpLabel(text, buttonTitle, Height);

        /// <summary>
        /// Moves the controls to the index among the others (0 the bottom), keeping their order.
        /// </summary>
        public void MoveVisualControls(IEnumerable<VisualControlModel> controls, int index)
        {
            var moved = controls.Cast<IControl>().ToList();
            var rest = _controls.Except(moved).ToList();
            rest.InsertRange(Math.Min(Math.Max(index, 0), rest.Count), moved);
            _controls = rest;
            RaiseControlsChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }
    }
}
