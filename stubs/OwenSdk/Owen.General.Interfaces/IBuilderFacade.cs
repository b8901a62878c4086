// Stand-in for the IDE SDK's program builder: the memory blocks a module reserves.
namespace Owen.General.Interfaces
{
    public interface IBuilderFacade
    {
        void ReserveSystemRamMemoryBlock(int size);

        void ReserveVisualizationRamMemoryBlock(int size);
    }
}
