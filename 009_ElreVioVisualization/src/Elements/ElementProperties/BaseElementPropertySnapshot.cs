/*
 * Common abstract base from which the element property snapshot types derive; it holds no state.
 */
namespace ElreVio.Visualization.Elements.ElementProperties;

public abstract class BaseElementPropertySnapshot
{
    protected BaseElementPropertySnapshot()
    {
    }
}
