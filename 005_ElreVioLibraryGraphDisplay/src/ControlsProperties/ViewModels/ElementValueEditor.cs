using System;
using System.ComponentModel;
using System.Drawing.Design;
using ElreVio.GraphicInterfaces;
using ElreVio.LibraryGraphDisplay.ControlsProperties.Editors.ButtonsActions;
using ElreVio.LibraryGraphDisplay.ControlsProperties.Editors.DynamicStrings;
using ElreVio.LibraryGraphDisplay.ControlsProperties.Models;
using ElreVio.LibraryGraphDisplay.Models;
using GalaSoft.MvvmLight.Ioc;

namespace ElreVio.LibraryGraphDisplay.ControlsProperties.ViewModels
{
    /// <summary>
    /// The property grid's dialog of a property: the host's variable picker, a button's actions editor, a
    /// dynamic text's texts editor.
    /// </summary>
    internal sealed class ElementValueEditor : UITypeEditor
    {
        /// <summary>
        /// The grid shows a button that opens a modal dialog.
        /// </summary>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) => UITypeEditorEditStyle.Modal;

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // A descriptor not made by ViewModelForPropertyGrid falls to the default and leaves
            // the value as it is.
            switch ((context?.PropertyDescriptor as ViewModelForPropertyGrid.ElementPropertyDescriptor)?.Element)
            {
                case PropertyVariable variable:
                    // A cancelled pick returns null, which keeps the old binding.
                    return SimpleIoc.Default.GetInstance<IVariableSelector>().SelectVariable(variable.AllowedTypes, value as IVariable) ?? value;
                case PropertyDynamicStringGroup strings:
                    var editor = new DynamicStringsEditorViewModel(strings.StringGroup?.DynamicStrings);
                    // Only an accepted dialog replaces the group, with a new group rather than the
                    // old one edited.
                    return new DynamicStringsEditorView { DataContext = editor }.ShowDialog() == true
                        ? new DynamicStringGroup { DynamicStrings = editor.StringsWithUniqueVariable } : value;
                // The actions editor writes to the button itself, so the element's current value
                // is returned rather than the one passed in.
                case BasePropertyElement element when element.Owner is IDeviceButton button:
                    ButtonActionsEditor.EditActionValueOnControl(button);
                    return element.Value;
                default:
                    return value;
            }
        }
    }
}
