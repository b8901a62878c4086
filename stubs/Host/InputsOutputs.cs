// Stand-in for the device's description as the IDE reads it from the device's files: its name and its inputs
// and outputs, one of each kind that the input/output modules make (each names its module and parameter index;
// the universal input its description files, the container-described input its container).
using Owen.ProgrammableRelay;
using Owen.ProgrammableRelay.ContainersVer2.InputOutputDescriptions;

namespace Host
{
    public static class InputsOutputs
    {
        public static DeviceDescription Create()
        {
            return new DeviceDescription
            {
                Name = "PR200",
                CanFilterInput = true,
                InputDescriptions =
                {
                    new InOutDescription { ModuleName = "AnaloqueInputModule", ParameterId = 0 },
                    new InOutDescription { ModuleName = "DiscreteInputModule", ParameterId = 1 },
                    new InOutDescription
                    {
                        ModuleName = "TableViewModule",
                        ParameterId = 2,
                        ParametersFileSource = "UniversalInputOutput/Parameters.xml",
                        ParameterTypesFileSource = "UniversalInputOutput/ParameterTypes.xml"
                    },
                    new InputOutputDescription
                    {
                        ModuleName = "DynamicInputOutputModule",
                        ParameterId = 3,
                        ContainerName = Containers.UniversalInput,
                        ModeParamId = Containers.ModeId,
                        PinType = VariableType.Analog,
                        ParameterMap = new ParameterMap { TypeByModeValue = { ["0"] = VariableType.Analog, ["1"] = VariableType.DiscretDataGram } }
                    }
                },
                OutputDescriptions =
                {
                    new InOutDescription { ModuleName = "DiscreteOutputModule", ParameterId = 0 },
                    new InOutDescription { ModuleName = "PwmAnaloqueOutputModule", ParameterId = 1 },
                    new InOutDescription { ModuleName = "AnaloqueOutputModule", ParameterId = 2 }
                }
            };
        }
    }
}
