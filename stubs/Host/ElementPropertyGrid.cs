// Stand-in for the IDE's property grid of a diagram element: it shows the element's properties, and the input
// error that a property's converter kept (IExceptionInterceptor) after each edit. Mono's grid finds each
// property again by its name, so properties that share a name (008's parameters) are shown by position; as it
// tells no change of these (it compares the value read back with the text it set), their edits are told here.
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Owen.ExternalInterfaces.Interfaces;

namespace Host
{
    public sealed class ElementPropertyGrid : PropertyGrid
    {
        public ElementPropertyGrid(InputOutputElement element, Messages messages)
        {
            var properties = TypeDescriptor.GetProperties(element.Properties).Cast<PropertyDescriptor>();
            SelectedObject = properties.GroupBy(p => p.Name).Any(g => g.Count() > 1) ? new ByPosition(element.Properties, this) : (object)element.Properties;
            _messages = messages;
            PropertyValueChanged += (sender, args) => ShowKeptError(args.ChangedItem);
            SelectedGridItemChanged += (sender, args) => ShowKeptError(args.OldSelection);
        }

        private readonly Messages _messages;

        /// <summary>Mono's grid tells no change when the converter gives the old value back: Enter shows its error too.</summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Enter)
            {
                BeginInvoke((Action)(() => ShowKeptError(SelectedGridItem)));
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void ShowKeptError(GridItem item)
        {
            var error = (item?.PropertyDescriptor?.Converter as IExceptionInterceptor)?.Release();
            if (error != null)
            {
                _messages.Show(error.Message, MessageBoxButtons.OK, this);
            }
        }

        private sealed class ByPosition : CustomTypeDescriptor
        {
            private readonly object _owner;
            private readonly ElementPropertyGrid _grid;

            public ByPosition(object owner, ElementPropertyGrid grid) : base(TypeDescriptor.GetProvider(owner).GetTypeDescriptor(owner))
            {
                _owner = owner;
                _grid = grid;
            }

            public override PropertyDescriptorCollection GetProperties() => GetProperties(null);

            public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
            {
                return new PropertyDescriptorCollection(TypeDescriptor.GetProperties(_owner, attributes).Cast<PropertyDescriptor>()
                    .Select((property, position) => (PropertyDescriptor)new Positioned(property, position, _owner, _grid)).ToArray());
            }

            public override object GetPropertyOwner(PropertyDescriptor pd) => this;
        }

        private sealed class Positioned : PropertyDescriptor
        {
            private readonly PropertyDescriptor _property;
            private readonly object _owner;
            private readonly ElementPropertyGrid _grid;

            public Positioned(PropertyDescriptor property, int position, object owner, ElementPropertyGrid grid)
                : base(property.Name + position, property.Attributes.Cast<Attribute>().ToArray())
            {
                _property = property;
                _owner = owner;
                _grid = grid;
            }

            public override Type ComponentType => _property.ComponentType;

            public override bool IsReadOnly => _property.IsReadOnly;

            public override Type PropertyType => _property.PropertyType;

            public override TypeConverter Converter => _property.Converter;

            public override bool CanResetValue(object component) => _property.CanResetValue(_owner);

            public override object GetValue(object component) => _property.GetValue(_owner);

            public override void ResetValue(object component) => _property.ResetValue(_owner);

            public override void SetValue(object component, object value)
            {
                var old = _property.GetValue(_owner);
                _property.SetValue(_owner, value);
                _grid.OnPropertyValueChanged(new PropertyValueChangedEventArgs(_grid.SelectedGridItem, old));
            }

            public override bool ShouldSerializeValue(object component) => _property.ShouldSerializeValue(_owner);
        }
    }
}
