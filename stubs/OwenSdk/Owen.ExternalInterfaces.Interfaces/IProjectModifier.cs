// Stand-in for the IDE SDK's marker of the project as modified (the host).
namespace Owen.ExternalInterfaces.Interfaces
{
    public interface IProjectModifier
    {
        void SetModifiedProject();
    }
}
