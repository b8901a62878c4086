/*
 * Simulates a control that shows one of a fixed set of strings, picked by the bound variable's
 * numeric value. The strings come from the control's PropertyDynamicStringGroup. Choosing one in
 * the view sends its value to the host. A value from the simulation selects the matching string,
 * or adds a temporary out-of-range entry when none matches.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using ElreVio.GraphicInterfaces;
using ElreVio.LibraryGraphDisplay.Editors.Graphic;
using ElreVio.LibraryGraphDisplay.GraphicStyles;
using ElreVio.LibraryGraphDisplay.Models;
using ElreVio.LibraryGraphDisplay.Properties;
using ElreVio.LibraryGraphDisplay.ControlsProperties.Models;

namespace ElreVio.LibraryGraphDisplay.Simulation.Controls
{
    public class DynamicTextSimulationViewModel: VariableBindedControlSimulationViewModel
    {
        private IDynamicString _selectedString;
        private IDynamicString _outOfRangeString;

        public DynamicTextSimulationViewModel(VisualControlModel control, IReadOnlyThemeManager themeManager,
            ISimulationService simulationService) : base(control, themeManager, simulationService)
        {
            // A control without this property group cannot be simulated and throws
            // ArgumentNullException.
            var dynamicStringGroup = control.Properties.OfType<PropertyDynamicStringGroup>().FirstOrDefault()
                                     ?? throw new ArgumentNullException(nameof(PropertyDynamicStringGroup));
            Strings = new ObservableCollection<IDynamicString>(dynamicStringGroup.StringGroup.DynamicStrings);
            _selectedString = Strings.FirstOrDefault();
        }

        public ObservableCollection<IDynamicString> Strings { get; }

        public IDynamicString SelectedString
        {
            get => _selectedString;
            set
            {
                _selectedString = value;
                RaisePropertyChanged();
                // Selecting a string sends its bound value to the host; clearing the selection
                // sends nothing.
                if (_selectedString != null)
                    _simulationService.UpdateHostWithVariableValue(_valueVariable, _selectedString.BindedVariableValue);
            }
        }

        internal override void UpdateValue(Guid variable, object value)
        {
            base.UpdateValue(variable, value);
            if (variable != _valueVariable) 
                return;
                
            var converted = Convert.ToUInt32(value);
            // The placeholder is skipped, so a repeated unmatched value builds a new placeholder
            // rather than matching the old one.
            var variableString = Strings.FirstOrDefault(s => s != _outOfRangeString && s.BindedVariableValue == converted);
            // At most one placeholder exists at a time. For example, with strings for 0 and 1, a
            // value of 5 adds an entry for 5, and a later value of 1 removes it and selects string
            // 1.
            if (_outOfRangeString != null)
                Strings.Remove(_outOfRangeString);

            if (variableString == null)
            {
                _outOfRangeString = new DynamicString {BindedVariableValue = converted, StringValue = string.Format(Resources.SimulationDynamicStringOutOfRange, converted)};
                Strings.Add(_outOfRangeString);
                variableString = _outOfRangeString;
            }

            // Set through the field so the selection is not sent back to the host.
            _selectedString = variableString;
            RaisePropertyChanged(nameof(SelectedString));
        }
    }
}
