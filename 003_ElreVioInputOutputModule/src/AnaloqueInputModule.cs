/*
 * Plugs the analog input element into the host through MEF. The host calls Initialize first, then
 * uses the module to build a model from a parameter description or from saved JSON, a
 * presenter-backed view for that model, and a property object for the editor. CreateNodeContainer
 * reuses the stored host as a device descriptor, so Initialize must run before any view is built.
 */
using System.ComponentModel.Composition;
using System.Text.Json;
using ElreVio.InputOutputModule.Models;
using ElreVio.InputOutputModule.Presenters;
using ElreVio.InputOutputModule.Properties;
using ElreVio.InputOutputModule.Serialization;
using ElreVio.InputOutputModule.Views;
using Owen.ExternalInterfaces;
using Owen.ExternalInterfaces.Interfaces;
using Owen.ProgrammableRelay;
using ElreVio.InputOutputModule.ElementProperties;
using Owen.ProgrammableRelay.Types;

namespace ElreVio.InputOutputModule
{
	[Export(typeof(IInputOutputModule))]
    [ExportMetadata("ModuleName", "AnaloqueInputModule")]
    [ExportMetadata("Company", "ElreVio-Kharkiv")]
    [ExportMetadata("Company_old", "Owen-Moscow")]

    public sealed class AnaloqueInputModule : IInputOutputModule
	{
		/// <summary>
		/// Set by Initialize and null until then. CreateNodeContainer casts it to
		/// IDeviceDescriptor, so a non-null host that does not implement that interface throws
		/// InvalidCastException.
		/// </summary>
		IModuleHost _host;

		public string GroupName => Resources.Analog;

        public void SetDescription(InOutDescription inOutDescription) { }
        /// <summary>
        /// The model is cast to AnalogInputModel, so a model that came from another module throws
        /// InvalidCastException.
        /// </summary>
        public IDynamicElementProperties CreateElementProperties(IDynamicElement dynamicElement, IModelInfo model) => new AnaloqueInputProperties((AnalogInputModel)model, dynamicElement);

        public void Initialize(IModuleHost host) => _host = host;

		public INodeContainer CreateNodeContainer(IModelInfo model)
		{
			AnalogInputModel analogInputModel = (AnalogInputModel)model;
			AnalogInputPresenter presenter = new AnalogInputPresenter(analogInputModel);
			return new AnalogInputView(presenter, (IDeviceDescriptor)_host);
		}

        public IModelInfo CreateModel(IInputOutputDescription inOutDescription) => new AnalogInputModel(inOutDescription.ParameterId);
        /// <summary>
        /// A JSON literal null is turned into JsonException, so the translator never receives a
        /// null store model.
        /// </summary>
        public IModelInfo Deserialize(string data) => InputOutputTranslator.From(JsonSerializer.Deserialize<AnalogInputStoreModel>(data) ?? throw new JsonException());
    }
}
