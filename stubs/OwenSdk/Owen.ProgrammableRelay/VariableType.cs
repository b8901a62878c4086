// Stand-in for the vendor library's type of a diagram element's port.
namespace Owen.ProgrammableRelay
{
    public enum VariableType
    {
        Analog,
        DiscretDataGram,
        Discret,
        PwmOutput
    }
}
