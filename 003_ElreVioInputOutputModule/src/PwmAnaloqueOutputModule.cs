/*
 * Exported through MEF as an IInputOutputModule for hosts to find by its metadata, the module
 * makes a PwmAnalogOutputModel from a description's parameter id, wraps such a model in
 * PwmAnalogOutputProperties for editing, and restores models from JSON through a store model and
 * InputOutputTranslator. Initialize and SetDescription do nothing, and no node container, type
 * name or icon is offered.
 */
using ElreVio.InputOutputModule.ElementProperties;
using ElreVio.InputOutputModule.Models;
using ElreVio.InputOutputModule.Properties;
using ElreVio.InputOutputModule.Serialization;
using Owen.ExternalInterfaces;
using Owen.ExternalInterfaces.Interfaces;
using Owen.ProgrammableRelay;
using System;
using System.ComponentModel.Composition;
using System.Drawing;
using System.Text.Json;

namespace ElreVio.InputOutputModule
{
    [Export(typeof(IInputOutputModule))]
    [ExportMetadata("ModuleName", "PwmAnaloqueOutputModule")]
    [ExportMetadata("Company", "ElreVio-Kharkiv")]
    [ExportMetadata("Company_old", "Owen-Moscow")]
    public sealed class PwmAnaloqueOutputModule : IInputOutputModule
    {
        public string GroupName => Resources.Discrete;
        public void SetDescription(InOutDescription inOutDescription)
        {
        }


        /// <summary>
        /// Создает настраиваемый объект динамического элемента.
        /// </summary>
        public IDynamicElementProperties CreateElementProperties(
            IDynamicElement dynamicElement, 
            IModelInfo model)
        {
            // The `as` cast turns a model of any other type into null, which is passed on to the
            // properties object unchanged.
            PwmAnalogOutputModel modelInfo = model as PwmAnalogOutputModel;
            return new PwmAnalogOutputProperties(modelInfo, dynamicElement);
        }

        public void Initialize(IModuleHost host) { }

        public INodeContainer CreateNodeContainer(IModelInfo model)
        {
            // Callers get null, so they must handle this module having no node container.
            return null;
        }

        public string GetTypeName()
        {
            // Both the type name and the icon throw NotSupportedException when requested.
            throw new NotSupportedException();
        }

        public Image GetIcon()
        {
            throw new NotSupportedException();
        }

        public IModelInfo CreateModel(IInputOutputDescription inOutDescription)
        {
            // Only the parameter id is taken from the description.
            return new PwmAnalogOutputModel(inOutDescription.ParameterId);
        }

        public IModelInfo Deserialize(string data)
        {
            // Stored JSON is read into the store model first, then translated into the runtime
            // model. Malformed text or a JSON "null" throws JsonException, and null data throws
            // ArgumentNullException.
            return InputOutputTranslator.From(JsonSerializer.Deserialize
                <PwmAnalogOutputStoreModel>(data) ?? throw new JsonException());
        }
    }
}
