// Stand-in for the vendor library's list value of a parameter type: its caption and the index written to the device.
namespace Owen.ProgrammableRelay
{
    public class ItemEnum
    {
        public string Value { get; set; }

        public int Index { get; set; }
    }
}
