/*
 * Base for controls tied to a variable. The constructor requires a "Variable" property
 * implementing IVariableProperty, throwing ArgumentNullException otherwise, and keeps the first
 * variable id, or Guid.Empty if there is none. A true "ReadOnly" property disables the control and
 * switches the background and border to the theme's read-only colour; a missing one leaves the
 * control enabled.
 */
using ElreVio.GraphicInterfaces;
using ElreVio.LibraryGraphDisplay.Editors.Graphic;
using ElreVio.LibraryGraphDisplay.GraphicStyles;
using System;
using System.Linq;
using System.Windows.Media;

namespace ElreVio.LibraryGraphDisplay.Simulation.Controls
{
    public abstract class VariableBindedControlSimulationViewModel : ControlSimulationViewModel
    {
        protected readonly Guid _valueVariable;

        protected VariableBindedControlSimulationViewModel(VisualControlModel control, IReadOnlyThemeManager themeManager, ISimulationService simulationService)
            : base(control, themeManager, simulationService)
        {
            var variableProperty = (object)control.GetProperty("Variable") as IVariableProperty ?? throw new ArgumentNullException("Variable");
            _valueVariable = variableProperty.VariablesIds.FirstOrDefault();

            var readOnlyProperty = control?.GetProperty("ReadOnly");
            IsEnabled = readOnlyProperty == null || !Convert.ToBoolean(readOnlyProperty.Value);
        }

        public bool IsEnabled { get; }

        public override Color BackgroundColor => IsEnabled ? _themeManager.CurrentTheme.ControlBackgroundColor : _themeManager.CurrentTheme.ControlBackgroundReadonlyColor;

        public override Color BorderColor => IsEnabled ? _themeManager.CurrentTheme.ControlBorderColor : _themeManager.CurrentTheme.ControlBackgroundReadonlyColor;
    }
}
