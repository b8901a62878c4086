/*
 * View model for a rectangle control, decorated with a border adorner, whose outline uses the
 * current theme's border colour and a uniform thickness of 2.
 */
using System.Collections.Generic;
using System.Windows.Media;
using ElreVio.LibraryGraphDisplay.Controls.Adorners;
using ElreVio.LibraryGraphDisplay.Properties;

namespace ElreVio.LibraryGraphDisplay.Editors.Graphic.Controls
{
	public class RectangleViewModel : VisualControlViewModel
	{
		public RectangleViewModel(VisualControlModel model): base(model)
		{
			DecoratorTypes = new List<System.Type>
			{
				typeof(BorderAdorner),
			};
		}

		/// <summary>
		/// A new brush is built on each read, so a theme change shows on the next read.
		/// </summary>
		public Brush LineColor => new SolidColorBrush(_themeManager.CurrentTheme.ControlBorderColor);

		public System.Windows.Thickness LineThikness => new System.Windows.Thickness() {Left = 2, Top = 2, Right = 2, Bottom = 2 };
	}
}
