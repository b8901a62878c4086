using System;
using ElreVio.SymbolScreen.Models;
using ElreVio.SymbolScreen.Presenters;
using Owen.ExternalInterfaces;
using Owen.ExternalInterfaces.Interfaces;

namespace ElreVio.SymbolScreen.Factories
{
    /// <summary>
    /// Factory to create Symbol screen presenter.
    /// </summary>
    [Serializable]
    public sealed class PresenterFactory : INodeContainerFactory
    {
        /// <summary>
        /// Create the presenter for the Symbol screen.
        /// </summary>
        /// <param name="model">Reference to the IModelInfo.</param>
        /// <param name="deviceScreenHost">An IModuleHost.</param>
        /// <returns>New instance of the symbol screen presenter.</returns>
        public INodeContainer CreateNodeContainer(IModelInfo model, IModuleHost deviceScreenHost)
        {
            // The host argument is unused. The cast accepts only a SymbolScreenModel and throws
            // InvalidCastException for any other model.
            return new SymbolScreenPresenter((SymbolScreenModel)model);
        }
    }
}
