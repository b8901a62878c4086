// Stand-in for the vendor library MVP's command with an argument.
namespace MVP
{
    public interface ICommand<in T>
    {
        void Execute(T parameter);
    }
}
