/*
 * Creates the view for one RS-485 device node and picks the view by the model's mode; both views
 * wrap a new Rs485DevicePresenter.
 */
using System;
using Owen.ExternalInterfaces;
using Owen.ExternalInterfaces.Interfaces;
using ElreVio.InterfaceRs485.Models;
using ElreVio.InterfaceRs485.Presenters;
using ElreVio.InterfaceRs485.Views;

namespace ElreVio.InterfaceRs485
{
	[Serializable]
	public sealed class Rs485DevicePresenterFactory : INodeContainerFactory
	{
	    #region Implementation of INodeContainerFactory

	    public INodeContainer CreateNodeContainer(Owen.ExternalInterfaces.IModelInfo model, Owen.ExternalInterfaces.Interfaces.IModuleHost moduleInterfaceHost)
	    {
	        BaseRs485DeviceModel castedModel = (BaseRs485DeviceModel) model;
	        // Slave gives Rs485SlaveDeviceView, and every other mode value gives
	        // Rs485MasterDeviceView. The model must be a BaseRs485DeviceModel, or the cast throws.
	        return castedModel.Mode != Owen.ExternalInterfaces.Rs485Mode.Slave
	                           ? (INodeContainer)new Rs485MasterDeviceView(new Rs485DevicePresenter(castedModel, (IModuleInterfaceHost)moduleInterfaceHost))
	                           : new Rs485SlaveDeviceView(new Rs485DevicePresenter(castedModel, (IModuleInterfaceHost)moduleInterfaceHost));
	    }

	    #endregion
	}
}
