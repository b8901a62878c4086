// Stand-in for the IDE SDK's variable with a value range.
namespace Owen.ProgrammableRelay
{
    public interface IVariableValueRange
    {
        T GetMaximumValue<T>();
    }
}
