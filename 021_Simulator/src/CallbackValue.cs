/*
 * Wraps one settable value of type T in a reference-type holder.
 */
namespace Simulator
{
    public sealed class CallbackValue<T>
    {
        public T Argument { get; set; }
    }
}
