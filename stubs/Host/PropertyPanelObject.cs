// The IDE's property panel stand-in: shows an object through its own type descriptor, each property under
// a name of its own. The visualization's elements name every grid entry "Value" (the value of each of their
// properties), which the IDE's grid tells apart by display name; Mono's grid finds entries by name, so here
// each is given its place as its name and reads and writes through the element's own descriptor; its drop-down
// editors end as the IDE's do.
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.Design;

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

        public PropertyDescriptorCollection GetProperties(Attribute[] attributes) => Entries(TypeDescriptor.GetProperties(Target, attributes), Target, _refused);

        /// <summary>The target's properties, each under a name of its own (those of an expanded property too).</summary>
        private static PropertyDescriptorCollection Entries(PropertyDescriptorCollection properties, object target, Action<string> refused) =>
            new PropertyDescriptorCollection(properties.Cast<PropertyDescriptor>()
                .Select((descriptor, index) => (PropertyDescriptor)new Entry(descriptor, index, target, refused)).ToArray());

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
            public override TypeConverter Converter => new ConverterInContext(_inner.Converter, this, _refused);
            public override object GetEditor(Type editorBaseType) =>
                _inner.GetEditor(editorBaseType) is UITypeEditor editor ? new EditorInContext(editor, this) : null;

            /// <summary>The grid's context as the element's own converters and editors see it: the element and its descriptor.</summary>
            public ITypeDescriptorContext Inner(ITypeDescriptorContext context) => new Context(context, _owner, _inner);
            public override bool CanResetValue(object component) => _inner.CanResetValue(_owner);
            public object Value => _inner.GetValue(_owner);

            /// <summary>A text value as its converter shows it: Mono's grid shows text as it is and asks no converter (the IDE's asks).</summary>
            public override object GetValue(object component) => Value is string text ? Converter.ConvertToString(text) : Value;
            public override void ResetValue(object component) => _inner.ResetValue(_owner);
            public override void SetValue(object component, object value)
            {
                // A value refused is told (the IDE's grid shows why in a message).
                try
                {
                    _inner.SetValue(_owner, Typed(value));
                }
                catch (Exception e) when (!(e is OutOfMemoryException))
                {
                    _refused?.Invoke(DisplayName + ": " + e.GetBaseException().Message);
                    throw;
                }
            }
            public override bool ShouldSerializeValue(object component) => _inner.ShouldSerializeValue(_owner);

            /// <summary>
            /// Text turned into the property's value by its converter (which checks it), as the IDE's grid turns the
            /// text typed; Mono's leaves text as it is when the property's type is object.
            /// </summary>
            public object Typed(object value) =>
                value is string text && _inner.PropertyType != typeof(string) && _inner.Converter.CanConvertFrom(Inner(null), typeof(string))
                    ? _inner.Converter.ConvertFrom(Inner(null), CultureInfo.CurrentCulture, text)
                    : value;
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
            private readonly Action<string> _refused;

            public ConverterInContext(TypeConverter inner, Entry entry, Action<string> refused)
            {
                _refused = refused;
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
            public override bool GetPropertiesSupported(ITypeDescriptorContext context) => _inner.GetPropertiesSupported(_entry.Inner(context));
            public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes) =>
                _inner.GetProperties(_entry.Inner(context), value, attributes) is { } properties ? Entries(properties, value, _refused) : null;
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

            public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
            {
                var edited = _inner.EditValue(_entry.Inner(context), provider == null ? null : new EditorService(provider), _entry.Value);
                // Handed on typed: Mono's grid shows the value set only when it reads the same back. Text refused goes
                // on as it is, to be refused and told when set.
                try
                {
                    return _entry.Typed(edited);
                }
                catch (Exception e) when (!(e is OutOfMemoryException))
                {
                    return edited;
                }
            }
            public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) => _inner.GetEditStyle(_entry.Inner(context));
            public override bool GetPaintValueSupported(ITypeDescriptorContext context) => _inner.GetPaintValueSupported(_entry.Inner(context));
            public override void PaintValue(PaintValueEventArgs e) => _inner.PaintValue(new PaintValueEventArgs(_entry.Inner(e.Context), e.Value, e.Graphics, e.Bounds));
            public override bool IsDropDownResizable => _inner.IsDropDownResizable;
        }

        /// <summary>
        /// The grid's editor service, its drop-down ended as the IDE's grid ends it: the control shown is left (the
        /// elements' drop-down editors take their value then); Mono's grid closes it with the control still focused.
        /// </summary>
        private sealed class EditorService : IServiceProvider, IWindowsFormsEditorService
        {
            private readonly IServiceProvider _provider;

            public EditorService(IServiceProvider provider)
            {
                _provider = provider;
            }

            private IWindowsFormsEditorService Inner => (IWindowsFormsEditorService)_provider.GetService(typeof(IWindowsFormsEditorService));

            public object GetService(Type serviceType) =>
                serviceType == typeof(IWindowsFormsEditorService) && Inner != null ? this : _provider.GetService(serviceType);

            public void CloseDropDown() => Inner.CloseDropDown();

            public DialogResult ShowDialog(Form dialog) => Inner.ShowDialog(dialog);

            public void DropDownControl(Control control)
            {
                Inner.DropDownControl(control);
                typeof(Control).GetMethod("OnLeave", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty });
            }
        }
    }
}
