using System;
using System.Collections.Generic;
using System.Linq;
using Nevron.UI.WinForm.Controls;

namespace MasterModbus.Presentation.Details;

/// <summary>
/// A combo box whose items come from a binding (ItemsSource). New items keep the selected index where
/// they can, and the refill itself reports no change of selection to the bindings.
/// </summary>
public class ItemsBindingNComboBox<T> : NComboBox
{
    private IEnumerable<T> _itemsSource;
    private bool _refilling;

    public IEnumerable<T> ItemsSource
    {
        get => _itemsSource;
        set
        {
            _itemsSource = value;
            var selectedIndex = SelectedIndex;
            _refilling = true;
            try
            {
                Items.Clear();
                Items.AddRange((value ?? Enumerable.Empty<T>()).Cast<object>().ToArray());
                SelectedIndex = selectedIndex < Items.Count ? selectedIndex : -1;
            }
            finally
            {
                _refilling = false;
            }
        }
    }

    protected override void OnSelectedIndexChanged(EventArgs e)
    {
        if (!_refilling)
        {
            base.OnSelectedIndexChanged(e);
        }
    }
}
