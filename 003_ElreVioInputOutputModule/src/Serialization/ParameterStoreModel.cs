/*
 * Stores one parameter as its descriptor serialized to JSON text plus its value kept as an object.
 */
using ElreVio.InputOutputModule.Models;
using System.Text.Json;

namespace ElreVio.InputOutputModule.Serialization
{
    public class ParameterStoreModel
    {
        public string SerializedParameterDescription { get; init; }
        public object Value { get; init; }

        public static ParameterStoreModel From(ParameterModel model)
        {
            return new ParameterStoreModel
            {
                SerializedParameterDescription = JsonSerializer.Serialize<object>(model.ParameterDescriptor),
                Value = model.ParameterValue
            };
        }
    }
}
