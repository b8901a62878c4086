using System;
using System.Linq;
using System.Text;
using ElreVio.SymbolScreen.Models;
using ElreVio.SymbolScreen.Views;
using Nevron.UI.WinForm.Controls;
using Owen.ExternalInterfaces;
using Owen.ExternalInterfaces.Interfaces;
using Properties = ElreVio.SymbolScreen.Properties;

namespace ElreVio.SymbolScreen.Presenters
{
    /// <summary>
    /// Presenter class for the Symbol screen.
    /// </summary>
    public sealed class SymbolScreenPresenter : INodeContainer, IDisposable
    {
        private bool _disposed;
        private readonly SymbolScreenModel _model;
        private readonly TreeNodeEx _root;
        private readonly Interfaces.IScreenView _view;

        /// <summary>
        /// Gets reference to the top control.
        /// </summary>
        public System.Windows.Forms.Control TopControl
        {
            get { return _view.TopControl; }
        }


        /// <summary>
        /// Gets reference to the content of the view.
        /// </summary>
        public System.Windows.Forms.Control Content
        {
            // The view is always a SymbolScreenView, which derives from UserControl, so this cast
            // and the one in Dispose hold.
            get { return (System.Windows.Forms.Control)_view; }
        }

        /// <summary>
        /// Represents the presenter class for the Symbol screen.
        /// </summary>
        /// <param name="model">Reference to the IModelInfo.</param>
        public SymbolScreenPresenter(SymbolScreenModel model)
        {
            _model = model;
            // The view's handlers call the Apply methods, which touch only _model. That is why
            // _model must be assigned before the view is built.
            _view = new SymbolScreenView(this);
            _root = new TreeNodeEx(this, new NCommand[0]);

            UpdateTreeNodeText();
            // This pushes model values into the controls. The view handlers then write the same
            // values back, which leaves IsModified unchanged.
            UpdateView();
        }


        /// <summary>
        /// Updates the tree node text.
        /// </summary>
        public void UpdateTreeNodeText()
        {
            _root.Text = Properties.Resources.ScreenName;
        }

        /// <summary>
        /// Updates the model from the parameter values.
        /// </summary>
        public void UpdateModelFromParameters(out string errorString)
        {
            StringBuilder errorBuilder = new StringBuilder();
            // The model's converter list is null until GetDeviceParameters has been enumerated, so
            // that must happen first. After a partial enumeration only the converters for the
            // parameters yielded so far exist.
            foreach (var parameterValue in _model.ParameterValueConverters)
            {
                string errorMessage;
                // A failure does not stop the loop, and the other converters still update the
                // model. Each failure adds one line, so an empty string means all succeeded.
                if (!parameterValue.UpdateModel(out errorMessage))
                {
                    errorBuilder.Append(errorMessage + Environment.NewLine);
                }
            }
            errorString = errorBuilder.ToString();
            UpdateView();
        }

        /// <summary>
        /// Return reference to the tree node.
        /// </summary>
        public NTreeNode GetTreeNode()
        {
            return _root;
        }

        /// <summary>
        /// Gets reference to the IModelInfo.
        /// </summary>
        public IModelInfo GetModelInfo()
        {
            return _model;
        }

        /// <summary>
        /// Returns a positive <see cref="ValidationResult"/> object.
        /// </summary>
        public ValidationResult ValidateData()
        {
            // No range checks happen here. The values are bounded only by the track bars (0 to
            // 100) and the BackLight enum.
            return ValidationResult.Success;
        }

        /// <summary>
        /// Updates the view.
        /// </summary>
        public void UpdateView()
        {
            _view.BackLight = _model.BackLight;
            _view.Brightness = _model.Brightness;
            _view.Contrast = _model.Contrast;
        }
        #region Apply Parameters

        internal void ApplyBacklight(Enums.BackLight value)
        {
            _model.BackLight = value;
        }

        internal void ApplyBrightness(int value)
        {
            _model.Brightness = value;
        }

        internal void ApplyContrast(int value)
        {
            _model.Contrast = value;
        }
        #endregion

        /// <summary>
        /// Disposes the presenter.
        /// </summary>
        public void Dispose()
        {
            // A second call does nothing.
            if (_disposed)
            {
                return;
            }
            ((System.Windows.Forms.Control)_view).Dispose();
            _root.Dispose();
            _disposed = true;
        }
    }
}
