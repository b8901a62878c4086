// The IDE's property panel stand-in: shows an object through its own type descriptor, each property under
// a name of its own. The visualization's elements name every grid entry "Value" (the value of each of their
// properties), which the IDE's grid tells apart by display name; Mono's grid finds entries by name, so here
// each is given its place as its name and reads and writes through the element's own descriptor.
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Globalization;
using System.Linq;

namespace Host
{
    public sealed class PropertyPanelObject : ICustomTypeDescriptor
    {
        public PropertyPanelObject(object target, Action<string> refused = null)
        {
            Target = target;
            _refused = refused;
        }

        private readonly Action<string> _refused;

        public object Target { get; }

        public PropertyDescriptorCollection GetProperties(Attribute[] attributes) =>
            new PropertyDescriptorCollection(TypeDescriptor.GetProperties(Target, attributes).Cast<PropertyDescriptor>()
                .Select((descriptor, index) => (PropertyDescriptor)new Entry(descriptor, index, Target, _refused)).ToArray());

        public PropertyDescriptorCollection GetProperties() => GetProperties(new Attribute[0]);

        public AttributeCollection GetAttributes() => TypeDescriptor.GetAttributes(Target);

        public string GetClassName() => TypeDescriptor.GetClassName(Target);

        public string GetComponentName() => TypeDescriptor.GetComponentName(Target);

        public TypeConverter GetConverter() => new TypeConverter();

        public EventDescriptor GetDefaultEvent() => null;

        public PropertyDescriptor GetDefaultProperty() => null;

        public object GetEditor(Type editorBaseType) => null;

        public EventDescriptorCollection GetEvents() => EventDescriptorCollection.Empty;

        public EventDescriptorCollection GetEvents(Attribute[] attributes) => EventDescriptorCollection.Empty;

        public object GetPropertyOwner(PropertyDescriptor pd) => this;

        public override string ToString() => Target.ToString();

        private sealed class Entry : PropertyDescriptor
        {
            private readonly PropertyDescriptor _inner;
            private readonly object _owner;

            private readonly Action<string> _refused;

            public Entry(PropertyDescriptor inner, int index, object target, Action<string> refused)
                : base(inner.Name + "#" + index, inner.Attributes.Cast<Attribute>().ToArray())
            {
                _refused = refused;
                _inner = inner;
                _owner = target is ICustomTypeDescriptor custom ? custom.GetPropertyOwner(inner) ?? target : target;
            }

            public override string DisplayName => _inner.DisplayName;
            public override Type ComponentType => typeof(PropertyPanelObject);
            public override bool IsReadOnly => _inner.IsReadOnly;
            public override Type PropertyType => _inner.PropertyType;
            public override TypeConverter Converter => new ConverterInContext(_inner.Converter, this);
            public override object GetEditor(Type editorBaseType) =>
                _inner.GetEditor(editorBaseType) is UITypeEditor editor ? new EditorInContext(editor, this) : null;

            /// <summary>The grid's context as the element's own converters and editors see it: the element and its descriptor.</summary>
            public ITypeDescriptorContext Inner(ITypeDescriptorContext context) => new Context(context, _owner, _inner);
            public override bool CanResetValue(object component) => _inner.CanResetValue(_owner);
            public override object GetValue(object component) => _inner.GetValue(_owner);
            public override void ResetValue(object component) => _inner.ResetValue(_owner);
            public override void SetValue(object component, object value)
            {
                // The IDE's grid turns the text typed through the property's converter (which checks it); Mono's
                // leaves text as it is when the property's type is object.
                // A value refused is told (the IDE's grid shows why in a message).
                var context = Inner(null);
                try
                {
                    if (value is string text && _inner.PropertyType != typeof(string) && _inner.Converter.CanConvertFrom(context, typeof(string)))
                    {
                        value = _inner.Converter.ConvertFrom(context, CultureInfo.CurrentCulture, text);
                    }
                    _inner.SetValue(_owner, value);
                }
                catch (Exception e) when (!(e is OutOfMemoryException))
                {
                    _refused?.Invoke(DisplayName + ": " + e.GetBaseException().Message);
                    throw;
                }
            }
            public override bool ShouldSerializeValue(object component) => _inner.ShouldSerializeValue(_owner);
        }
    
        private sealed class Context : ITypeDescriptorContext
        {
            private readonly ITypeDescriptorContext _outer;

            public Context(ITypeDescriptorContext outer, object instance, PropertyDescriptor descriptor)
            {
                _outer = outer;
                Instance = instance;
                PropertyDescriptor = descriptor;
            }

            public IContainer Container => _outer?.Container;
            public object Instance { get; }
            public PropertyDescriptor PropertyDescriptor { get; }
            public object GetService(Type serviceType) => _outer?.GetService(serviceType);
            public void OnComponentChanged() => _outer?.OnComponentChanged();
            public bool OnComponentChanging() => _outer?.OnComponentChanging() ?? true;
        }

        private sealed class ConverterInContext : TypeConverter
        {
            private readonly TypeConverter _inner;
            private readonly Entry _entry;

            public ConverterInContext(TypeConverter inner, Entry entry)
            {
                _inner = inner;
                _entry = entry;
            }

            public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) => _inner.CanConvertFrom(_entry.Inner(context), sourceType);
            public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) => _inner.CanConvertTo(_entry.Inner(context), destinationType);
            public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value) => _inner.ConvertFrom(_entry.Inner(context), culture, value);
            public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) => _inner.ConvertTo(_entry.Inner(context), culture, value, destinationType);
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context) => _inner.GetStandardValuesSupported(_entry.Inner(context));
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) => _inner.GetStandardValuesExclusive(_entry.Inner(context));
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) => _inner.GetStandardValues(_entry.Inner(context));
        }

        private sealed class EditorInContext : UITypeEditor
        {
            private readonly UITypeEditor _inner;
            private readonly Entry _entry;

            public EditorInContext(UITypeEditor inner, Entry entry)
            {
                _inner = inner;
                _entry = entry;
            }

            public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value) => _inner.EditValue(_entry.Inner(context), provider, value);
            public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) => _inner.GetEditStyle(_entry.Inner(context));
            public override bool GetPaintValueSupported(ITypeDescriptorContext context) => _inner.GetPaintValueSupported(_entry.Inner(context));
            public override void PaintValue(PaintValueEventArgs e) => _inner.PaintValue(new PaintValueEventArgs(_entry.Inner(e.Context), e.Value, e.Graphics, e.Bounds));
            public override bool IsDropDownResizable => _inner.IsDropDownResizable;
        }
    }
}
