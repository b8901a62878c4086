/*
 * Turns a bar control's stored settings into a read-only simulation display. The constructor reads
 * the value range, fill color and orientation from the control model once. After that, each update
 * for the bound value variable sets Value, which tells the view to redraw.
 */
using ElreVio.LibraryGraphDisplay.Classes;
using ElreVio.LibraryGraphDisplay.Editors.Graphic;
using ElreVio.LibraryGraphDisplay.Enums;
using ElreVio.LibraryGraphDisplay.GraphicStyles;
using System;
using System.Windows.Controls;
using System.Windows.Media;

namespace ElreVio.LibraryGraphDisplay.Simulation.Controls
{
    public class BarSimulationViewModel : VariableBindedControlSimulationViewModel
    {
        private float _value;

        public BarSimulationViewModel(VisualControlModel control, IReadOnlyThemeManager themeManager, ISimulationService simulationService): base(control, themeManager, simulationService)
        {
            var minValueProperty = control.GetProperty("MinValue");
            // A missing MinValue property, or one whose Value is null, gives 0; a missing MaxValue
            // likewise gives 100.
            Minimum = Convert.ToSingle(minValueProperty?.Value ?? 0.0f);

            var maxValueProperty = control.GetProperty("MaxValue");
            Maximum = Convert.ToSingle(maxValueProperty?.Value ?? 100.0f);

            var colorProperty = control.GetProperty("Color");
            // Only a BasicControlColorStyles value replaces the theme's active color set by the
            // base constructor; any other value keeps that color.
            ActiveColor = colorProperty?.Value is BasicControlColorStyles basicControlColorStyles
                ? basicControlColorStyles.ToColor()
                : ActiveColor;

            // A control taller than it is wide gets a vertical bar, e.g. 20 by 100; a square or
            // wider control is horizontal.
            Orientation = Width < Height ? Orientation.Vertical : Orientation.Horizontal;
        }

        public float Value
        {
            get => _value;
            set
            {
                _value = value;
                RaisePropertyChanged();
            }
        }

        public float Minimum { get; }

        public float Maximum { get; }

        public Orientation Orientation { get; }

        internal override void UpdateValue(Guid variable, object value)
        {
            // The base call comes first so the visibility variable is handled on every update.
            base.UpdateValue(variable, value);
            if (variable == _valueVariable)
                Value = Convert.ToSingle(value);
        }
    }
}
