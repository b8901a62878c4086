// Stand-in for the vendor library Owen.General: a variable as the code generator places it in the program.
namespace Owen.General.Interfaces
{
    public interface IRealVariable
    {
    }
}
