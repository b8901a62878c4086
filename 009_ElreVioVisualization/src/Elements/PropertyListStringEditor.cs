/*
 * Provides a drop-down property-grid editor for PropertyListString properties of a ControlElement.
 * EditValue builds row view models from the property's key/value string list and shows them in a
 * PropertyListStringView driven by a ListStringEditorPresenter. When the drop-down closes, the
 * edited rows are written back as a new dictionary. The value is then validated, a property change
 * is raised and the element is refreshed.
 */
using System;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms.Design;
using ElreVio.Visualization.Elements.ElementProperties;
using ElreVio.Visualization.Presenters;
using ElreVio.Visualization.Views;
using Owen.ExternalInterfaces;

namespace ElreVio.Visualization.Elements
{
    internal sealed class PropertyListStringEditor : UITypeEditor
    {
        public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            if (provider == null) throw new ArgumentNullException(nameof(provider));
            if (context == null) throw new ArgumentNullException(nameof(context));
           
            // Without the editor service the drop-down cannot be shown, so the value is returned
            // unchanged; the null checks above still run first.
            if (!(provider.GetService(typeof(IWindowsFormsEditorService)) is IWindowsFormsEditorService editorService))
                return value;

            if (!(context.Instance is ControlElement controlElement))
                throw new ArgumentException("controlElement не является производным от ControlElement.");
            
            if (context.PropertyDescriptor is not ElementProperties.ElementPropertyDescriptor elementPropertyDescriptor)
                throw new ArgumentException("context.PropertyDescriptor должен быть производным от ElementPropertyDescriptor.");

            // The cast assumes the descriptor wraps a PropertyListString; any other property type
            // throws InvalidCastException.
            var propertyElement = (PropertyListString)elementPropertyDescriptor.PropertyElement;
            // Each row view model and the presenter receive the element's ElementLength property
            // converted to ushort. A non-numeric value, or one above 65535, makes Convert.ToUInt16
            // throw. The using block disposes the view only after its rows have been read back.
            using (var editor = new PropertyListStringView(
                       new ListStringEditorPresenter(new SourceList<StringListItemViewModel>(
                           propertyElement.StringList.Select(item =>
                               new StringListItemViewModel(
                                       Convert.ToUInt16(
                                           controlElement.GetProperty("ElementLength")
                                               .Value
                                   ))
                               {
                                   Number = item.Key,
                                   Value = item.Value
                               }
                           )),
                       controlElement.Display,
                       Convert.ToUInt16(controlElement.GetProperty("ElementLength").Value))))
            {
                // DropDownControl returns when the drop-down closes. The rows are then read back
                // and ToDictionary replaces StringList; it throws if two rows share a Number.
                editorService.DropDownControl(editor);
                 
                // В формы переходим обратно, заполняем
                propertyElement.StringList = editor.GetData().Cast<StringListItemViewModel>().ToDictionary(item => item.Number, item => item.Value);
            }

            object propertyValue = propertyElement.Value;
            controlElement.VerifyValue(ref propertyValue, propertyElement.PropertyValidator);
            controlElement.OnPropertyChanged(propertyElement.Name);
            controlElement.Refresh();
            return propertyValue;
        }

        public override UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }
    }
}
