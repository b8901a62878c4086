/*
 * Holds in-memory template copies of RS-485 device models and turns one of them into JSON. Save
 * builds a fresh model of the matching kind, fills it through CopyModelInfo and appends it to a
 * list. SerializeByUniqueId then finds that copy in the list by unique id. RemoveNotArchive prunes
 * templates whose Archive flag is false, so callers run it before adding a new template.
 */
using ElreVio.InterfaceRs485.Models;
using Owen.ExternalInterfaces.Interfaces;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Text.Json;

namespace ElreVio.InterfaceRs485.Adapters
{
    internal class DeviceTemplateRepository
    {

        /// <summary>
        /// Takes the first template with this id. Passing the runtime type makes System.Text.Json
        /// write the derived model's own properties, not only those of BaseRs485DeviceModel. Throws
        /// when Save added nothing under that id.
        /// </summary>
        internal string SerializeByUniqueId(ulong id)
        {
            var item = templates.FirstOrDefault(p => p.UniqueId == id);
            if (item == null)
                throw new InvalidOperationException(Properties.Resources.DeviceNotFoundId);


            return JsonSerializer.Serialize(item, item.GetType());
        }

        private readonly List<BaseRs485DeviceModel> templates = new List<BaseRs485DeviceModel>();

        /// <summary>
        /// A gateway on an Rs485Network becomes a GatewayRs485DeviceModel with the gateway's id and
        /// mode. Otherwise a DeviceRs485Model is built only when model.Device is one, keyed by that
        /// device's id. Any other model adds no template.
        /// </summary>
        internal void Save(BaseRs485DeviceModel model, bool clearDescription = false)
        {
            if (model is Gateway gateway && gateway.GateNetwork is Gateway.Rs485Network)
            {
                var resultModel = new GatewayRs485DeviceModel(gateway.UniqueId, gateway.Mode);
                CopyModelInfo(model, clearDescription, resultModel);
                templates.Add(resultModel);
                return;
            }

            if (model.Device is DeviceRs485Model rs485DeviceModel)
            {
                var resultModel = new DeviceRs485Model(rs485DeviceModel.UniqueId);
                CopyModelInfo(model, clearDescription, resultModel);
                templates.Add(resultModel);
            }
        }

        private void CopyModelInfo(BaseRs485DeviceModel model, bool clearDescription, BaseRs485DeviceModel resultModel)
        {
            resultModel.Archive = model.Archive;
            resultModel.Attempts = model.Attempts;
            resultModel.Address = model.Address;
            resultModel.IsElderRegForward = model.IsElderRegForward;
            resultModel.IsElderByteForward = model.IsElderByteForward;
            resultModel.Format = model.Format;
            resultModel.Mode = model.Mode;
            resultModel.Polling = model.Polling;
            resultModel.TimeOut = model.TimeOut;
            resultModel.NeedUpdateBitfield = model.NeedUpdateBitfield;
            resultModel.Name = model.Name;
            resultModel.TimeStamp = model.TimeStamp;
            resultModel.Version = model.Version;

            // With clearDescription set, the copy keeps its own Comment and both variable
            // descriptors. Variable comments below are copied either way.
            if (!clearDescription)
            {
                resultModel.Comment = model.Comment;
                resultModel.StatusVariableDescriptor = model.StatusVariableDescriptor?.Clone();
                resultModel.EnablePollingVariableDescriptor = model.EnablePollingVariableDescriptor?.Clone();
            }

            var collection = model.GetDeviceVariables();
            foreach (var mode in collection)
            {
                // Variables that are not Rs485VariableModel are skipped, so the template holds
                // only those.
                if (!(mode is Rs485VariableModel rs485VariableMode))
                    continue;

                var variableModel = new Rs485VariableModel(rs485VariableMode.UniqueId, rs485VariableMode.Type)
                {
                    Archive = rs485VariableMode.Archive,
                    Comment = rs485VariableMode.Comment,
                    Name = rs485VariableMode.Name,
                    Register = rs485VariableMode.Register,
                    TimeStamp = rs485VariableMode.TimeStamp,
                    Version = rs485VariableMode.Version,
                    Bit = rs485VariableMode.Bit
                };
                resultModel.AddVariable(variableModel);
            }
        }

        /// <summary>
        /// Removes every template whose Archive flag is false; the loop ends on the first pass that
        /// removes none.
        /// </summary>
        internal void RemoveNotArchive()
        {
            while (templates.RemoveAll(e => !e.Archive) != 0) { }
        }
    }
}
