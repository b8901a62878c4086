using System;
using System.Reflection;
using Xunit.Sdk;

[assembly: ElreVio.Tests.FinalizedBeforeEachTest]

namespace ElreVio.Tests
{
    /// <summary>
    /// What the tests before left to the finalizer (the fonts of their closed windows among it) is finalized before
    /// each test starts, while this thread waits. Mono's libgdiplus is not safe when its finalizer thread deletes a
    /// font while a test makes fonts of its own: now and then that corrupted the test host's native heap.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly)]
    internal sealed class FinalizedBeforeEachTest : BeforeAfterTestAttribute
    {
        public override void Before(MethodInfo methodUnderTest)
        {
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }
    }
}
