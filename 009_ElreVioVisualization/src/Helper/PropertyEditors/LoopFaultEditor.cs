
/*
 * A property-grid editor that asks for the modal editing style, so the grid shows a dialog button;
 * the edit itself is left to the base UITypeEditor.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;

namespace ElreVio.Visualization.Helper.PropertyEditors;

internal sealed class LoopFaultEditor : UITypeEditor
{
    public override object? EditValue(ITypeDescriptorContext? context, IServiceProvider? provider, object? value)
    {
        return base.EditValue(context, provider, value);
    }

    public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext? context)
    {
        return UITypeEditorEditStyle.Modal;
    }
}
