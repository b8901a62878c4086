/*
 * Store form of a dynamic input/output. Each parameter model becomes a store record through
 * InputOutputTranslator.To, the identificator goes through its own store model, and the comment is
 * copied as is.
 */
using ElreVio.InputOutputModule.Models;
using Owen.ProgrammableRelay.ContainersVer2.InputOutputDescriptions;
using System.Linq;

namespace ElreVio.InputOutputModule.Serialization
{
    public class DynamicInputOutputStoreModel
    {
        public ParameterStoreModel[] ParameterModels { get; init; }
        public InputOutputIdentificatorStoreModel InputOutputIdentificator { get; init; }
        public string Comment { get; init; }

        public static DynamicInputOutputStoreModel From(DynamicInputOutputModel model)
        {
            return new DynamicInputOutputStoreModel
            {
                ParameterModels = model.ParameterModels
                                  .Cast<ParameterModel>()
                                  .Select(InputOutputTranslator.To)
                                  .ToArray(),
                InputOutputIdentificator = InputOutputIdentificatorStoreModel.From(model.InputOutputIdentificator),
                Comment = model.Comment
            };
        }
    }
}
