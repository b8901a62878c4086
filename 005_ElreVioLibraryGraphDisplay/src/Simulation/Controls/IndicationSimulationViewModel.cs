/*
 * Simulates an indicator lamp: a boolean bound variable switches its active color between the
 * configured on color and gray.
 */
using System;
using ElreVio.LibraryGraphDisplay.Classes;
using ElreVio.LibraryGraphDisplay.Editors.Graphic;
using ElreVio.LibraryGraphDisplay.Enums;
using ElreVio.LibraryGraphDisplay.GraphicStyles;
using System.Windows.Media;

namespace ElreVio.LibraryGraphDisplay.Simulation.Controls
{
    public class IndicationSimulationViewModel : VariableBindedControlSimulationViewModel
    {
        private readonly Color _turnedOnColor;
        private readonly Color _turnedOffColor = Colors.Gray;

        public IndicationSimulationViewModel(VisualControlModel control, IReadOnlyThemeManager themeManager, ISimulationService simulationService): base(control, themeManager, simulationService)
        {
            var colorProperty = control.GetProperty("Color");
            // A BasicControlColorStyles value sets the on color; otherwise the theme's active
            // color from the base constructor is kept.
            ActiveColor = colorProperty?.Value is BasicControlColorStyles basicControlColorStyles
                ? basicControlColorStyles.ToColor()
                : ActiveColor;
            _turnedOnColor = ActiveColor;
        }

        internal override void UpdateValue(Guid variable, object value)
        {
            base.UpdateValue(variable, value);
            if (variable != _valueVariable)
                return;

            // Any value Convert.ToBoolean accepts works, e.g. 0 turns the lamp gray and any other
            // number turns it on.
            var converted = Convert.ToBoolean(value);
            ActiveColor = converted ? _turnedOnColor : _turnedOffColor;
        }
    }
}
