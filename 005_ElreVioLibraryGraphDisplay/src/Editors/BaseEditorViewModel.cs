using System;
using System.Windows.Controls;
using GalaSoft.MvvmLight;

namespace ElreVio.LibraryGraphDisplay.Editors
{
    /// <summary>
    /// A screen editor's view model: its view and zoom; a zoom is told to the host.
    /// </summary>
    internal abstract class BaseEditorViewModel : ViewModelBase, IVisualEditorViewModel
    {
        protected readonly IHost _host;
        private double _scale = 1;

        /// <summary>
        /// The host is required because zoom changes are sent to it.
        /// </summary>
        protected BaseEditorViewModel(IHost host, Guid id)
        {
            _host = host ?? throw new ArgumentNullException(nameof(host));
            Id = id;
        }

        public Guid Id { get; }

        public abstract ContentControl View { get; }

        public virtual double Scale
        {
            get => _scale;
            set
            {
                // Changes under 0.001 raise nothing and are not sent to the host.
                if (Math.Abs(_scale - value) < 0.001)
                    return;
                _scale = value;
                RaisePropertyChanged(nameof(Scale));
                (_host as IEditorHost)?.UpdateZoomValue(value, Id);
            }
        }
    }
}
