namespace ElreVio.LibraryGraphDisplay
{
    /// <summary>
    /// The device's display as the editor reads it: size, code page, the control catalogue's resource name,
    /// the screen editor configuration file and the device package folder it lies in.
    /// </summary>
    public interface IDisplayDescriptor
    {
        int Height { get; }

        int Width { get; }

        int CodePage { get; }

        string ResourceVisualObjects { get; }

        string AdditionalConfigurationFile { get; }

        string DevicePackageLocation { get; }
    }
}
