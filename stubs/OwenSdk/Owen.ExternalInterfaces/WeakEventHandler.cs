// Stand-in for the IDE SDK's weak event handler: the subscription does not keep the handler's target alive.
using System;

namespace Owen.ExternalInterfaces
{
    public class WeakEventHandler<T> where T : EventArgs
    {
        private readonly WeakReference _target;
        private readonly System.Reflection.MethodInfo _method;

        public WeakEventHandler(EventHandler<T> handler)
        {
            _target = new WeakReference(handler.Target);
            _method = handler.Method;
        }

        public void Handler(object sender, T e)
        {
            var target = _target.Target;
            if (target != null)
            {
                _method.Invoke(target, new[] { sender, e });
            }
        }
    }
}
