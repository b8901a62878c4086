using Owen.ProgrammableRelay.ContainersVer2.InputOutputDescriptions;

namespace ElreVio.InputOutputModule.Serialization
{
    /// <summary>
    /// Flat copy of an input or output identificator for saving: its parameter index and variable index.
    /// </summary>
    public class InputOutputIdentificatorStoreModel
    {
        public int ParameterId { get; init; }
        public int VariableIndex { get; init; }

        public static InputOutputIdentificatorStoreModel From(InputOutputIdentificator identificator)
        {
            return new InputOutputIdentificatorStoreModel
            {
                ParameterId = identificator.ParameterId,
                VariableIndex = identificator.VariableIndex
            };
        }
    }
}
