/*
 * Frame that shows one password view at a time and replaces it on request.
 */
namespace PasswordModule.ApplicationLayer
{
    public interface IPasswordHostControl
    {
        void SetControl(IPasswordControl control);
    }
}
