// Stand-in for the vendor library Owen.General: a variable of the built program.
namespace Owen.General.Interfaces
{
    public interface IRealVariable
    {
    }
}
