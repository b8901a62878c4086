/*
 * Code action that marks a jump to an element's usage; its two constructors pass their arguments
 * straight to GotoCodeAction unchanged.
 */
using ElreVio.STLanguage.SourceModel;
using ElreVio.STLanguage.SyntaxTree;

namespace ElreVio.STLanguage.SourceModel.CodeActions
{
	public class GotoUsageAction : GotoCodeAction
	{
		public GotoUsageAction(ICodeElement element, string sourceFile)
			: base(element, sourceFile) { }

		public GotoUsageAction(int offset, int length, int line, int column, string sourceFile)
			: base(offset, length, line, column, sourceFile) { }
	}
}
