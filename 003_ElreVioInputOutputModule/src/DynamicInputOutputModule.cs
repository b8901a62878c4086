/*
 * Builds dynamic input/output elements whose parameter list comes from the host instead of being
 * fixed. CreateModel asks the host, as an IInputOutputParameterHost, for the container's parameter
 * descriptions and wraps each one in a ParameterModel, keyed by parameter id and variable index.
 * Deserialize rebuilds the same kind of model from JSON and uses the host as the description
 * deserializer. Both depend on the host stored by Initialize. No node container is produced, so
 * only the model and its property object are used.
 */
using System;
using System.ComponentModel.Composition;
using System.Linq;
using System.Text.Json;
using ElreVio.InputOutputModule.ElementProperties;
using ElreVio.InputOutputModule.Models;
using ElreVio.InputOutputModule.Serialization;
using Owen.ExternalInterfaces;
using Owen.ExternalInterfaces.Interfaces;
using Owen.ProgrammableRelay;
using Owen.ProgrammableRelay.ContainersVer2.InputOutputDescriptions;
using Owen.ProgrammableRelay.Types;

namespace ElreVio.InputOutputModule
{
	[Export(typeof(IInputOutputModule))]
	[ExportMetadata("ModuleName", "DynamicInputOutputModule")]
	[ExportMetadata("Company", "ElreVio-Kharkiv")]
	[ExportMetadata("Company_old", "Owen-Moscow")]
	public sealed class DynamicInputOutputModule : IInputOutputModule
	{
		IModuleHost _host;

		public string GroupName => Properties.Resources.Discrete;

        public IDynamicElementProperties CreateElementProperties(IDynamicElement dynamicElement, IModelInfo model) => new DynamicInputOutputProperties((DynamicInputOutputModel)model, dynamicElement);
        public void Initialize(IModuleHost host) => _host = host;

        public INodeContainer CreateNodeContainer(IModelInfo model) => default;

        public IModelInfo CreateModel(IInputOutputDescription inOutDescription)
        {
            // Only the concrete InputOutputDescription carries VariableIndex. Any other
            // IInputOutputDescription, or null, fails the pattern and throws
            // InvalidOperationException.
            if (!(inOutDescription is InputOutputDescription ioDescription))
                throw new InvalidOperationException();

            // This also throws when Initialize has not run, because a null host matches no type
            // pattern.
            if (!(_host is IInputOutputParameterHost parameterHost))
                throw new InvalidOperationException();

            // The host is queried here, but Select is deferred, so the ParameterModel objects are
            // created only when the sequence is enumerated.
            var modelCollection = parameterHost.GetInOutContainerParameterDescriptions(ioDescription)
                .Select(item => new ParameterModel(item));

            return new DynamicInputOutputModel(modelCollection, new InputOutputIdentificator(ioDescription.ParameterId, ioDescription.VariableIndex));
        }
        /// <summary>
        /// If the host is not IModelDeserializable the translator throws ArgumentNullException; a
        /// JSON "null" throws JsonException.
        /// </summary>
        public IModelInfo Deserialize(string data) => InputOutputTranslator.From(JsonSerializer.Deserialize<DynamicInputOutputStoreModel>(data) ?? throw new JsonException(), _host as IModelDeserializable<IContainerInputOutputParameterDescription>);
    }
}
