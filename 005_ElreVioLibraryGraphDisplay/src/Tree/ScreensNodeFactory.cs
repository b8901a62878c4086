using System;
using ElreVio.LibraryGraphDisplay.Editors;
using ElreVio.LibraryGraphDisplay.Persistency;
using ElreVio.LibraryGraphDisplay.Tree.Models;
using GalaSoft.MvvmLight.Messaging;

namespace ElreVio.LibraryGraphDisplay.Tree
{
    /// <summary>
    /// Makes new groups, and new screens of the display's kind with their editors.
    /// </summary>
    internal sealed class ScreensNodeFactory : IScreensNodesFactory
    {
        private readonly IMessenger _messenger;
        private readonly ScreenEditorModelFactory _screenFactory;
        private readonly IHost _host;
        private readonly IPersistencyModelSerializer _serializer;

        public ScreensNodeFactory(IMessenger messenger, ScreenEditorModelFactory screenFactory, IHost host, IPersistencyModelSerializer serializer)
        {
            _messenger = messenger ?? throw new ArgumentNullException(nameof(messenger));
            _screenFactory = screenFactory ?? throw new ArgumentNullException(nameof(screenFactory));
            _host = host ?? throw new ArgumentNullException(nameof(host));
            _serializer = serializer ?? throw new ArgumentNullException(nameof(serializer));
        }

        public GroupNode CreateGroup(string title) => new GroupNode(title, _messenger);

        public ScreenNode CreateScreen(string title)
        {
            var screen = _screenFactory.CreateScreenModel(title, null);
            return new ScreenNode(title, screen, _messenger, new Editor(screen, _host, _screenFactory.ReferencesManager, _serializer));
        }
    }
}
