// Stand-in for the IDE SDK's item of a visualization (an element of a screen).
namespace Owen.ExternalInterfaces.Interfaces
{
    public interface IVisualizationItem
    {
    }
}
