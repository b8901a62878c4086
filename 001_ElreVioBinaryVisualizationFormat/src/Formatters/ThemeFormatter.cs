/*
 * Formats one theme as a childless object with a fixed list of attributes, one for each theme
 * color or width property. Each value is turned into bytes by the serializer registered for its
 * type in the injected dictionary, using the shared packer facade. The object's id is the theme id
 * held by the entities manager.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media;
using ElreVio.BinaryVisualizationFormat.Interfaces;
using ElreVio.GraphicInterfaces;
using OwenFormatTreePacker;

namespace ElreVio.BinaryVisualizationFormat.Formatters
{
    internal class ThemeFormatter : IObjectFormatter<ITheme>
    {
        /// <summary>
        /// This dictionary must contain entries for Color and byte. A missing entry makes the
        /// indexer throw KeyNotFoundException.
        /// </summary>
        private readonly Dictionary<Type, Func<object, IPackerFacade, byte[]>> _valueSerializers;
        private readonly IPackerFacade _facade;
        private readonly ICommonVisualizationEntitiesManager _entitiesManager;

        public ThemeFormatter(Dictionary<Type, Func<object, IPackerFacade, byte[]>> valueSerializers, IPackerFacade facade,
            ICommonVisualizationEntitiesManager entitiesManager)
        {
            _valueSerializers = valueSerializers ?? throw new ArgumentNullException(nameof(valueSerializers));
            _facade = facade ?? throw new ArgumentNullException(nameof(facade));
            _entitiesManager = entitiesManager ?? throw new ArgumentNullException(nameof(entitiesManager));
        }

        public FormatObject MakeFormattedObject(ITheme valueToFormat)
        {
            const byte themeType = 0xFE;
            // The list holds 16 attributes in a fixed order. Two are byte widths (0x13 and 0x15)
            // and the other fourteen are colors, each tagged with the matching constant type byte.
            var attributes = new List<FormatAttribute>
            {
                new FormatAttribute(0x01, _constAttributeColor, _valueSerializers[typeof(Color)](valueToFormat.ScreenBackgroundColor, _facade)),
                new FormatAttribute(0x11, _constAttributeColor, _valueSerializers[typeof(Color)](valueToFormat.ControlBackgroundColor, _facade)),
                new FormatAttribute(0x12, _constAttributeColor, _valueSerializers[typeof(Color)](valueToFormat.ControlBorderColor, _facade)),
                new FormatAttribute(0x13, _constAttributeByte, _valueSerializers[typeof(byte)](valueToFormat.ControlBorderWidth, _facade)),
                new FormatAttribute(0x14, _constAttributeColor,
                    _valueSerializers[typeof(Color)](valueToFormat.ControlSelectedBorderColor, _facade)),
                new FormatAttribute(0x15, _constAttributeByte,
                    _valueSerializers[typeof(byte)](valueToFormat.ControlSelectedBorderWidth, _facade)),
                new FormatAttribute(0x16, _constAttributeColor,
                    _valueSerializers[typeof(Color)](valueToFormat.ControlBackgroundReadonlyColor, _facade)),
                new FormatAttribute(0x17, _constAttributeColor,
                    _valueSerializers[typeof(Color)](valueToFormat.ControlBorderReadonlyColor, _facade)),
                new FormatAttribute(0x18, _constAttributeColor, _valueSerializers[typeof(Color)](valueToFormat.ControlActiveColor, _facade)),
                new FormatAttribute(0x19, _constAttributeColor,
                    _valueSerializers[typeof(Color)](valueToFormat.ControlItemBackgroundColor, _facade)),
                new FormatAttribute(0x1a, _constAttributeColor,
                    _valueSerializers[typeof(Color)](valueToFormat.ControlItemEditBackgroundColor, _facade)),
                new FormatAttribute(0x1b, _constAttributeColor,
                    _valueSerializers[typeof(Color)](valueToFormat.ControlItemReadonlyBackgroundColor, _facade)),
                new FormatAttribute(0x80, _constAttributeColor,
                    _valueSerializers[typeof(Color)](valueToFormat.ControlForegroundColor, _facade)),
                new FormatAttribute(0x81, _constAttributeColor,
                    _valueSerializers[typeof(Color)](valueToFormat.ControlEditForegroundColor, _facade)),
                new FormatAttribute(0x82, _constAttributeColor,
                    _valueSerializers[typeof(Color)](valueToFormat.ControlForegroundReadonlyColor, _facade)),
                new FormatAttribute(0x83, _constAttributeColor,
                    _valueSerializers[typeof(Color)](valueToFormat.ForegroundColor, _facade)),
            };

            // The theme's instance id comes from the manager's theme id for this theme, not from
            // an id generator.
            return new FormatObject(new List<FormatObject>(), attributes, themeType, _entitiesManager.GetThemeId(valueToFormat.Id));
        }

        /// <summary>
        /// Both type bytes are computed once, when the type is initialized, and are shared by every
        /// instance.
        /// </summary>
        private static byte _constAttributeByte = AttributeFormatter.ValueTypeAndAttributeToSingleByte(1, 3);
        private static byte _constAttributeColor = AttributeFormatter.ValueTypeAndAttributeToSingleByte(1, 14);
    }
}
