using ElreVio.LibraryGraphDisplay.Editors.Graphic;
using ElreVio.LibraryGraphDisplay.GraphicStyles;
using System;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;

namespace ElreVio.LibraryGraphDisplay.Simulation.Controls
{
    public class IpEditorSimulationViewModel : EditControlSimulationViewModel<uint>
    {
        private string _bindedValue;

        public IpEditorSimulationViewModel(VisualControlModel control, IReadOnlyThemeManager themeManager, ISimulationService simulationService)
            : base(control, themeManager, simulationService)
        {
            _bindedValue = ConvertValueToView(Value);
        }

        public override string BindedValue
        {
            get => _bindedValue;

            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    RaisePropertyChanged();
                }
                else
                {
                    IPAddress ip = ConvertInputToIp(value);
                    uint newValue = BitConverter.ToUInt32(ip.GetAddressBytes().Reverse().ToArray(), 0);

                    string newBindedValue = ip.ToString();
                    // The comparison uses the normalized text, so input that normalizes to the
                    // current address changes nothing.
                    if (_bindedValue == newBindedValue)
                    {
                        return;
                    }

                    _bindedValue = newBindedValue;
                    IsDataApplied = false;
                    Value = newValue;
                    RaisePropertyChanged();
                }
            }
        }

        private IPAddress ConvertInputToIp(string input)
        {
            try
            {
                string flattenedResult = input.Trim('.');
                for (int count = flattenedResult.Trim('.').Split('.').ToList().Count; count < 4; count++)
                {
                    flattenedResult += ".0";
                }

                // The regex drops leading zeros in each part, so "010.001" becomes "10.1", while
                // "00" keeps a single "0".
                return IPAddress.Parse(Regex.Replace(flattenedResult, @"0*([0-9]+)", "${1}"));
            }
            catch (Exception)
            {
                return IPAddress.Any;
            }
        }

        protected override uint ConvertVariableToValue(object value)
        {
            return Convert.ToUInt32(value);
        }

        protected override string ConvertValueToView(uint value)
        {
            return new IPAddress(BitConverter.GetBytes(value).Reverse().ToArray()).ToString();
        }

        protected override object ConvertViewToVariableValue(string value)
        {
            return BitConverter.ToUInt32(ConvertInputToIp(value).GetAddressBytes().Reverse().ToArray(), 0);
        }
    }
}
