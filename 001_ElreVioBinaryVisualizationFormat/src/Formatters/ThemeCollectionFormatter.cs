/*
 * Wraps all themes, each formatted by the injected theme formatter, as children of one
 * attribute-less collection object. Its type id is a fixed constant and its instance id comes from
 * the generator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElreVio.BinaryVisualizationFormat.Interfaces;
using ElreVio.GraphicInterfaces;
using OwenFormatTreePacker;

namespace ElreVio.BinaryVisualizationFormat.Formatters
{
    internal class ThemeCollectionFormatter : IObjectFormatter<IEnumerable<ITheme>>
    {
        private readonly IObjectFormatter<ITheme> _themeFormatter;
        private readonly IIdGenerator _idGenerator;

        public ThemeCollectionFormatter(IObjectFormatter<ITheme> themeFormatter, IIdGenerator idGenerator)
        {
            _themeFormatter = themeFormatter ?? throw new ArgumentNullException(nameof(themeFormatter));
            _idGenerator = idGenerator ?? throw new ArgumentNullException(nameof(idGenerator));
        }

        public FormatObject MakeFormattedObject(IEnumerable<ITheme> valueToFormat)
        {
            // This is the same 0xFE value that ThemeFormatter uses for each theme object.
            const byte themeCollectionType = 0xFE;
            // A null collection makes Select throw ArgumentNullException. The themes are formatted
            // in input order, and the collection's id is requested after all of them.
            return new FormatObject(valueToFormat.Select(s => _themeFormatter.MakeFormattedObject(s)).ToList(),
                new List<FormatAttribute>(), themeCollectionType, _idGenerator.GetNextId());
        }
    }
}
