/*
 * Properties for a discrete output that keep Comment in their own property and write it back into
 * the model only when serializing; no device parameters are produced.
 */
using ElreVio.InputOutputModule.Models;
using ElreVio.InputOutputModule.Serialization;
using Owen.ExternalInterfaces;
using Owen.ExternalInterfaces.Descriptions.DynamicElements;
using Owen.General.Annotations;
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace ElreVio.InputOutputModule.ElementProperties
{
    [Serializable]
    internal sealed class DiscreteOutputProperties : BaseElementProperties, IModelSerializable
        
    {
        #region Fields
        private readonly IModelInfo _modelInfo;
        #endregion

        #region Dynamic Element Properties

        public override IModelInfo Model => _modelInfo;

        public DiscreteOutputProperties()
        { }

        public DiscreteOutputProperties([CanBeNull] IModelInfo modelInfo)
        {
            _modelInfo = modelInfo;
            // The model is read as a DiscreteInputModel; a null model leaves Comment null.
            Comment = ((DiscreteInputModel)modelInfo)?.Comment;
        }
        #endregion

        public override string Comment { get; set; }
        private bool ShouldSerializeComment() => false;

        public override IEnumerable<IParameter> GetDeviceParameters(IDeviceParameterFactory parameterFactory)
        {
            yield break;
        }

        public string Serialize()
        {
            if (_modelInfo == null)
            {
                // Without a model there is nothing to serialize, so null is returned.
                return null;
            }

            var inputModel = (DiscreteInputModel)_modelInfo;

            // The edited Comment is copied into the model so the JSON carries it.
            inputModel.Comment = Comment;

            return JsonSerializer.Serialize(InputOutputTranslator.To(inputModel));
        }

    }
}
