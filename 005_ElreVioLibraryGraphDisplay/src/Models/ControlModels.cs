using ElreVio.GraphicInterfaces;
using ElreVio.LibraryGraphDisplay.ControlsProperties;
using ElreVio.LibraryGraphDisplay.ControlsProperties.Models;
using ElreVio.LibraryGraphDisplay.ControlsProperties.Validators;
using ElreVio.LibraryGraphDisplay.Editors.Graphic;
using ElreVio.LibraryGraphDisplay.Enums;
using ElreVio.LibraryGraphDisplay.GraphicStyles;
using ElreVio.LibraryGraphDisplay.Properties;

// The controls of the catalogue, made by VisualElementFactory from their full type names; the property
// names are those the packer's id table, the view models and the simulation read.
namespace ElreVio.LibraryGraphDisplay.Models
{
    public class LabelModel : VisualControlModel
    {
        /// <summary>
        /// The text defaults to the control's title and MaxLengthValidator holds it to 64
        /// characters.
        /// </summary>
        public LabelModel() : base(typeof(LabelModel).FullName, Resources.ControlLabelTitle, 60, 16,
            new BasePropertyElement("Text", VariableType.String16, Resources.ControlLabelTitle) { PropertyValidator = new MaxLengthValidator(64) },
            FontSizeProperty(), VisibleProperty())
        {
        }
    }

    public class DynamicTextModel : VisualControlModel
    {
        /// <summary>
        /// Each dynamic string is tied to a value of the Dint variable and is saved as a
        /// "value=text" line.
        /// </summary>
        public DynamicTextModel() : base(typeof(DynamicTextModel).FullName, Resources.ControlDynamicTextTitle, 80, 16,
            new PropertyDynamicStringGroup("Strings", new DynamicStringGroup()), VariableProperty(VariableType.Dint), FontSizeProperty(), VisibleProperty())
        {
        }
    }

    public class IntegerEditorModel : VisualControlModel
    {
        /// <summary>
        /// Keep each property name as it is: readers look the properties up by these strings, and
        /// the getters below by nameof.
        /// </summary>
        public IntegerEditorModel() : base(typeof(IntegerEditorModel).FullName, Resources.ControlIntegerEditorTitle, 50, 16,
            VariableProperty(VariableType.Dint), new BasePropertyElement("MinValue", VariableType.UInt32, 0u),
            new BasePropertyElement(nameof(MaxValue), VariableType.UInt32, 9999u), new BasePropertyElement(nameof(Precision), VariableType.Byte, (byte)0),
            ReadOnlyProperty(), FontSizeProperty(), VisibleProperty())
        {
        }

        /// <summary>
        /// The value is unboxed, so the stored default must stay a uint (9999u); a boxed int 9999
        /// would throw InvalidCastException here.
        /// </summary>
        public uint MaxValue => (uint)GetProperty(nameof(MaxValue)).Value;

        /// <summary>
        /// Same rule: Precision must hold a byte, hence (byte)0.
        /// </summary>
        public byte Precision => (byte)GetProperty(nameof(Precision)).Value;
    }

    public class FloatEditorModel : VisualControlModel
    {
        public FloatEditorModel() : base(typeof(FloatEditorModel).FullName, Resources.ControlFloatEditorTitle, 70, 16,
            VariableProperty(VariableType.Real), new BasePropertyElement(nameof(MinValue), VariableType.Float, -1000f),
            new BasePropertyElement(nameof(MaxValue), VariableType.Float, 1000f), new BasePropertyElement("Precision", VariableType.Byte, (byte)2),
            ReadOnlyProperty(), FontSizeProperty(), VisibleProperty())
        {
        }

        /// <summary>
        /// Unboxing again: MinValue and MaxValue must hold floats, as -1000f and 1000f do.
        /// </summary>
        public float MaxValue => (float)GetProperty(nameof(MaxValue)).Value;

        public float MinValue => (float)GetProperty(nameof(MinValue)).Value;
    }

    public class TimeModel : VisualControlModel
    {
        public TimeModel() : base(typeof(TimeModel).FullName, Resources.ControlTimeTitle, 130, 16,
            VariableProperty(VariableType.Dint), new BasePropertyElement("DateTimeStyle", VariableType.Byte, DateTimeExtendedStyle.DayMonthYearHourMinuteSecond, FormatterType.Enum),
            ReadOnlyProperty(), FontSizeProperty(), VisibleProperty())
        {
        }
    }

    public class IpModel : VisualControlModel
    {
        public IpModel() : base(typeof(IpModel).FullName, Resources.ControlIpTitle, 100, 16,
            VariableProperty(VariableType.Dint), ReadOnlyProperty(), FontSizeProperty(), VisibleProperty())
        {
        }
    }

    public class IndicationModel : VisualControlModel
    {
        /// <summary>
        /// Bound to a Bool; its colour is a byte-stored enum, Green by default.
        /// </summary>
        public IndicationModel() : base(typeof(IndicationModel).FullName, Resources.ControlIndicationTitle, 16, 16,
            VariableProperty(VariableType.Bool), new BasePropertyElement("Color", VariableType.Byte, BasicControlColorStyles.Green, FormatterType.Enum), VisibleProperty())
        {
        }
    }

    public class BarModel : VisualControlModel
    {
        /// <summary>
        /// A Dint or a Real may be bound; the range is kept as floats for both, 0 to 100 by
        /// default.
        /// </summary>
        public BarModel() : base(typeof(BarModel).FullName, Resources.ControlBarTitle, 100, 16,
            VariableProperty(VariableType.Dint, VariableType.Real), new BasePropertyElement("MinValue", VariableType.Float, 0f),
            new BasePropertyElement("MaxValue", VariableType.Float, 100f), new BasePropertyElement("Color", VariableType.Byte, BasicControlColorStyles.Green, FormatterType.Enum),
            VisibleProperty())
        {
        }
    }
}
