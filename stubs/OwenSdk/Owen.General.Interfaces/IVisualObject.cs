// Stand-in for the IDE SDK's compiled visualization, which the builder writes into the program.
namespace Owen.General.Interfaces
{
    public interface IVisualObject
    {
    }
}
