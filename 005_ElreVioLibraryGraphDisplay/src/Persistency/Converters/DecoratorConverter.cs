/*
 * Combines several persistence converters into one and passes each call to the first inner
 * converter, in constructor order, that accepts the object. CanConvert and CanConvertBack report
 * whether any inner converter accepts the object. The Convert methods use the first match, so when
 * converters overlap, their order decides which one runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ElreVio.LibraryGraphDisplay.Persistency.Converters
{
    internal class DecoratorConverter : IPersistenceTypeConverter
    {
        private readonly IEnumerable<IPersistenceTypeConverter> _converters;

        public DecoratorConverter(params IPersistenceTypeConverter[] converters)
        {
            _converters = converters ?? throw new ArgumentNullException(nameof(converters));
        }

        public bool CanConvert(object modelObject)
        {
            return _converters.Any(c => c.CanConvert(modelObject));
        }

        public bool CanConvertBack(object persistanceObject)
        {
            return _converters.Any(c => c.CanConvertBack(persistanceObject));
        }

        public object ConvertToModelType(object persistanceObject, ScreenNamesMapper fullNameToScreen)
        {
            // First throws InvalidOperationException when no converter accepts the object, so
            // callers should check CanConvertBack before calling this.
            return _converters.First(c => c.CanConvertBack(persistanceObject)).ConvertToModelType(persistanceObject, fullNameToScreen);
        }

        public object ConvertToPersistanceType(object modelObject)
        {
            return _converters.First(c => c.CanConvert(modelObject)).ConvertToPersistanceType(modelObject);
        }
    }
}
