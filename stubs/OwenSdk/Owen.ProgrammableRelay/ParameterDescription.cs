// Stand-in for the vendor library's description of a device parameter, as read from a parameter description XML file.
namespace Owen.ProgrammableRelay
{
    public class ParameterDescription
    {
        public ParameterDescription()
        {
        }

        public ParameterDescription(string name, string typeName, int index)
        {
            Name = name;
            TypeName = typeName;
            Index = index;
        }

        public string Name { get; set; }

        public string TypeName { get; set; }

        public int Index { get; set; }

        public string Description { get; set; }

        public string DefaultValue { get; set; }

        public string DisplayName { get; set; }

        public string GroupName { get; set; }

        public bool IsReadOnly { get; set; }

        public bool IsVirtual { get; set; }

        public bool IsWriteOnly { get; set; }

        public string MaxValue { get; set; }

        public string MinValue { get; set; }

        public ParameterDescriptionDependency UsageDependsOn { get; set; }
    }
}
