/*
 * Backs a configurable input or output whose settings are device parameters held in a
 * DynamicInputOutputModel. The matching InputOutputDescription is looked up in a DeviceDescription
 * by the model's identificator, and from it the mode parameter is found by ModeParamId.
 * SetModeParameterValue keeps the element's port type in line with the mode value through the
 * description's ParameterMap, while UpdateModeParameterByPinType fills an empty mode value from
 * the pin type and reports it to a store updater. The element and updater aren't serialized, so
 * after Clone OnDeserialized restores the element and the updater starts unset.
 */
using ElreVio.InputOutputModule.Enums;
using ElreVio.InputOutputModule.Models;
using ElreVio.InputOutputModule.Serialization;
using Owen.ExternalInterfaces;
using Owen.ExternalInterfaces.Interfaces;
using Owen.ProgrammableRelay;
using Owen.ProgrammableRelay.ContainersVer2.InputOutputDescriptions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace ElreVio.InputOutputModule.ElementProperties
{
    [Serializable]
    internal sealed class DynamicInputOutputProperties : BaseElementProperties, IDynamicContainerProperty, IModelSerializable
    {
        #region Fields
        private readonly DynamicInputOutputModel _model;
        [NonSerialized]
        private IDynamicElement _element;
        [NonSerialized]
        private IUpdateStoreModelService _storeModelsUpdater;
        #endregion

        public DynamicInputOutputProperties()
        { }

        public DynamicInputOutputProperties(DynamicInputOutputModel model, IDynamicElement element)
        {
            _model = model;
            _element = element;
        }

        public override string Comment { get => _model.Comment; set => _model.Comment = value; }

        public override IModelInfo Model => _model;

        public override IEnumerable<IParameter> GetDeviceParameters(IDeviceParameterFactory parameterFactory)
        {
            // Throws on every call; this element's parameters are reached through
            // GetParameterModels.
            throw new NotSupportedException();
        }

        public override IEnumerable<IParameterModel> GetParameterModels()
        {
            return _model.ParameterModels;
        }

        public bool ContainsParameter(int id)
        {
           // Only ParameterModel entries are checked, matched by descriptor UniqueId.
           return _model.ParameterModels.OfType<ParameterModel>().Any(item => item.ParameterDescriptor.UniqueId == id);
        }

        public ValidationResult SetModeParameterValue(int id, object value, DeviceDescription deviceDescription)
        {
            try
            {
                var inOut = GetInputOutputDescriptionFrom(deviceDescription);

                // Any id other than the mode parameter's is accepted without storing anything.
                if (inOut.ModeParamId != id)
                {
                    return ValidationResult.Success;
                }

                if (inOut.ParameterMap == null)
                {
                    throw new InvalidOperationException(nameof(inOut.ParameterMap));
                }

                var modeParameter = GetModeParameterModel(inOut);

                var typeFromValue = inOut.ParameterMap.GetTypeByModeValue(value.ToString());

                if (typeFromValue == null)
                {
                    throw new InvalidOperationException(nameof(inOut.ParameterMap));
                }

                var typeFromCurrentMode = inOut.ParameterMap.GetTypeByModeValue(modeParameter.ParameterValue.ToString());

                if (typeFromCurrentMode == null)
                {
                    throw new InvalidOperationException(nameof(inOut.ParameterMap));
                }

                // Both mode values are mapped to port types; the element's port type changes only
                // when they differ, and it changes before the new value is stored, so a refusal
                // there leaves the old value in place.
                if(typeFromValue != typeFromCurrentMode)
                {
                    _element.SetPortType(typeFromValue.Value);
                }

                modeParameter.ParameterValue = value;

                return ValidationResult.Success;
            }
            catch (Exception ex)
            {
                // Every exception, including one from a null value or a missing mode parameter
                // model, becomes a failed ValidationResult carrying its message.
                return new ValidationResult(false, ex.Message);
            }
        }

        public void UpdateModeParameterByPinType(IUpdateStoreModelService updater, DeviceDescription deviceDescription)
        {
            // Once an updater has been stored, further calls throw; it is stored before the early
            // returns below.
            if (_storeModelsUpdater != null)
            {
                throw new InvalidOperationException($"{nameof(_storeModelsUpdater)}");
            }

            _storeModelsUpdater = updater;

            var inOutDescription = GetInputOutputDescriptionFrom(deviceDescription);

            var modeParameter = GetModeParameterModel(inOutDescription);

            if (modeParameter == null)
            {
                return;
            }

            // An existing mode value is kept; only an empty one is derived from the pin type.
            if (modeParameter.ParameterValue != null)
            {
                return;
            }


            var value = inOutDescription.ParameterMap.GetFirstValueByType(inOutDescription.PinType);

            // The store is updated before the in-memory parameter, keyed by container name,
            // parameter id and property name.
            _storeModelsUpdater.Update(inOutDescription.ContainerName, modeParameter.ParameterDescriptor.UniqueId, 
                modeParameter.ParameterDescriptor.PropertyName, value);

            modeParameter.ParameterValue = value; 
        }

        public InputOutputIdentificator GetInputOutputIdentificator()
        {
            return _model.InputOutputIdentificator;
        }

        public override void OnDeserialized(IDynamicElement parentElement)
        {
            base.OnDeserialized(parentElement);
            _element = parentElement;
        }

        public string Serialize()
        {
            var target = typeof(DynamicInputOutputStoreModel);

            // Passing the target type makes System.Text.Json write the members of
            // DynamicInputOutputStoreModel rather than those of the runtime type.
            return JsonSerializer.Serialize(InputOutputTranslator.To(_model), target);
        }

        private InputOutputDescription GetInputOutputDescriptionFrom(DeviceDescription deviceDescription)
        {
            // Inputs and outputs are searched together; no match throws InvalidOperationException,
            // and more than one match makes SingleOrDefault throw.
            return deviceDescription.InputDescriptions.Concat(deviceDescription.OutputDescriptions).OfType<InputOutputDescription>()
               .SingleOrDefault(item => item.Equals(_model.InputOutputIdentificator)) ?? throw new InvalidOperationException();
        }

        private ParameterModel GetModeParameterModel(InputOutputDescription inputOutputDescription)
        {
            // Returns null when no ParameterModel carries the description's ModeParamId.
            return _model.ParameterModels.OfType<ParameterModel>().FirstOrDefault(item => item.ParameterDescriptor.UniqueId == inputOutputDescription.ModeParamId);
        }
    }
}
