// Stand-in for the IDE SDK's host interface of the device password page; stubs/Host implements it.
using System.Threading;
using System.Threading.Tasks;

namespace Owen.ExternalInterfaces.Interfaces
{
    public interface IPasswordConteinerHost : IShowingMessage
    {
        Task<bool> IsNotPasswordProtected(CancellationToken token);

        Task SetNewPasswordForDevice(string newPassword, string oldPassword, CancellationToken token);
    }
}
