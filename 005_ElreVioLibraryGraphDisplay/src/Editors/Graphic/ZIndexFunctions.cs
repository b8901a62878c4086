/*
 * Reorders selected controls within the editor's control list, treated as z-order: bottom moves to
 * index 0 and top to the last index. Up and down find the lowest list index among the selected
 * controls and move the group to one above or one below it.
 */
using System.Collections.Generic;
using System.Linq;
using ElreVio.GraphicInterfaces;

namespace ElreVio.LibraryGraphDisplay.Editors.Graphic
{
	internal static class ZIndexFunctions
	{
		public static void MoveAllSelectedUp(VisualEditorModel model, IEnumerable<VisualControlModel> selected)
		{
			var list = selected.ToList();
			var controlList = model.ControlElements.ToList();
			// Selected controls absent from the list give -1 and are skipped; if none remain, Min
			// throws InvalidOperationException. For example, indices 2 and 5 give a target of 3.
			var transpose = list.Select(c => controlList.IndexOf(c)).Where(i => i >= 0).Min();
			model.MoveVisualControls(list, transpose + 1);
		}

		public static void MoveAllSelectedDown(VisualEditorModel model, IEnumerable<VisualControlModel> selected)
		{
			var list = selected.ToList();
			var controlList = model.ControlElements.ToList();
			var transpose = list.Select(c => controlList.IndexOf(c)).Where(i => i >= 0).Min();
			// Uses the same lowest index as moving up, e.g. indices 2 and 5 give a target of 1.
			model.MoveVisualControls(list, transpose - 1);
		}

		public static void MoveAllSelectedToTop(VisualEditorModel model, IEnumerable<VisualControlModel> selected)
		{
			// The target is the last index, e.g. 9 for ten controls.
			model.MoveVisualControls(selected, model.ControlElements.Count() - 1);
		}

		public static void MoveAllSelectedToBottom(VisualEditorModel model, IEnumerable<VisualControlModel> selected)
		{
			model.MoveVisualControls(selected, 0);
		}
	}
}
