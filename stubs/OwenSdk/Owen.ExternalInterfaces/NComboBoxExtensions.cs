// Stand-in for the IDE SDK's combo box helper: fills a combo box with the members of an enum, each shown
// by its Description attribute where it has one.
using System;
using System.ComponentModel;
using Nevron.UI.WinForm.Controls;

namespace Owen.ExternalInterfaces
{
    public static class NComboBoxExtensions
    {
        public static void FillComboBox<T>(this NComboBox comboBox) where T : struct, Enum
        {
            comboBox.Items.Clear();
            comboBox.FormattingEnabled = true;
            comboBox.Format += (sender, e) =>
            {
                if (e.ListItem is T value)
                {
                    var field = typeof(T).GetField(value.ToString());
                    var description = field == null ? null : (DescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute));
                    e.Value = description?.Description ?? value.ToString();
                }
            };
            foreach (T value in Enum.GetValues(typeof(T)))
            {
                comboBox.Items.Add(value);
            }
        }
    }
}
