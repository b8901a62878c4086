using System.Collections.Generic;
using System.Linq;
using ElreVio.GraphicInterfaces;
using ElreVio.LibraryGraphDisplay.Editors.Graphic.DeviceButtons;
using ElreVio.LibraryGraphDisplay.EditrosConfigurations;
using ElreVio.LibraryGraphDisplay.ExternalVariables;

namespace ElreVio.LibraryGraphDisplay.Editors.Graphic
{
    /// <summary>
    /// Makes the graphic display's screens: the display's size and a model of each of the device's buttons.
    /// </summary>
    internal sealed class VisualScreenEditorModelFactory : ScreenEditorModelFactory
    {
        private readonly IDisplayDescriptor _descriptor;
        private readonly GraphicScreenEditorConfiguration _configuration;
        private readonly ISpecialViusalControlsBuilder _builder;

        public VisualScreenEditorModelFactory(IDisplayDescriptor descriptor, IHost host, IVariablesReferencesManager referencesManager,
            GraphicScreenEditorConfiguration configuration, ISpecialViusalControlsBuilder builder) : base(referencesManager)
        {
            _descriptor = descriptor;
            _configuration = configuration;
            _builder = builder;
        }

        public override IGraphicScreen CreateScreenModel(string title, IEnumerable<IControl> controls)
        {
            // Select is lazy and ScreenModel copies it once, so each screen gets its own button
            // models.
            var buttons = _configuration.DeviceButtons.Select(b => new DeviceButtonModel(b));
            // Null controls give an empty screen.
            return new VisualEditorModel(title, _descriptor.Width, _descriptor.Height, buttons, _builder)
            {
                ControlElements = controls ?? Enumerable.Empty<IControl>(),
            };
        }

        /// <summary>
        /// Screens made here are for the low-resources graphic display.
        /// </summary>
        public override string DisplayType() => DisplayTypes.GraphicDisplayLowResources;
    }
}
