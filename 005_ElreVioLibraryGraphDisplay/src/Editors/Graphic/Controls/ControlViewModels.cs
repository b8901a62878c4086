using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Media;
using ElreVio.LibraryGraphDisplay.Controls.Adorners;
using ElreVio.LibraryGraphDisplay.GraphicStyles;

// The view models of the controls on the screen editor that show a text or a value.
namespace ElreVio.LibraryGraphDisplay.Editors.Graphic.Controls
{
    /// <summary>
    /// A control that shows a text in its font size.
    /// </summary>
    public class VisualTextControlViewModel : VisualControlViewModel
    {
        protected readonly VisualControlModel _model;

        public VisualTextControlViewModel(VisualControlModel model) : base(model)
        {
            _model = model;
            DecoratorTypes = new List<Type> { typeof(ResizingAdorner), typeof(BindedToControlVariablesAdorner) };
        }

        public double FontSize => Convert.ToDouble(_model.GetProperty("FontSize")?.Value ?? _themeManager.CurrentTheme.DefaultFontSize);
    }

    /// <summary>
    /// An editor of a variable, shown with a preview of the device's text; its height follows its font.
    /// </summary>
    public class VariableEditorViewModel : VisualTextControlViewModel
    {
        private readonly Func<VisualControlModel, string> _previewText;

        public VariableEditorViewModel(VisualControlModel model, Func<VisualControlModel, string> previewText) : base(model)
        {
            _previewText = previewText;
            DecoratorTypes = new List<Type> { typeof(WidthResizingOnlyAdorner), typeof(BindedToControlVariablesAdorner) };
        }

        public string Text => _previewText(_model);
    }

    /// <summary>
    /// A lamp in its colour; it keeps its width and height equal.
    /// </summary>
    public class IndicationViewModel : VisualControlViewModel
    {
        public IndicationViewModel(VisualControlModel model) : base(model)
        {
            DecoratorTypes = new List<Type> { typeof(UniformResizingAdorner), typeof(BindedToControlVariablesAdorner) };
        }

        public override Color ActiveColor => Model.GetProperty("Color")?.Value is BasicControlColorStyles style ? style.ToColor() : base.ActiveColor;
    }

    /// <summary>
    /// A bar, filled half way on the editor; upright when it is higher than wide.
    /// </summary>
    public class BarViewModel : VisualControlViewModel
    {
        public BarViewModel(VisualControlModel model) : base(model)
        {
            DecoratorTypes = new List<Type> { typeof(ResizingAdorner), typeof(BindedToControlVariablesAdorner) };
        }

        public override Color ActiveColor => Model.GetProperty("Color")?.Value is BasicControlColorStyles style ? style.ToColor() : base.ActiveColor;

        public Orientation Orientation => Width < Height ? Orientation.Vertical : Orientation.Horizontal;
    }
}
