/*
 * Shared base that lets the loop-placement analyzer match both exit and continue with a single
 * type test.
 */
namespace ElreVio.STLanguage.SyntaxTree.Statements
{
    public abstract class CycleFlowControlStatement : BaseStatement
    {
        protected CycleFlowControlStatement(ICodeElement element) : base(element)
        {
        }
    }
}
