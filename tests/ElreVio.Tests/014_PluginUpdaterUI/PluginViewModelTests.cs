using System;
using ContentUpdater;
using GalaSoft.MvvmLight.Messaging;
using PluginUpdaterUI;
using PluginUpdaterUI.Messages;
using PluginUpdaterUI.ViewModels;
using Xunit;

namespace ElreVio.Tests.PluginUpdaterUI
{
    // The tabs themselves cannot load under Mono (a PresentationCore field, Dispatcher.Invoke(Action)
    // not implemented in Mono's WindowsBase); a row can.
    public class PluginViewModelTests
    {
        [Fact]
        public void ARowsSelectionChangeIsToldToItsOwnTabOnly()
        {
            var own = new object();
            var other = new object();
            int ownCount = 0, otherCount = 0;
            // Messages reach only recipients registered under the same token.
            Messenger.Default.Register<PluginSelectionChanged>(own, "ToAll", m => ownCount++);
            Messenger.Default.Register<PluginSelectionChanged>(other, "ToInstalled", m => otherCount++);
            var row = new PluginViewModel(new Package { Id = "a", Version = new Version(1, 0) },
                new PackageStatus(false, false, "1.0"), null, null, "ToAll");

            // Setting true twice sends one message. Only changes are told, so two in all.
            row.IsSelected = true;
            row.IsSelected = true;
            row.IsSelected = false;

            // Messenger.Default is shared between tests, so both registrations are removed.
            Messenger.Default.Unregister(own);
            Messenger.Default.Unregister(other);
            Assert.Equal(2, ownCount);
            Assert.Equal(0, otherCount);
        }
    }
}
