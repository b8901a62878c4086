/*
 * Registers an analog output element with MEF under the analog group. Only GroupName and
 * CreateElementProperties produce anything. The properties object is built without the element or
 * the model. Model creation, deserialization and node container creation return null, and
 * Initialize and SetDescription ignore their arguments.
 */
using System.ComponentModel.Composition;
using ElreVio.InputOutputModule.ElementProperties;
using ElreVio.InputOutputModule.Models;
using ElreVio.InputOutputModule.Properties;
using Owen.ExternalInterfaces;
using Owen.ExternalInterfaces.Interfaces;
using Owen.ProgrammableRelay;
using Owen.ProgrammableRelay.Types;

namespace ElreVio.InputOutputModule
{
	[Export(typeof(IInputOutputModule))]
	[ExportMetadata("ModuleName", "AnaloqueOutputModule")]
	[ExportMetadata("Company", "ElreVio-Kharkiv")]
	[ExportMetadata("Company_old", "Owen-Moscow")]
	public sealed class AnaloqueOutputModule : IInputOutputModule
	{
        public string GroupName => Resources.Analog;

        public void SetDescription(InOutDescription inOutDescription) { }

        public IDynamicElementProperties CreateElementProperties(IDynamicElement dynamicElement, IModelInfo model) => new AnaloqueOutputProperties();
        public void Initialize(IModuleHost host) {}

		public INodeContainer CreateNodeContainer(IModelInfo model) => default;

        public IModelInfo CreateModel(IInputOutputDescription inOutDescription) => null;

        public IModelInfo Deserialize(string data) => null;
    }
}
