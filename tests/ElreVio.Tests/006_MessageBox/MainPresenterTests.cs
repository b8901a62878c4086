using System.Collections.Generic;
using ElreVio.MessageBox;
using Xunit;

namespace ElreVio.Tests.MessageBox
{
    public class MainPresenterTests
    {
        private sealed class Window : IMainWindow
        {
            public bool? DialogResult { get; set; }
        }

        private sealed class Links : IHyperLinkProcessor
        {
            public readonly List<string> Opened = new List<string>();

            public void Process(string uri) => Opened.Add(uri);
        }

        [Fact]
        public void OkAndYesCloseWithTrueNoWithFalse()
        {
            var presenter = new MainPresenter(null);
            // DialogResult is nullable, so a window no click reached would stay null.
            Window ok = new Window(), yes = new Window(), no = new Window();

            presenter.HandleOkClick(ok);
            presenter.HandleYesClick(yes);
            presenter.HandleNoClick(no);

            Assert.Equal(new bool?[] { true, true, false }, new[] { ok.DialogResult, yes.DialogResult, no.DialogResult });
        }

        [Fact]
        public void AHyperLinkGoesToTheCallersProcessorAndIsDroppedWithoutOne()
        {
            var links = new Links();

            new MainPresenter(null, links).HandleHyperLink("https://example.org/help");
            // With no processor the link is dropped without an exception. Only the first link is
            // recorded.
            new MainPresenter(null).HandleHyperLink("https://example.org/other");

            Assert.Equal(new[] { "https://example.org/help" }, links.Opened);
        }
    }
}
