/*
 * Shows a control's "Strings" property as text and lets a double click open an editor over its
 * dynamic strings. The double-click handler builds the editor view model from the current group
 * and enters edit mode. Leaving edit mode reads the editor's strings, drops the editor, and
 * replaces the property value only when the new group differs.
 */
using System.Linq;
using ElreVio.GraphicInterfaces;
using ElreVio.LibraryGraphDisplay.ControlsProperties;
using ElreVio.LibraryGraphDisplay.ControlsProperties.Editors.DynamicStrings;
using ElreVio.LibraryGraphDisplay.ControlsProperties.Validators;
using ElreVio.LibraryGraphDisplay.Editors.Graphic;
using ElreVio.LibraryGraphDisplay.Models;
using ElreVio.LibraryGraphDisplay.Properties;
using ElreVio.LibraryGraphDisplay.WpfExtensions;
using GalaSoft.MvvmLight.Command;

namespace ElreVio.LibraryGraphDisplay.Editors.Graphic.Controls
{
	public class DynamicTextViewModel : VisualTextControlViewModel
	{
		private DynamicStringsEditorViewModel _editorViewModel;
		public DynamicTextViewModel(VisualControlModel model): base(model)
		{
			DoubleClickCommand = new RelayCommand(OnControlDoubleClick, false);
		}

		private void OnControlDoubleClick()
		{
			// A double click while already editing is ignored, so the open editor and its pending
			// edits are not replaced.
			if (IsInEditMode)
			{
				return;
			}

			// Any missing link (no property, a value that is not a group, or null Strings) yields
			// null; only DynamicString items are kept.
			var dynamicStrings = (_model.GetProperty("Strings")?.Value as IDynamicStringGroup)?.Strings?.OfType<DynamicString>();
			EditorViewModel = new DynamicStringsEditorViewModel(dynamicStrings);
			IsInEditMode = true;
		}

		public DynamicStringsEditorViewModel EditorViewModel
		{
			get => _editorViewModel;
			private set
			{
				_editorViewModel = value;
				RaisePropertyChanged(nameof(EditorViewModel));
			}
		}

		/// <summary>
		/// Falls back to the resource title when the property or its value is missing; otherwise
		/// the group's ToString is shown.
		/// </summary>
		public string Text => _model.GetProperty("Strings")?.Value?.ToString() ?? Resources.ControlDynamicTextTitle;


		public override bool IsInEditMode
		{
			set
			{
				base.IsInEditMode = value;
				var currentText = _model.GetProperty("Strings");

				// Entering edit mode, or a control without "Strings", needs no write-back.
				if (value || currentText == null)
				{
					return;
				}

				var strings = EditorViewModel?.StringsWithUniqueVariable;
				// The editor is released before the comparison, so it is dropped even when nothing
				// changed.
				EditorViewModel = null;
				if (strings == null)
				{
					return;
				}

				var newText = new DynamicStringGroup {DynamicStrings = strings};

				// An equal group is not assigned, so an unchanged edit leaves the stored value as
				// it was.
				if (currentText.Value is IDynamicStringGroup curr && curr.Equals(newText))
				{
					return;
				}

				currentText.Value = newText;
			}
		}
	}
}
