/*
 * Saves an RS-485 device model into a template repository after rejecting a null model and pruning
 * non-archive templates.
 */
using ElreVio.InterfaceRs485.Adapters;
using ElreVio.InterfaceRs485.Models;
using System;

namespace ElreVio.InterfaceRs485.Application
{
    internal class SaveDeviceTemplateService
    {
        private readonly DeviceTemplateRepository _template;

        public SaveDeviceTemplateService(DeviceTemplateRepository template)
        {
            _template = template;
        }

        internal void Save(BaseRs485DeviceModel model, bool clearDescription = false)
        {
            if (model == null)
                throw  new ArgumentNullException(nameof(model));

            // Pruning comes first, so the template added next survives this call even when its
            // Archive flag is false.
            _template.RemoveNotArchive();
            _template.Save(model, clearDescription);
        }
    }
}
