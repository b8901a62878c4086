/*
 * Exposes the discrete input element to the host through MEF. Initialize stores the host, and
 * CreateModel later reads it as an IDeviceDescriptor to learn whether the device can filter
 * inputs, so Initialize must come first. Models from CreateModel or Deserialize flow into
 * CreateNodeContainer, which wraps them in a presenter and a view. They also go to
 * CreateElementProperties for the property editor.
 */
using System.ComponentModel.Composition;
using System.Drawing;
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

	[ExportMetadata("ModuleName", "DiscreteInputModule")]
	[ExportMetadata("Company", "ElreVio-Kharkiv")]
	[ExportMetadata("Company_old", "Owen-Moscow")]
	public sealed class DiscreteInputModule : IInputOutputModule
	{
		/// <summary>
		/// Null until Initialize runs. CreateModel casts it and calls GetDeviceDescription on the
		/// result, so calling CreateModel first throws NullReferenceException.
		/// </summary>
		IModuleHost _host;

		public string GroupName => Resources.Discrete;

        public void SetDescription(InOutDescription inOutDescription) { }

        public IDynamicElementProperties CreateElementProperties(IDynamicElement dynamicElement, IModelInfo model) => new DiscreteInputProperties((DiscreteInputModel)model); 
        public void Initialize(IModuleHost host) => _host = host;

		public INodeContainer CreateNodeContainer(IModelInfo model)
		{
			DiscreteInputModel discreteInputModel = (DiscreteInputModel)model;
			DiscreteInputPresenter presenter = new DiscreteInputPresenter(discreteInputModel);
			return new DiscreteInputView(presenter);
		}

        public Image GetIcon() => null;

        /// <summary>
        /// The device's CanFilterInput flag is read once and passed as a bool when the model is
        /// created. A later change in the device description does not reach a model that already
        /// exists.
        /// </summary>
        public IModelInfo CreateModel(IInputOutputDescription inOutDescription) => new DiscreteInputModel(inOutDescription.ParameterId, ((IDeviceDescriptor)_host).GetDeviceDescription().CanFilterInput);
        /// <summary>
        /// As in the analog module, a JSON literal "null" is turned into a JsonException instead
        /// of reaching the translator.
        /// </summary>
        public IModelInfo Deserialize(string data) => InputOutputTranslator.From(JsonSerializer.Deserialize<DiscreteInputStoreModel>(data) ?? throw new JsonException());
    }
}
