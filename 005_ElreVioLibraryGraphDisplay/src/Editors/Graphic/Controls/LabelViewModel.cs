/*
 * Wraps a control's required "Text" property for display and in-place editing, and reports
 * validation errors through IDataErrorInfo. Text reads and writes the property value directly,
 * Error runs the property's validator on the current text each time it is read, and a double click
 * enters edit mode.
 */
using System;
using System.ComponentModel;
using ElreVio.LibraryGraphDisplay.ControlsProperties;
using ElreVio.LibraryGraphDisplay.ControlsProperties.Validators;
using ElreVio.LibraryGraphDisplay.Editors.Graphic.Controls;
using ElreVio.LibraryGraphDisplay.Properties;
using System.Windows.Media;
using ElreVio.LibraryGraphDisplay.WpfExtensions;
using GalaSoft.MvvmLight.Command;

namespace ElreVio.LibraryGraphDisplay.Editors.Graphic.Controls
{
	public class LabelViewModel : VisualTextControlViewModel, IDataErrorInfo
	{
		private readonly BasePropertyElement _text;

		public LabelViewModel(VisualControlModel model) : base(model)
		{
			// Construction fails when the model has no "Text" property, so the other members use
			// _text without null checks.
			_text = model.GetProperty("Text") 
			        ?? throw new ArgumentNullException(Resources.ControlDoesnotHaveExpectedPropertyError + "Text");

			DoubleClickCommand = new RelayCommand(OnControlDoubleClick, false);
		}

		/// <summary>
		/// Every column gets the same message, because validation covers the whole text.
		/// </summary>
		public string this[string columnName] => Error;

		public string Text
		{
			// A value that is not a string reads as null.
			get => _text.Value as string;
			set => _text.Value = value;
		}

		public override Color BackgroundColor => _themeManager.CurrentTheme.ScreenBackgroundColor;

		public string Error => GetValidationError(Text); 

		private string GetValidationError(string text)
		{
			try
			{
				// The validator takes its value by ref, so the text is copied into an object
				// local; any adjusted value is discarded here.
				object validatedValue = text;
				_text.PropertyValidator?.Validate(ref validatedValue, _model);
				// An empty string means no error, which is also the result when the property has
				// no validator.
				return string.Empty;
			}
			catch (Exception e)
			{
				// Any exception thrown during validation becomes the displayed error text.
				return e.Message;
			}
		}

		private void OnControlDoubleClick()
		{
			IsInEditMode = true;
		}
	}
}
