/*
 * Builds the presenter for an RS-485 interface node. It checks both arguments for null and creates
 * the settings view from the host's device description. It then passes the model, the view, the
 * host and helper services to InterfaceRs485Presenter.
 */
using System;
using ElreVio.InterfaceRs485.Details;
using Owen.ExternalInterfaces.Interfaces;
using ElreVio.InterfaceRs485.Models;
using InterfaceRs485.Views;
using Owen.ExternalInterfaces;


namespace ElreVio.InterfaceRs485
{
	[Serializable]
	public sealed class InterfaceRs485PresenterFactory : INodeContainerFactory
	{
		#region INodeContainerFactory Members

		public INodeContainer CreateNodeContainer(IModelInfo model, IModuleHost moduleInterfaceHost)
		{
			if (model == null)
				throw new ArgumentNullException("model");

			if (moduleInterfaceHost == null)
				throw new ArgumentNullException("moduleInterfaceHost");

			// The model must be a BaseInterfaceRs485Model and the host an IModuleInterfaceHost;
			// any other types throw InvalidCastException.
			BaseInterfaceRs485Model iModel = (BaseInterfaceRs485Model)model;
			Interface485View interface485View = new Interface485View(moduleInterfaceHost.GetDeviceDescription());

			return new InterfaceRs485Presenter(
                iModel, 
                new Rs485DevicePresenterFactory(),
                interface485View,
                (IModuleInterfaceHost)moduleInterfaceHost,
                new ShowOpenFileDialog(interface485View),
                new ReadDeviceTemplateFromFileService()
            );
		}

        #endregion
	}
}
