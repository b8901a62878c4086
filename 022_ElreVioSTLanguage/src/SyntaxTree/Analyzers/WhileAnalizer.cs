using ElreVio.STLanguage.Properties;
using ElreVio.STLanguage.SourceModel;
using ElreVio.STLanguage.SyntaxTree.Statements;


namespace ElreVio.STLanguage.SyntaxTree.Analyzers
{
    /// <summary>
    /// Validuje cyklus while.
    /// </summary>
    public class WhileAnalizer : ConditionalCycleAnalizer<WhileStatement>
    {
    }
}
