/*
 * Supplies a drop-down property-grid editor for date/time properties of a ControlElement.
 * EditValue opens a SettingPropertyDateTimeControl backed by a BindingEditPresenter and waits for
 * the drop-down to close. It then takes the presenter's PropertyDateTime value, passes it through
 * the element's validator and returns it.
 */
using System;
using System.Windows.Forms.Design;
using ElreVio.Visualization.Presenters;
using ElreVio.Visualization.Views;
using Owen.ProgrammableRelay;

namespace ElreVio.Visualization.Elements
{
    /// <summary>
    /// Редактор свойств типа дата/время для элемента управления Display
    /// </summary>
    internal sealed class PropertyDateTimeEditor : System.Drawing.Design.UITypeEditor
    {
        public override object EditValue(System.ComponentModel.ITypeDescriptorContext context,
            IServiceProvider provider, object value)
        {
            // Without the Windows Forms editor service no drop-down can be shown, so the current
            // value is returned unchanged.
            if (!(provider.GetService(typeof(IWindowsFormsEditorService)) is IWindowsFormsEditorService editorService))
            {
                return value;
            }

            if (!(context.Instance is ControlElement controlElement))
            {
                throw new System.ArgumentNullException(nameof(controlElement));
            }

            var elementPropertyDescriptor = (ElementProperties.ElementPropertyDescriptor)context.PropertyDescriptor;
            var propertyElement = elementPropertyDescriptor.PropertyElement;
            
            var presenter = new BindingEditPresenter(propertyElement, controlElement.GetHost());
            // The view receives a predicate that checks a variable's type against this property's
            // type with VariableTypeCast.Check.
            var view = new SettingPropertyDateTimeControl(presenter, editorService, variableDescriptor => VariableTypeCast.Check(variableDescriptor.TypeVariable, propertyElement.TypeProperty));
            // DropDownControl blocks until the drop-down closes, so the presenter's value is read
            // only after editing ends.
            editorService.DropDownControl(view);
            
            object newPropertyValueDateTime = ((ElementProperties.PropertyDateTime)presenter.PropertyValue).Value;
            controlElement.VerifyValue(ref newPropertyValueDateTime, ((ElementProperties.ElementPropertyDescriptor)context.PropertyDescriptor).PropertyElement.PropertyValidator);
            return newPropertyValueDateTime;
        }

        public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle(
            System.ComponentModel.ITypeDescriptorContext context)
        {
            return System.Drawing.Design.UITypeEditorEditStyle.DropDown;
        }
    }
}
