/*
 * Registers a discrete output element with MEF under the discrete group, built on the discrete
 * input model, presenter and view types. CreateModel makes a DiscreteInputModel with its filter
 * flag fixed to false, so it needs no host and Initialize ignores its argument.
 * CreateNodeContainer and Deserialize then work on that same model type.
 */
using System.ComponentModel.Composition;
using System.Text.Json;
using ElreVio.InputOutputModule.ElementProperties;
using ElreVio.InputOutputModule.Models;
using ElreVio.InputOutputModule.Presenters;
using ElreVio.InputOutputModule.Properties;
using ElreVio.InputOutputModule.Serialization;
using ElreVio.InputOutputModule.Views;
using Owen.ExternalInterfaces;
using Owen.ExternalInterfaces.Interfaces;
using Owen.ProgrammableRelay;
using Owen.ProgrammableRelay.Types;

namespace ElreVio.InputOutputModule
{
	[Export(typeof(IInputOutputModule))]
	[ExportMetadata("ModuleName", "DiscreteOutputModule")]
	[ExportMetadata("Company", "ElreVio-Kharkiv")]
	[ExportMetadata("Company_old", "Owen-Moscow")]
	public sealed class DiscreteOutputModule : IInputOutputModule
	{
		
        public string GroupName => Resources.Discrete;

		public IDynamicElementProperties CreateElementProperties(IDynamicElement dynamicElement, IModelInfo model) => new DiscreteOutputProperties(model);
        public void Initialize(IModuleHost host) { }

        public INodeContainer CreateNodeContainer(IModelInfo model)
		{
			// The cast requires a DiscreteInputModel, which both CreateModel and Deserialize
			// produce. Any other model type throws InvalidCastException.
			DiscreteInputModel discreteInputModel = (DiscreteInputModel)model;
			DiscreteInputPresenter presenter = new DiscreteInputPresenter(discreteInputModel);
			return new DiscreteInputView(presenter);
		}

        public IModelInfo CreateModel(IInputOutputDescription inOutDescription) => new DiscreteInputModel(inOutDescription.ParameterId, false);
        /// <summary>
        /// A null string gives a null model instead of an exception from the JSON parser; a JSON
        /// "null" throws JsonException.
        /// </summary>
        public IModelInfo Deserialize(string data) => data == null ? null : InputOutputTranslator.From(JsonSerializer.Deserialize<DiscreteInputStoreModel>(data) ?? throw new JsonException());
    }
}
