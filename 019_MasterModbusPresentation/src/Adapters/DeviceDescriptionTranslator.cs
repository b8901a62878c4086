/*
 * Parses a device description JSON string and turns each element of DeviceFamily.DeviceInterfaces
 * into an InterfaceDescriptionData record.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using MasterModbus.Application.BoundaryDataObjects;
using MasterModbus.Domain;

namespace MasterModbus.Presentation.Adapters
{
    /// <summary>
    /// Выполняет трансляцию описания устройства в описания интерфейсов.
    /// </summary>
    internal sealed class DeviceDescriptionTranslator
    {
        internal static IEnumerable<InterfaceDescriptionData> ConvertInterfaceDescriptionsFrom(
            string deviceDescription)
        {
            var jsonNode = JsonNode.Parse(deviceDescription);

            // A missing Name or DisplayName becomes null, a missing InterfaceType becomes the enum
            // default, and a missing MaxDeviceCount becomes -1. If any step of the path is absent,
            // or the input is JSON null, InvalidOperationException is thrown. The Select runs
            // lazily, so the items are read only when the result is enumerated.
            return jsonNode?["DeviceFamily"]?["DeviceInterfaces"]?.AsArray().Select(
                item => new InterfaceDescriptionData(item["Name"]?.GetValue<string>(),
                    item["DisplayName"]?.GetValue<string>(),
                    (InterfaceType)(item["InterfaceType"]?.GetValue<int>() ?? default),
                    item["MaxDeviceCount"]?.GetValue<int>() ?? -1)
            ) ?? throw new InvalidOperationException();
        }
    }
}
