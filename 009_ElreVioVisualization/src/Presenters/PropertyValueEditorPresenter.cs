/*
 * Holds the state of an editor that binds a property either to a variable or to constant text. The
 * constructor picks the mode from the initial value and fills the matching text. Selecting a
 * variable asks the host for a descriptor of the value type and stores it, or the default value
 * when the pick is empty. EndEdit commits the constant text in constant mode, and PropertyValue is
 * the result read afterwards.
 */
using Owen.ExternalInterfaces.Interfaces;
using System.Linq;
using System.Windows.Forms;
using MVP;
using Owen.ExternalInterfaces;
using Owen.ProgrammableRelay;

namespace ElreVio.Visualization.Presenters
{
    internal sealed class PropertyValueEditorPresenter : BaseViewModel, IPropertyValueEditorController
    {
        #region Fields
        private bool _isBindingToVariable;
        private object _propertyValue;
        private readonly VariableType _valueType;
        private readonly object _defaultValue;
        private readonly IHostContract _host;
        private string _constantValueText;
        private string _variableValueText;
        #endregion

        #region Properties
        /// <summary>
        /// IsBindingToVariable and IsBindingToConstant share one flag; each setter raises a change
        /// notification only for its own property.
        /// </summary>
        public bool IsBindingToVariable
        {
            get { return _isBindingToVariable; }
            set
            {
                _isBindingToVariable = value;
                OnPropertyChanged(() => IsBindingToVariable);
            }
        }

        public bool IsBindingToConstant
        {
            get { return !_isBindingToVariable; }
            set
            {
                _isBindingToVariable = !value;
                OnPropertyChanged(() => IsBindingToConstant);
            }
        }

        public string ConstantValueText
        {
            get { return _constantValueText; }
            // Raises no notification; the text is only read by EndEdit.
            set { _constantValueText = value; }
        }

        public string VariableValueText =>_variableValueText;

        internal object PropertyValue => _propertyValue;
        #endregion

        #region Constructors
        public PropertyValueEditorPresenter(object propertyValue, VariableType valueType, object defaultValue, IHostContract host)
        {
            _propertyValue = propertyValue;
            _valueType = valueType;
            _defaultValue = defaultValue;
            _host = host;

            // Variable mode applies when the value is a descriptor or a BasePropertyElement whose
            // Value is one.
            _isBindingToVariable = propertyValue is IVariableDescriptor || (propertyValue is BasePropertyElement && ((BasePropertyElement)propertyValue).Value is IVariableDescriptor);

            if(_isBindingToVariable)
                _variableValueText = propertyValue == null ? string.Empty : propertyValue.ToString();
            else
                _constantValueText = propertyValue == null ? string.Empty : propertyValue.ToString();
        }
        #endregion

        #region IPropertyValueEditorController Members
        public void OnSelectVariableDescriptor()
        {
            // The host must also implement ISelectVariableDescriptor, or this cast throws.
            var selector = (ISelectVariableDescriptor)_host;

            var variableDescriptor = selector.SelectVariableDescriptor(Enumerable.Repeat(_valueType, 1), null);

            // A null result means nothing was picked, and the current value is kept.
            if(variableDescriptor == null)
                return;

            // An empty descriptor is replaced by the default value. The binding-mode flag is not
            // changed here.
            var propertyValue = variableDescriptor.IsEmpty ? _defaultValue : variableDescriptor;

            _variableValueText = propertyValue.ToString();

            _propertyValue = propertyValue;

            OnPropertyChanged(() => VariableValueText);
        }

        public void EndEdit()
        {
            // In constant mode, empty or null text becomes a null value. In variable mode, the
            // value chosen through selection stays.
            if(!_isBindingToVariable)
                _propertyValue = string.IsNullOrEmpty(_constantValueText) ? null : _constantValueText;
        }
        #endregion
    }
}
