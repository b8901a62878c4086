using System;
using System.Windows.Forms.Design;
using ElreVio.Visualization.Presenters;
using ElreVio.Visualization.Views;
using Owen.ProgrammableRelay;

namespace ElreVio.Visualization.Elements
{
    /// <summary>
    /// Editor of a logic property (true or false, or a logic variable), opening the boolean setting control.
    /// </summary>
    internal sealed class PropertyBooleanEditor : System.Drawing.Design.UITypeEditor
    {
        public override object EditValue(System.ComponentModel.ITypeDescriptorContext context,
            IServiceProvider provider, object value)
        {
            if (!(provider.GetService(typeof(IWindowsFormsEditorService)) is IWindowsFormsEditorService editorService))
            {
                return value;
            }

            if (!(context.Instance is ControlElement controlElement))
            {
                throw new System.ArgumentNullException(nameof(controlElement));
            }

            var propertyElement = ((ElementProperties.ElementPropertyDescriptor)context.PropertyDescriptor).PropertyElement;

            var presenter = new BindingEditPresenter(value, controlElement.GetHost());
            var view = new SettingPropertyBooleanControl(presenter, editorService, variableDescriptor => VariableTypeCast.Check(variableDescriptor.TypeVariable, propertyElement.TypeProperty));
            // DropDownControl blocks until the drop-down closes: the presenter holds the value chosen.
            editorService.DropDownControl(view);

            object newValue = presenter.PropertyValue;
            controlElement.VerifyValue(ref newValue, propertyElement.PropertyValidator);
            return newValue;
        }

        public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle(
            System.ComponentModel.ITypeDescriptorContext context)
        {
            return System.Drawing.Design.UITypeEditorEditStyle.DropDown;
        }
    }
}
