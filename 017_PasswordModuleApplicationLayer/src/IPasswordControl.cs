/*
 * Contract for a password view whose write action can be switched on or off.
 */
namespace PasswordModule.ApplicationLayer
{
    public interface IPasswordControl
    {
        bool CanWritePassword { get; set; }
    }
}
