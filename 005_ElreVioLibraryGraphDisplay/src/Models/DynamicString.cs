using ElreVio.GraphicInterfaces;

namespace ElreVio.LibraryGraphDisplay.Models
{
    /// <summary>
    /// The text a dynamic text shows while its variable holds BindedVariableValue.
    /// </summary>
    public class DynamicString : IDynamicString
    {
        public string StringValue { get; set; }

        public uint BindedVariableValue { get; set; }

        public override bool Equals(object obj) => obj is DynamicString other && other.StringValue == StringValue && other.BindedVariableValue == BindedVariableValue;

        public override int GetHashCode() => (StringValue?.GetHashCode() ?? 0) ^ (int)BindedVariableValue;
    }
}
