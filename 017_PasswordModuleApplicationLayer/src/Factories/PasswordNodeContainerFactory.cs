/*
 * Builds the password node container: it rejects a null model and any host that is not a password
 * container host, then joins that host to a new presenter with a new control factory.
 */
using Owen.ExternalInterfaces;
using Owen.ExternalInterfaces.Interfaces;
using PasswordModule.DomainLayer;
using System;

namespace PasswordModule.ApplicationLayer.Factories
{
    class PasswordNodeContainerFactory : INodeContainerFactory
    {
        public INodeContainer CreateNodeContainer(IModelInfo model, IModuleHost host)
        {
            if (model == null)
                throw new InvalidOperationException(nameof(model));

            if (!(host is IPasswordConteinerHost passwordConteinerHost))
                throw new InvalidOperationException(nameof(host));

            return new PasswordPresenter(passwordConteinerHost, model, new PasswordControlFactory());
        }
    }
}
