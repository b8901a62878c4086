// Stand-in for the vendor library's condition of a parameter's use: the value another parameter must (or must not) have.
namespace Owen.ProgrammableRelay
{
    public class ParameterDescriptionDependency
    {
        public string ParameterByName { get; set; }

        public string UsableWhenValueIs { get; set; }

        public bool ShouldBeEqual { get; set; }
    }
}
