using System;
using System.Drawing;
using ElreVio.SymbolScreen.Factories;
using ElreVio.SymbolScreen.Models;
using ElreVio.SymbolScreen.Properties;
using Owen.ExternalInterfaces;
using Owen.ExternalInterfaces.BoundaryObjects;
using Owen.ExternalInterfaces.Interfaces;

namespace ElreVio.SymbolScreen
{
    /// <summary>
    /// Represents the module class for the Symbol Screen.
    /// </summary>
    [Serializable]
    public sealed class SymbolScreenModule : IModule, IModelFactory
    {
        /// <summary>
        /// Initializes the module.
        /// </summary>
        /// <param name="host">Reference to the IModuleHost.</param>
        public void Initialize(IModuleHost host)
        {
        }

        /// <summary>
        /// Obsolete. Not used anymore.
        /// </summary>
        /// <param name="model">Reference to the IModelInfo.</param>
        public INodeContainer CreateNodeContainer(IModelInfo model)
        {
            // This always throws. Presenters come from the model's own factory through
            // SymbolScreenModel.CreateNodeContainer instead.
            throw new NotSupportedException();
        }
 
        /// <summary>
        /// Gets the type name of the screen.
        /// </summary>
        public string GetTypeName()
        {
            // The same resource is used as the tree node text in the presenter.
            return Resources.ScreenName;
        }
 
        /// <summary>
        /// Obsolete. Not used anymore.
        /// </summary>
        public Image GetIcon()
        {
            // This always throws NotSupportedException, so callers must not ask this module for an
            // icon.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Creates a model for one Symbol screen with a default presenter factory.
        /// </summary>
        /// <param name="deviceUniqueId">The unique ID of the containing device.</param>
        /// <returns>The created model.</returns>
        public IModelInfo CreateModel(DeviceInfo deviceUniqueId)
        {
            // The device argument is ignored. Every new model starts from the defaults:
            // Active30Sec, 70% brightness, 50% contrast.
            return new SymbolScreenModel(new PresenterFactory());
        }
    }
}
