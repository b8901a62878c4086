using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace ElreVio.Tests
{
    internal static class PostsToThisThread
    {
        /// <summary>
        /// What the parts post (a deferred resize, an undo step's end, an awaited file) runs on this thread when its
        /// messages are handled, as under the program's message loop. Mono's context posts through one control, made by
        /// the first thread that made a control; the tests run on several threads, so it is made again on this one.
        /// </summary>
        public static void Install()
        {
            var poster = new Control();
            poster.CreateControl();
            typeof(WindowsFormsSynchronizationContext).GetField("invoke_control", BindingFlags.NonPublic | BindingFlags.Static)?.SetValue(null, poster);
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
        }
    }
}
