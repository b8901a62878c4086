using System;
using ElreVio.GraphicInterfaces;
using ElreVio.LibraryGraphDisplay.Properties;

namespace ElreVio.LibraryGraphDisplay.ControlsProperties.Validators
{
    /// <summary>
    /// Refuses a text longer than the device shows.
    /// </summary>
    internal sealed class MaxLengthValidator : IPropertyValidator
    {
        private readonly int _maxLength;

        public MaxLengthValidator(int maxLength) => _maxLength = maxLength;

        /// <summary>
        /// Null and non-text values pass. A text of exactly the maximum length is accepted; with
        /// 20, a text of 21 characters throws.
        /// </summary>
        public void Validate(ref object value, IControl parent)
        {
            if ((value as string)?.Length > _maxLength)
                throw new ArgumentException(string.Format(Resources.TextTooLong, _maxLength));
        }
    }
}
