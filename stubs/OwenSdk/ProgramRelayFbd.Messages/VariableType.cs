// Stand-in for the host's program messages: the types of the user program's variables.
namespace ProgramRelayFbd.Messages
{
    public enum VariableType
    {
        Bool,
        Real,
        String,
        Datatime,
        Dint,
    }
}
