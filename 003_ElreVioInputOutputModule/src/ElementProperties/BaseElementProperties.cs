/*
 * Serves as the common base for I/O element property objects shown in a property grid. It
 * implements ICustomTypeDescriptor so the grid's property list is filtered: GetProperties goes
 * through GetPropertyDescriptorCollection, which keeps only the properties whose
 * DependentBrowsable attributes all agree with the current state of this instance. The other
 * descriptor members delegate to TypeDescriptor. Clone makes a deep copy through binary
 * serialization, after which a subclass's OnDeserialized reattaches the element. CopyTo copies
 * Comment and then lets the subclass copy its own values through CopyToProperty.
 */
using ElreVio.InputOutputModule.Properties;
using Owen.ExternalInterfaces;
using Owen.ExternalInterfaces.Descriptions.DynamicElements;
using Owen.ExternalInterfaces.Interfaces;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;

namespace ElreVio.InputOutputModule.ElementProperties
{
    [Serializable]
    internal abstract class BaseElementProperties : IDynamicElementProperties, ICustomTypeDescriptor, ICloneable, ICopyable
    {
        /// <summary>
        /// Each subclass decides where Comment lives: some delegate it to their model, others keep
        /// it in an auto-property.
        /// </summary>
        [MyCategory(nameof(Resources.String1))]
        [MyDisplayName(nameof(Resources.String2))]
        [MyDescription(nameof(Resources.String25))]
        public abstract string Comment { get; set; }

        [Browsable(false)]
        public abstract IModelInfo Model { get; }

        public abstract IEnumerable<IParameter> GetDeviceParameters(IDeviceParameterFactory parameterFactory);

        /// <summary>
        /// The base has no parameter models; a subclass that works with parameter models overrides
        /// this.
        /// </summary>
        public virtual IEnumerable<IParameterModel> GetParameterModels()
        {
            return Enumerable.Empty<IParameterModel>();
        }

        /// <summary>
        /// The base does nothing here; subclasses that hold a non-serialized element reference
        /// restore it from parentElement.
        /// </summary>
        public virtual void OnDeserialized(IDynamicElement parentElement)
        {
        }

        #region TypeDescriptor

        protected virtual PropertyDescriptorCollection GetPropertyDescriptorCollection(Attribute[] attributes)
        {
            // Passing true as noCustomTypeDesc makes TypeDescriptor read the reflected properties
            // instead of calling back into this ICustomTypeDescriptor, which would otherwise
            // recurse without end. Each descriptor is then paired with its PropertyInfo by name
            // and kept only if IsBrowsableProperty allows it.
            return new PropertyDescriptorCollection(
                TypeDescriptor.GetProperties(this, attributes, true)
                .Cast<PropertyDescriptor>()
                .Select(pd => new { pd, info = GetType().GetProperty(pd.Name) })
                .Where(e => IsBrowsableProperty(e.info))
                .Select(e => e.pd)
                .ToArray());
        }

        internal virtual bool IsBrowsableProperty(PropertyInfo prInfo)
        {
            // Starts from true and ANDs the result of IsEquals on every DependentBrowsable
            // attribute, so one disagreeing attribute hides the property and a property without
            // such attributes stays visible.
            return Attribute.GetCustomAttributes(prInfo, typeof(DependentBrowsableAttribute))
                .OfType<DependentBrowsableAttribute>()
                .Aggregate(true, (current, dpa) => current && (dpa == null || dpa.IsEquals(this)));
        }

        public AttributeCollection GetAttributes()
        {
            return TypeDescriptor.GetAttributes(this, true);
        }

        public string GetClassName()
        {
            return TypeDescriptor.GetClassName(this, true);
        }

        public string GetComponentName()
        {
            return TypeDescriptor.GetComponentName(this, true);
        }

        public TypeConverter GetConverter()
        {
            return TypeDescriptor.GetConverter(this, true);
        }

        public EventDescriptor GetDefaultEvent()
        {
            return TypeDescriptor.GetDefaultEvent(this, true);
        }

        public PropertyDescriptor GetDefaultProperty()
        {
            // No default property is offered, so the grid preselects none.
            return null;
        }

        public object GetEditor(Type editorBaseType)
        {
            return TypeDescriptor.GetEditor(this, editorBaseType, true);
        }

        public EventDescriptorCollection GetEvents()
        {
            return TypeDescriptor.GetEvents(this, true);
        }

        public EventDescriptorCollection GetEvents(Attribute[] attributes)
        {
            return TypeDescriptor.GetEvents(this, true);
        }

        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties()
        {
            // The parameterless form goes through the same filtering with an empty attribute
            // filter.
            return ((ICustomTypeDescriptor)this).GetProperties(new Attribute[0]);
        }

        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            return GetPropertyDescriptorCollection(attributes);
        }
        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            return this;
        }

        #endregion

        #region Clone, CopyTo

        /// <summary>
        /// Copies this instance with its own copy of the model through binary serialization; the
        /// element is not serialized, so OnDeserialized attaches the clone to its element. CopyTo
        /// can then fill it.
        /// </summary>
        public object Clone()
        {
            using (var stream = new MemoryStream())
            {
                var formatter = new BinaryFormatter();
                formatter.Serialize(stream, this);
                // Rewind so Deserialize reads from the start of what Serialize just wrote.
                stream.Position = 0;
                return formatter.Deserialize(stream);
            }
        }

        public void CopyTo(object other)
        {
            // Any object that isn't a BaseElementProperties, null included, makes CopyTo throw
            // InvalidOperationException.
            var toCast = other as BaseElementProperties;
            if (toCast == null)
            {
                throw new InvalidOperationException();
            }

            // Comment is copied here for every subclass; CopyToProperty then adds the
            // subclass-specific values.
            toCast.Comment = Comment;
            CopyToProperty(toCast);
        }

        protected virtual void CopyToProperty(BaseElementProperties other) { }
        #endregion
    }
}
