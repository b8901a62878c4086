/*
 * Property-grid wrapper for one InputOutputModel. Setting Model builds one ParameterViewModel per
 * parameter. The ICustomTypeDescriptor members expose each one as a dynamic property with
 * category, name, description and read-only flag. A property is hidden when
 * ParameterUsageFiltration judges the parameter unused given the others. The wrapper also copies
 * parameter values onto another wrapper by position, and serializes the model to JSON with the
 * options the module supplied.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text.Json;
using Owen.ExternalInterfaces;
using Owen.General;
using Owen.General.Interfaces;
using Owen.ExternalInterfaces.Interfaces;
using UniversalInputOutputModule.Helper;
using UniversalInputOutputModule.Models;
using UniversalInputOutputModule.Serialization;
using UniversalInputOutputModule.ViewModels;

namespace UniversalInputOutputModule
{
    /// <summary>
    /// The view-model list and the serializer options are not serialized. After binary
    /// deserialization they stay null until OnDeserialized rebuilds them.
    /// </summary>
    [Serializable]
    internal sealed class UniversalModuleProperties : IDynamicElementProperties, ICustomTypeDescriptor, ICloneable,
        IDataErrorPublisher, IGetDeviceStructureParameters, ICopyable, IModelSerializable
    {
        /// <summary>
        /// The field attribute keeps subscribers out of serialization.
        /// </summary>
        [field: NonSerialized] public event Action<object, string> DataError;

        public void Publish(string message)
        {
            // Does nothing when nobody has subscribed.
            DataError?.Invoke(this, message);
        }

        private InputOutputModel _model;

        private string _comment;
        /// <summary>
        /// Rebuilt by Initialize each time the model is set, and read by GetPropertyDescriptors.
        /// </summary>
        [NonSerialized] private List<ParameterViewModel> _parameterViewModels;
        /// <summary>
        /// Serialize reads Value, so this must first be set by the second constructor or by
        /// OnDeserialized.
        /// </summary>
        [NonSerialized] private Lazy<JsonSerializerOptions> _serializerOptions;

        /// <summary>
        /// Leaves all fields null; Model must be set before the parameter members are used.
        /// </summary>
        public UniversalModuleProperties()
        {
        }

        public UniversalModuleProperties(IModelInfo model,
            JsonSerializerOptions serializerOptions)
        {
            // The options are shared with the module. The Model setter then checks the model type
            // and builds the view models.
            _serializerOptions = new Lazy<JsonSerializerOptions>(() => serializerOptions);
            Model = model;
        }

        public string
            Comment
        {
            set => _comment = value;
            get => _comment;
        }

        [Browsable(false)]
        public IModelInfo
            Model
        {
            set
            {
                // Only an InputOutputModel is accepted; anything else, including null, throws
                // ArgumentException.
                if (!(value is InputOutputModel inputOutputModel))
                {
                    throw new ArgumentException(@"Model");
                }

                _model = inputOutputModel;
                // Rebuilds the view models, so properties queried afterwards reflect the new
                // model.
                Initialize();
            }
            get => _model;
        }

        public IEnumerable<IParameterModel>
            GetParameterModels()
        {
            return _model.GetParameterModels();
        }

        public IEnumerable<IParameter>
            GetDeviceParameters(IDeviceParameterFactory parameterFactory)
        {
            return _model.GetDeviceParameters(parameterFactory);
        }

        [Obsolete]
        public void
            OnDeserialized(IDynamicElement parentElement)
        {
            // Recreates options equivalent to the module's, because they were not serialized with
            // this object.
            _serializerOptions = new Lazy<JsonSerializerOptions>(() => new JsonSerializerOptions
            {
                Converters = { new ObjectToInferredTypesConverter() }
            });

            Initialize();
        }

        private void
            Initialize()
        {
            // Each view model gets the converter and display name registered for its parameter's
            // type name.
            _parameterViewModels = _model.GetParameterModels()
                .Select(item => new ParameterViewModel(
                    item,
                    _model.GetTypeConverter(item.ParameterDescriptor.TypeName),
                    _model.GetTypeDisplayName(item.ParameterDescriptor.TypeName))
                ).ToList();
        }

        public AttributeCollection
            GetAttributes()
        {
            return TypeDescriptor.GetAttributes(this, true);
        }

        public string
            GetClassName()
        {
            return TypeDescriptor.GetClassName(this, true);
        }

        public string
            GetComponentName()
        {
            return TypeDescriptor.GetComponentName(this, true);
        }

        public TypeConverter
            GetConverter()
        {
            return TypeDescriptor.GetConverter(this, true);
        }

        public EventDescriptor
            GetDefaultEvent()
        {
            return TypeDescriptor.GetDefaultEvent(this, true);
        }

        public PropertyDescriptor
            GetDefaultProperty()
        {
            return null;
        }

        public object
            GetEditor(Type editorBaseType)
        {
            return TypeDescriptor.GetEditor(this, editorBaseType, true);
        }

        public EventDescriptorCollection
            GetEvents()
        {
            return TypeDescriptor.GetEvents(this, true);
        }

        public EventDescriptorCollection
            GetEvents(Attribute[] attributes)
        {
            return TypeDescriptor.GetEvents(this, attributes, true);
        }

        public PropertyDescriptorCollection
            GetProperties()
        {
            return GetProperties(new Attribute[0]);
        }

        public PropertyDescriptorCollection
            GetProperties(Attribute[] attributes)
        {
            // The attribute filter is not applied. Every parameter yields a descriptor, and hidden
            // ones carry Browsable(false).
            return new PropertyDescriptorCollection(GetPropertyDescriptors().ToArray());
        }

        private IEnumerable<PropertyDescriptor>
            GetPropertyDescriptors()
        {
            var result = new List<PropertyDescriptor>();
            foreach (var parameter in _parameterViewModels)
            {
                // RefreshProperties.All makes the grid re-query every property after an edit. This
                // recalculates visibility that depends on the values of other parameters.
                var attributes = new List<Attribute>
                {
                    new CategoryAttribute(parameter.GroupName),
                    new DisplayNameAttribute(parameter.DisplayName),
                    new DescriptionAttribute(parameter.Description),
                    new ReadOnlyAttribute(parameter.IsReadOnly),
                    new RefreshPropertiesAttribute(RefreshProperties.All)
                };

                // Each parameter is weighed against all the others to decide whether it is shown.
                attributes.AddRange(
                    BuildAdditionalAttributes(
                        parameter,
                        _parameterViewModels.Except(new[] { parameter })
                    )
                );

                var prop = new ParameterPropertyDescriptor(
                    parameter,
                    typeof(ParameterViewModel).GetProperty(
                        ExtensionMethods.GetPropertyName<object>(() => parameter.ParameterValue)),
                    attributes.ToArray(),
                    this);

                result.Add(prop);
            }

            return result;
        }

        private IEnumerable<Attribute>
            BuildAdditionalAttributes(ParameterViewModel parameter,
                IEnumerable<ParameterViewModel> otherParameters)
        {
            // A parameter judged unused, given the models of the other parameters, is hidden from
            // the grid rather than removed.
            if (!ParameterUsageFiltration.ShouldParameterBeUsed(parameter.Model, otherParameters.Select(p => p.Model),
                _model.GetTypeConverter))
            {
                return new Attribute[] { new BrowsableAttribute(false) };
            }

            return Enumerable.Empty<Attribute>();
        }

        public object
            GetPropertyOwner(PropertyDescriptor pd)
        {
            return this;
        }

        public object
            Clone()
        {
            // Returns this same instance, not a copy.
            return this;
        }

        public IEnumerable<IParameter>
            GetStructureParameters(IDeviceParameterFactory parameterFactory)
        {
            return _model.GetDeviceStructureParameters(parameterFactory);
        }

        public void
            CopyTo(object other)
        {
            if (!(other is UniversalModuleProperties universalModuleProperties))
            {
                throw new InvalidOperationException();
            }

            // Comment is copied before the value checks that may throw.
            universalModuleProperties.Comment = Comment;

            var values = _model.GetParameterModels().Select(item => item.ParameterValue).ToArray();
            // Both sides call GetParameterModels, so this throws if a second enumeration yields a
            // different count.
            if (values.Length != _model.GetParameterModels().Count())
            {
                throw new InvalidOperationException();
            }

            // Values are matched by position: the loop runs over the target's parameters and reads
            // the source value at the same index. Both models must therefore list their parameters
            // in the same order, and the target must not have more parameters than the source.
            var paramModel = universalModuleProperties._model.GetParameterModels().ToArray();
            for (var i = 0; i < paramModel.Length; i++)
            {
                paramModel[i].ParameterValue = values[i];
            }
        }

        public string
            Serialize()
        {
            // The model snapshot becomes a store object written with the inferred-type converter,
            // which is the shape UniversalModule.Deserialize reads back.
            var store = InputOutputStoreModel.From(_model.CreateSnapshot());
            return JsonSerializer.Serialize(store, _serializerOptions.Value);
        }
    }
}
