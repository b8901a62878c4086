using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace MasterModbus.Presentation.Details;

/// <summary>
/// Keeps the controls bound through a binding source, and the error messages at them, in step with the
/// bound view model (INotifyPropertyChanged, IDataErrorInfo) once the user's action is done. Under .NET
/// the binding source and an error provider bound to it do this themselves; under Mono they do not.
/// </summary>
internal static class BindingSourceExtensions
{
    public static void FollowViewModel(this BindingSource source, ErrorProvider errorProvider, Control container)
    {
        INotifyPropertyChanged shown = null;
        var pending = false;
        PropertyChangedEventHandler changed = (_, _) =>
        {
            if (!pending && container.IsHandleCreated)
            {
                pending = true;
                container.BeginInvoke(new Action(() =>
                {
                    pending = false;
                    source.ResetBindings(false);
                    ShowErrors();
                }));
            }
        };
        source.DataSourceChanged += (_, _) =>
        {
            if (shown != null)
            {
                shown.PropertyChanged -= changed;
            }

            shown = source.DataSource as INotifyPropertyChanged;
            if (shown != null)
            {
                shown.PropertyChanged += changed;
            }

            ShowErrors();
        };

        void ShowErrors()
        {
            if (source.DataSource is IDataErrorInfo errors)
            {
                foreach (var binding in Bindings(container).Where(binding => binding.DataSource == source))
                {
                    errorProvider.SetError(binding.Control, errors[binding.BindingMemberInfo.BindingField]);
                }
            }
        }
    }

    private static IEnumerable<Binding> Bindings(Control control) =>
        control.DataBindings.Cast<Binding>().Concat(control.Controls.Cast<Control>().SelectMany(Bindings));
}
