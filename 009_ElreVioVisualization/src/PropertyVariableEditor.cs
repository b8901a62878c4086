/*
 * Modal editor that binds a control element's property to a variable. The presenter offers
 * variable descriptors that match the property's type. An empty choice resets the property to its
 * default value; otherwise the presenter's value goes through the element's verification before it
 * is returned.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using ElreVio.Visualization.Elements.ElementProperties;
using ElreVio.Visualization.Presenters;

namespace ElreVio.Visualization
{
    /// <summary>
    /// Редактор для выбора привязки свойств к переменной.
    /// </summary>
    internal sealed class PropertyVariableEditor : UITypeEditor
    {
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // The editor service is only checked for presence; the selection dialog comes from the
            // presenter.
            if (((IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService))) is null)
                return value;

            if (context.Instance is not ControlElement controlElement)
                throw new ArgumentNullException(nameof(controlElement));

			var element = ((ElementPropertyDescriptor)context.PropertyDescriptor).PropertyElement;
			var presenter = new BindingEditPresenter(value, controlElement.GetHost());
            // A null result leaves the presenter's value as it was, so the original value is
            // verified and returned.
            var variableDescriptor = presenter.SelectVariableDescriptor([element.TypeProperty]);
            if (variableDescriptor is not null)
                presenter.PropertyValue = variableDescriptor;

            // An empty descriptor returns the default value directly and skips VerifyValue.
            if (variableDescriptor is not null && variableDescriptor.IsEmpty)
                return element.DefaultValue;
            
            var result = presenter.PropertyValue;
            controlElement.VerifyValue(ref result, element.PropertyValidator);
            return result;
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) => UITypeEditorEditStyle.Modal;
    }
}
