/*
 * Code action that marks a jump to an element's definition; its equality ignores position, so
 * actions for the same source file count as equal.
 */
using System.Collections.Generic;
using ElreVio.STLanguage.SourceModel;
using ElreVio.STLanguage.SyntaxTree;

namespace ElreVio.STLanguage.SourceModel.CodeActions
{
	public class GotoDefinitionAction : GotoCodeAction
	{
		#region constructor

		public GotoDefinitionAction(ICodeElement element, string sourceFile)
			: base(element, sourceFile) { }
		public GotoDefinitionAction(int offset, int length, int line, int column, string sourceFile)
			: base(offset, length, line, column, sourceFile) { }
		#endregion

		/// <summary>
		/// Only SourceFile is compared, so two actions at different offsets in the same file are
		/// equal; null and non-GotoDefinitionAction objects never are.
		/// </summary>
		public override bool Equals(object obj)
		{
			GotoDefinitionAction other = obj as GotoDefinitionAction;

			return other != null && SourceFile == other.SourceFile;
		}

		public override int GetHashCode()
		{
			// Hashes only SourceFile to stay consistent with Equals.
			int hashCode = -933339797;
			hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(SourceFile);
			return hashCode;
		}
	}
}
