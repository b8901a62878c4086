// Stand-in for the IDE SDK's compiled transition of a screen: where to and on what condition.
namespace Owen.ProgrammableRelay.VisualStructures
{
    public class TransitionVisualObject : VisualObject
    {
        public TransitionVisualObject(VisualBaseProperty screen, VisualBaseProperty condition) : base(new[] { screen, condition })
        {
        }
    }
}
