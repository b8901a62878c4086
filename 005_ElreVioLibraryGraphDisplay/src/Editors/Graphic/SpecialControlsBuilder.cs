using System.Collections.Generic;
using System.Linq;
using ElreVio.LibraryGraphDisplay.Factories;
using ElreVio.LibraryGraphDisplay.Models;

namespace ElreVio.LibraryGraphDisplay.Editors.Graphic
{
    /// <summary>
    /// Makes a device button's help label: the catalogue's label with the text, named after the button, at
    /// the bottom of the screen.
    /// </summary>
    internal sealed class SpecialControlsBuilder : ISpecialViusalControlsBuilder
    {
        private readonly IEnumerable<VisualElementFactory> _factories;
        private readonly IDisplayDescriptor _descriptor;
        private readonly string _displayType;

        public SpecialControlsBuilder(IEnumerable<VisualElementFactory> factories, IDisplayDescriptor descriptor, string displayType)
        {
            _factories = factories;
            _descriptor = descriptor;
            _displayType = displayType;
        }

        public VisualControlModel CreateDeviceButtonHelpLabel(string text, string buttonTitle, float screenHeight)
        {
            // Single throws unless exactly one factory makes labels.
            var label = (VisualControlModel)_factories.Single(f => f.TypeNameElement == typeof(LabelModel).FullName).CreateElement(_displayType);
            label.GetProperty("Text").Value = text;
            label.UserName = buttonTitle;
            // The label spans the whole display width.
            label.Width = _descriptor.Width;
            // The label's bottom sits on the screen's bottom: a screen 240 high and a label 20
            // high give Y 220.
            label.CoordinateY = screenHeight - label.Height;
            return label;
        }
    }
}
