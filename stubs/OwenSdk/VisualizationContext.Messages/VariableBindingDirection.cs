// Stand-in for the host's visualization-context messages: how a property is bound to its variable.
namespace VisualizationContext.Messages
{
    public enum VariableBindingDirection
    {
        VariableToExpression,
        Bidirectional,
    }
}
