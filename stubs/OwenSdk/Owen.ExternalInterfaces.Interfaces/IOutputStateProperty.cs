// Stand-in for the IDE SDK's element properties that tell from an output's online value whether it is on.
namespace Owen.ExternalInterfaces.Interfaces
{
    public interface IOutputStateProperty
    {
        bool IsOn(byte[] value);
    }
}
