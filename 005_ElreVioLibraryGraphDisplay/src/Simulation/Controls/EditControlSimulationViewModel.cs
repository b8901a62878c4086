/*
 * Generic base for editor controls whose view edits text while the simulation variable holds a
 * typed value. Derived classes supply the conversions between variable, typed value and displayed
 * text. User edits go through Value to the host, and values arriving in UpdateValue refresh the
 * text unless the editor has focus. IsDataApplied shows whether the latest edit has passed a
 * simulation step.
 */
using System;
using System.Windows;
using System.Windows.Media;
using ElreVio.LibraryGraphDisplay.Editors.Graphic;
using ElreVio.LibraryGraphDisplay.GraphicStyles;
using GalaSoft.MvvmLight;
// ReSharper disable InconsistentNaming

namespace ElreVio.LibraryGraphDisplay.Simulation.Controls
{
    public abstract class EditControlSimulationViewModel<T> : VariableBindedControlSimulationViewModel
    {
        protected T _value;
        private bool _isDataApplied = true;

        public T Value
        {
            get => _value;
            set
            {
                // Equal values are dropped, so setting the same value never sends it to the host
                // again.
                if (Equals(value, _value))
                    return;
                _value = value;
                _simulationService.UpdateHostWithVariableValue(_valueVariable, value);
                RaisePropertyChanged();
            }
        }

        public abstract string BindedValue { get; set; }

        public virtual bool IsFocused { get; set; }

        public bool IsDataApplied
        {
            get => _isDataApplied;
            set
            {
                if (_isDataApplied == value)
                    return;
                // While the simulation runs the flag cannot be cleared; setting it true is always
                // allowed.
                if (_simulationService.IsRunning && !value)
                    return;

                _isDataApplied = value;
                RaisePropertyChanged();
            }
        }

        protected EditControlSimulationViewModel(VisualControlModel control, IReadOnlyThemeManager themeManager, ISimulationService simulationService): base(control, themeManager, simulationService)
        {
            // Each executed step marks the current edit as applied.
            _simulationService.StepExecuted += OnSimulationServiceStepExecuted;
        }

        internal override void UpdateValue(Guid variable, object value)
        {
            base.UpdateValue(variable, value);

            if (variable != _valueVariable) 
                return;
            
            // Written to the field rather than through Value, so an incoming value is not sent
            // back to the host.
            _value = ConvertVariableToValue(value);
            if (!IsFocused)
                BindedValue = ConvertValueToView(_value);
            // A value from the simulation counts as applied even when the text was left unchanged
            // because the editor had focus.
            IsDataApplied = true;
        }

        protected abstract T ConvertVariableToValue(object value);

        protected abstract string ConvertValueToView(T value);

        protected abstract object ConvertViewToVariableValue(string value);
        
        /// <summary>
        /// Read-only editors use the theme's readonly foreground and background colors.
        /// </summary>
        public override Color ForegroundColor => IsEnabled
            ? _themeManager.CurrentTheme.ControlForegroundColor
            : _themeManager.CurrentTheme.ControlForegroundReadonlyColor;

        public override Color BackgroundColor => IsEnabled
            ? _themeManager.CurrentTheme.ControlBackgroundColor
            : _themeManager.CurrentTheme.ControlBackgroundReadonlyColor;

        public Thickness BorderWidth => new Thickness(_themeManager.CurrentTheme.ControlBorderWidth);

        public Thickness SelectedBorderWidth => new Thickness(_themeManager.CurrentTheme.ControlSelectedBorderWidth);
        
        private void OnSimulationServiceStepExecuted(object sender, EventArgs e)
        {
            IsDataApplied = true;
        }
    }
}
