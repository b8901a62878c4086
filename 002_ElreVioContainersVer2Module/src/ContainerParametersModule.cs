/*
 * Plugs parameter-catalog support into a host through MEF and builds a parameters catalog model
 * for each device instance. The constructor creates one parameter catalog repository and shares it
 * between an event handler registered with the event aggregator and each root node container
 * factory that CreateModel creates. CreateNodeContainer hands the work to the model, passing the
 * host. RemoveRegistration disposes the handle that the constructor got from the aggregator.
 */
using CommandProcessor;
using Owen.ExternalInterfaces;
using Owen.ExternalInterfaces.BoundaryObjects;
using Owen.ExternalInterfaces.Interfaces;
using System;
using System.ComponentModel.Composition;
using System.Drawing;

namespace ElreVio.ContainersVer2Module
{
    [Export(typeof(IModule))]
    [ExportMetadata("ModuleName", "ContainerParametersView")]
    [ExportMetadata("Company", "ElreVio-Kharkiv")]
    [ExportMetadata("Company_old", "Owen-Moscow")]
    public sealed class ContainerParametersModule : IModule, IModelFactory, IEventRegistrationRemover
    {
        private readonly IParametersContainerModuleHost _host;
        private readonly IDisposable _eventRegistrationRemover;
        /// <summary>
        /// The same instance is read by the registered event handler and by every model built in
        /// CreateModel.
        /// </summary>
        private readonly DomainLayer.IParameterCatalogRepository _parameterCatalogRepo;

        [ImportingConstructor]
        public ContainerParametersModule(
            [Import(typeof(IParametersContainerModuleHost))] IParametersContainerModuleHost host,
            [Import] IEventAggregator eventAggregator)
        {
            _host = host;
            _parameterCatalogRepo = new Infrastructure.Adapters.ParameterCatalogRepository();
            // The handle from RegisterHandler is kept so that RemoveRegistration can undo this
            // subscription later.
            _eventRegistrationRemover = eventAggregator.RegisterHandler(
                new Infrastructure.Adapters.EventHandler(host, _parameterCatalogRepo));
        }

        #region Implementation of IModule

        /// <summary>
        /// Nothing is done here, because all setup happens in the constructor.
        /// </summary>
        public void Initialize(IModuleHost e)
        {
        }

        public INodeContainer CreateNodeContainer(IModelInfo model)
        {
            if (model == null)
                throw new ArgumentNullException("model");

            // The host is cast to IModuleHost, so a host that does not implement it causes an
            // InvalidCastException here.
            return model.CreateNodeContainer((IModuleHost)_host);
        }

        public string GetTypeName()
        {
            throw new NotSupportedException();
        }

        public Image GetIcon()
        {
            throw new NotSupportedException();
        }

        #endregion

        #region Implementation of IModelFactory

        public IModelInfo CreateModel(DeviceInfo deviceInfo)
        {
            // Only DeviceInstanceInfo is accepted: any other DeviceInfo subtype, or null, ends in
            // InvalidOperationException.
            var deviceInstanceInfo = deviceInfo as DeviceInstanceInfo;
            if (deviceInstanceInfo == null)
                throw new InvalidOperationException();

            // The device unique id goes both to the root node container factory and to the model,
            // so each model reads catalog data for its own device.
            return new Entities.ParametersCatalogModel(
                DomainLayer.EmptyEnumValueProvider.Instance,
                new Infrastructure.RootNodeContainerFactory(deviceInstanceInfo.DeviceUniqueId, _parameterCatalogRepo),
                _host,
                deviceInstanceInfo.DeviceUniqueId,
                null);
        }

        #endregion

        #region Implementation of IEventRegistrationRemover

        public void RemoveRegistration()
        {
            _eventRegistrationRemover.Dispose();
        }

        #endregion
    }
}
