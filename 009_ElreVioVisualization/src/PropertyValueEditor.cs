/*
 * Drop-down editor for a control element's property value. It opens a settings control driven by a
 * presenter that starts from the current value, the property's type and default, and the element's
 * host. It then returns the presenter's value after the element has verified it.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using ElreVio.Visualization.Elements.ElementProperties;
using ElreVio.Visualization.Presenters;
using ElreVio.Visualization.Views;

namespace ElreVio.Visualization
{   
    /// <summary>
    /// Редактор для ввода значений значения свойств.
    /// </summary>
    internal sealed class PropertyValueEditor : UITypeEditor
    {
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            if (provider is null) 
                throw new ArgumentNullException(nameof(provider));
            if (context is null) 
                throw new ArgumentNullException(nameof(context));

            var edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            // Without the editor service no drop-down can open, so the value is returned
            // unchanged.
            if (edSvc is null)
                return value;

			// Only ControlElement instances whose property descriptor is an
			// ElementPropertyDescriptor can be edited; anything else throws ArgumentException.
			if (context.Instance is not ControlElement controlElement)
				throw new ArgumentException();
			if (context.PropertyDescriptor is not ElementPropertyDescriptor descriptor)
				throw new ArgumentException();
			var element = descriptor.PropertyElement;
			var presenter = new PropertyValueEditorPresenter(value, element.TypeProperty, element.DefaultValue, controlElement.GetHost());
			var control = new SettingPropertyControl(presenter);

            // Blocks until the drop-down closes; the value is then read from the presenter, so it
            // is returned even if the user changed nothing.
            edSvc.DropDownControl(control);
            
            var result = presenter.PropertyValue;
            // VerifyValue receives the result by reference and may replace it, using the
            // property's validator.
            controlElement.VerifyValue(ref result, element.PropertyValidator);
            
            return result;
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) => UITypeEditorEditStyle.DropDown;
    }
}
