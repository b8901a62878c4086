// Stand-in for the IDE SDK's description of a device or an extension module (from the device package).
namespace Owen.ProgrammableRelay
{
    public class DeviceDescription
    {
        public string Name { get; set; }

        /// <summary>The hardware identifier.</summary>
        public string Dev { get; set; }

        public InOutDescription[] InputDescriptions { get; set; } = new InOutDescription[0];

        public InOutDescription[] OutputDescriptions { get; set; } = new InOutDescription[0];

        public int CodePage { get; set; }
    }
}
