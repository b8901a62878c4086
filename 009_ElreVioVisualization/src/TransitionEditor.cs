using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using ElreVio.Visualization.Presenters;
using ElreVio.Visualization.Views;

namespace ElreVio.Visualization
{
    /// <summary>Edits one transition of a screen in the transition dialog.</summary>
    internal sealed class TransitionEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) => UITypeEditorEditStyle.Modal;

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Anything but a transition is returned untouched, with no dialog shown.
            if (!(value is TransitionToScreen transition))
            {
                return value;
            }
            var transitions = transition.ParentListTransitions;
            var presenter = new TransitionEditPresenter(transition, transitions.VisualFacade.Host);
            using (var dialog = new TransitionEditDialog(presenter, transitions.VisualFacade.VisualData, transitions.Owner))
            {
                var editorService = provider?.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
                // Without an editor service the dialog is shown modally by itself.
                if (editorService != null)
                {
                    editorService.ShowDialog(dialog);
                }
                else
                {
                    dialog.ShowDialog();
                }
            }
            // The list keeps one empty transition, last, for the next one.
            transitions.Optimize();
            // The same object is returned however the dialog was closed.
            return value;
        }
    }
}
