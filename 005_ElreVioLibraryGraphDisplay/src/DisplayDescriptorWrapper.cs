namespace ElreVio.LibraryGraphDisplay
{
    using System;

    using VisualizationContext.Messages;

    /// <summary>
    /// Adapts a DisplayDescriptor to IDisplayDescriptor and adds the device package location, which
    /// the descriptor itself does not carry.
    /// </summary>
    internal class DisplayDescriptorWrapper : IDisplayDescriptor
    {
        #region Fields

        private readonly DisplayDescriptor _displayDescriptor;

        #endregion

        #region Constructors and Destructors

        public DisplayDescriptorWrapper(DisplayDescriptor displayDescriptor, string devicePackageLocation)
        {
            // The wrapped descriptor is required because every display property reads through it.
            // The package location is stored as given, even when null.
            _displayDescriptor = displayDescriptor ?? throw new ArgumentNullException(nameof(displayDescriptor));
            DevicePackageLocation = devicePackageLocation;
        }

        #endregion

        #region IDisplayDescriptor Members

        /// <summary>
        /// Size, code page and resource names are read live from the wrapped descriptor, so later
        /// changes to it show through here.
        /// </summary>
        public int Height => _displayDescriptor.Height;

        public int Width => _displayDescriptor.Width;

        public int CodePage => _displayDescriptor.CodePage;

        public string ResourceVisualObjects => _displayDescriptor.ResourceVisualObjects;

        public string AdditionalConfigurationFile => _displayDescriptor.AdditionalConfigurationFile;

        public string DevicePackageLocation { get; }

        #endregion
    }
}
