/*
 * Base for every control shown during a simulation. It takes the designed control model, the theme
 * and the simulation service, and exposes position, size, theme colors, font size and visibility
 * to the view. It also gathers the ids of the variables the control is bound to. CreateViewModel
 * picks the concrete view model from the model's type name. Variable changes then arrive through
 * UpdateValue, which derived classes extend after calling this base version so visibility keeps
 * working.
 */
using ElreVio.GraphicInterfaces;
using ElreVio.LibraryGraphDisplay.Editors.Graphic;
using ElreVio.LibraryGraphDisplay.GraphicStyles;
using GalaSoft.MvvmLight;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;

// ReSharper disable InconsistentNaming
namespace ElreVio.LibraryGraphDisplay.Simulation.Controls
{
    public abstract class ControlSimulationViewModel: ViewModelBase
    {
        private bool _isVisible = true;

        private Color _activeColor;

        protected Guid _visibilityVariable;

        protected readonly VisualControlModel _control;

        protected readonly IReadOnlyThemeManager _themeManager;

        protected readonly ISimulationService _simulationService;

        protected ControlSimulationViewModel(VisualControlModel control, IReadOnlyThemeManager themeManager, ISimulationService simulationService)
        {
            _control = control;

            // The properties are copied once, and BindedVariables is a deferred query over that
            // copy: it yields every id of each IVariableProperty and runs again on each
            // enumeration.
            var elementProperties = _control.Properties.ToList();
            BindedVariables = elementProperties.OfType<IVariableProperty>()
                .SelectMany(p => p.VariablesIds);
            // Only the first variable of a Visible property that is an IVariableProperty drives
            // visibility; without one, the id is Guid.Empty.
            _visibilityVariable = (_control.GetProperty("Visible") as IVariableProperty)?.VariablesIds.FirstOrDefault()
                                  ?? Guid.Empty;

            _themeManager = themeManager;
            // This is set before derived constructors run, so they can read it as a default and
            // replace it.
            ActiveColor = _themeManager.CurrentTheme.ControlActiveColor;
            var fontSizeProperty = control.GetProperty("FontSize");
            // A FontSize property overrides the theme default; its value goes through
            // Convert.ToInt32, so a double 12.6 becomes 13.
            FontSize = fontSizeProperty == null
                ? _themeManager.CurrentTheme.DefaultFontSize
                : Convert.ToInt32(fontSizeProperty.Value);

            _simulationService = simulationService;
        }

        public double X => _control.CoordinateX;

        public double Y => _control.CoordinateY;

        public double Width => _control.Width;

        public double Height => _control.Height;

        public IEnumerable<Guid> BindedVariables { get; }

        public bool IsVisible
        {
            get => _isVisible;
            set
            {
                _isVisible = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// These colors are read from the current theme on every get and raise no change
        /// notification.
        /// </summary>
        public virtual Color ForegroundColor => _themeManager.CurrentTheme.ForegroundColor;

        public virtual Color BackgroundColor => _themeManager.CurrentTheme.ControlBackgroundColor;

        public virtual Color BorderColor => _themeManager.CurrentTheme.ControlBorderColor;

        public virtual Color SelectedBorderColor => _themeManager.CurrentTheme.ControlSelectedBorderColor;

        public virtual Color ActiveColor
        {
            get => _activeColor;
            protected set
            {
                _activeColor = value;
                RaisePropertyChanged();
            }
        }

        public int FontSize { get; }

        public virtual Thickness Padding => new Thickness(_themeManager.CurrentTheme.Padding);

        /// <summary>
        /// Maps the model's full type name to its view model; any name outside the eight listed
        /// throws NotSupportedException carrying that name.
        /// </summary>
        public static ControlSimulationViewModel CreateViewModel(VisualControlModel control, IReadOnlyThemeManager themeManager, ISimulationService simulationService)
        {
            switch (control.Name)
            {
                case "ElreVio.LibraryGraphDisplay.Models.LabelModel":
                    return new LabelSimulationViewModel(control, themeManager, simulationService);
                case "ElreVio.LibraryGraphDisplay.Models.DynamicTextModel":
                    return new DynamicTextSimulationViewModel(control, themeManager, simulationService);
                case "ElreVio.LibraryGraphDisplay.Models.IntegerEditorModel":
                    return new IntegerEditorSimulationViewModel(control, themeManager, simulationService);
                case "ElreVio.LibraryGraphDisplay.Models.FloatEditorModel":
                    return new FloatEditorSimulationViewModel(control, themeManager, simulationService);
                case "ElreVio.LibraryGraphDisplay.Models.TimeModel":
                    return new DateTimeEditorSimulationViewModel(control, themeManager, simulationService);
                case "ElreVio.LibraryGraphDisplay.Models.IpModel":
                    return new IpEditorSimulationViewModel(control, themeManager, simulationService);
                case "ElreVio.LibraryGraphDisplay.Models.IndicationModel":
                    return new IndicationSimulationViewModel(control, themeManager, simulationService);
                case "ElreVio.LibraryGraphDisplay.Models.BarModel":
                    return new BarSimulationViewModel(control, themeManager, simulationService);
                default:
                    throw new NotSupportedException(control.Name);
            }
        }

        internal virtual void UpdateValue(Guid variable, object value)
        {
            // Any value Convert.ToBoolean accepts sets visibility, e.g. a nonzero number shows the
            // control.
            if (variable == _visibilityVariable)
                IsVisible = Convert.ToBoolean(value);
        }
    }
}
