// Stand-in for the IDE SDK's variable types (also the type of a diagram element's port). The SDK names one
// type in several families (program variables TYPE_*, outputs, Modbus registers); the names of one type
// share its value. Types listed for the user carry a description.
using System.ComponentModel;

namespace Owen.ProgrammableRelay
{
    public enum VariableType
    {
        Unknown = -1,
        [Description("Boolean")]
        TYPE_BOOL = 0,
        [Description("Integer")]
        TYPE_DI32 = 1,
        [Description("Float")]
        Float = 2,
        AnalogShortInteger = 3,
        AnalogUnsignedShortInteger = 4,
        UINT32 = 5,
        Analog,
        DiscretDataGram,
        Discret,
        PwmOutput,
        DiscreteOutput = TYPE_BOOL,
        BinaryDiscrete = TYPE_BOOL,
        AnalogOutput = TYPE_DI32,
        AnalogString = TYPE_DI32,
        AnalogFloat = Float,
        Bit = TYPE_BOOL,
        Logic = TYPE_BOOL,
        Int = TYPE_DI32,
        TINT32 = TYPE_DI32,
        SignedInteger = TYPE_DI32,
        Unsigned32 = TYPE_DI32,
        TUINT32 = TYPE_DI32,
        UInt32 = UINT32,
        RP_TYPE_REAL = Float,
        UInt16 = AnalogUnsignedShortInteger,
        Unsigned16 = AnalogUnsignedShortInteger,
        String = 10,
        TSTRING_ARRAY = 11,
        Unsigned8 = 12,
        Hidden = 13,
        NonResolvedType = 14,
        Undefined = 15,
        Discrete = TYPE_BOOL
    }
}
