using System;
using System.Linq;
using ElreVio.GraphicInterfaces;
using ElreVio.LibraryGraphDisplay.ControlsProperties;
using ElreVio.LibraryGraphDisplay.ControlsProperties.Models;

namespace ElreVio.LibraryGraphDisplay.Editors.Graphic
{
    /// <summary>
    /// A control placed on a screen: its user name, position and size are properties too (packed for the
    /// device, undone and redone like the others). A control without a ReadOnly property only shows its
    /// variables, so its bindings are read-only.
    /// </summary>
    public class VisualControlModel : ControlModel
    {
        /// <summary>
        /// Position starts at 0,0. Width and height are cast to ushort, so values above 65535 wrap.
        /// </summary>
        public VisualControlModel(string type, string title, int width, int height, params BasePropertyElement[] properties)
            : base(type, title, new PropertyCollection(new[]
            {
                new BasePropertyElement("Name", VariableType.String16, ""),
                new BasePropertyElement(nameof(CoordinateX), VariableType.UInt16, (ushort)0),
                new BasePropertyElement(nameof(CoordinateY), VariableType.UInt16, (ushort)0),
                new BasePropertyElement(nameof(Width), VariableType.UInt16, (ushort)width),
                new BasePropertyElement(nameof(Height), VariableType.UInt16, (ushort)height),
            }.Concat(properties)))
        {
        }

        public string UserName
        {
            get => GetProperty("Name").Value as string;
            set => GetProperty("Name").Value = value;
        }

        /// <summary>
        /// The user's name for the control, else the name of its kind.
        /// </summary>
        public override string Title => string.IsNullOrEmpty(UserName) ? base.Title : UserName;

        public double CoordinateX
        {
            get => Convert.ToDouble(GetProperty(nameof(CoordinateX)).Value);
            // Rounded to whole units and never below 0. With round-half-to-even, -3.4 becomes 0
            // and 12.5 becomes 12. The same rule applies to Y, width and height.
            set => GetProperty(nameof(CoordinateX)).Value = Math.Max(0, Math.Round(value));
        }

        public double CoordinateY
        {
            get => Convert.ToDouble(GetProperty(nameof(CoordinateY)).Value);
            set => GetProperty(nameof(CoordinateY)).Value = Math.Max(0, Math.Round(value));
        }

        public double Width
        {
            get => Convert.ToDouble(GetProperty(nameof(Width)).Value);
            set => GetProperty(nameof(Width)).Value = Math.Max(0, Math.Round(value));
        }

        public double Height
        {
            get => Convert.ToDouble(GetProperty(nameof(Height)).Value);
            set => GetProperty(nameof(Height)).Value = Math.Max(0, Math.Round(value));
        }

        /// <summary>
        /// Read-only unless a ReadOnly property holds false. Without one, or with a value other
        /// than false, bindings are read-only.
        /// </summary>
        public override bool IsSetsVariableBindingToReadonly => !(GetProperty("ReadOnly")?.Value is false);

        public void Resize(double x, double y, double width, double height)
        {
            CoordinateX = x;
            CoordinateY = y;
            Width = width;
            Height = height;
        }

        /// <summary>
        /// A control's main variable can be written as well as read.
        /// </summary>
        protected static PropertyVariable VariableProperty(params VariableType[] types) => new PropertyVariable("Variable", true, types);

        /// <summary>
        /// Visibility is only read from its variable.
        /// </summary>
        protected static PropertyVariable VisibleProperty() => new PropertyVariable("Visible", false, VariableType.Bool);

        /// <summary>
        /// Text starts at size 12.
        /// </summary>
        protected static BasePropertyElement FontSizeProperty() => new BasePropertyElement("FontSize", VariableType.Byte, (byte)12);

        protected static BasePropertyElement ReadOnlyProperty() => new BasePropertyElement("ReadOnly", VariableType.Boolean, false);
    }
}
