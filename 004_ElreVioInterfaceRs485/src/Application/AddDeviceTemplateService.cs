/*
 * Adds every stored device template to the interface model. For each template it creates a device
 * model, then registers with the host's variable controller a copy of each template variable bound
 * to that device. Finally it hands the device to the addDevice callback. The isInterfaceValid
 * check runs before each template against the current child count.
 */
using System;
using ElreVio.InterfaceRs485.Models;
using Owen.ExternalInterfaces;
using Owen.ExternalInterfaces.Interfaces;

namespace ElreVio.InterfaceRs485.Application;

internal sealed class AddDeviceTemplateService
{
	private readonly IDeviceTemplateRepository _deviceTemplateRepository;
	private readonly INodeContainerFactory _deviceNodeContainerFactory;
	private readonly IModuleInterfaceHost _host;
	private readonly BaseInterfaceRs485Model _model;
	public AddDeviceTemplateService(IDeviceTemplateRepository? deviceTemplateRepository, INodeContainerFactory? deviceNodeContainerFactory, IModuleInterfaceHost? host, BaseInterfaceRs485Model? model)
	{
		_deviceTemplateRepository = deviceTemplateRepository ?? throw new ArgumentNullException(nameof(deviceTemplateRepository));
		_deviceNodeContainerFactory = deviceNodeContainerFactory ?? throw new ArgumentNullException(nameof(deviceNodeContainerFactory));
		_host = host ?? throw new ArgumentNullException(nameof(host));
		_model = model ?? throw new ArgumentNullException(nameof(model));
	}

	public void Add(Func<int, bool> isInterfaceValid, Action<BaseRs485DeviceModel, IVariableCollectionController> addDevice)
	{
		var templates = _deviceTemplateRepository.LoadAll();
		var controller = _host.GetVariableCollectionController();

		foreach (var template in templates)
		{
			// The loop stops on the first failed check. Devices added earlier are kept and the
			// remaining templates are skipped.
			if (!isInterfaceValid(_model.GetModelChildren().Count)) return;

			var deviceModel = _model.CreateDeviceModel(template, _deviceNodeContainerFactory);
			var variablesDescriptors = template.GetDeviceVariables();

			foreach (var variableModel in variablesDescriptors)
			{
				var parentDevice = (IRs485DeviceInfo)deviceModel;
				// Each variable is copied with the new device as its owner instead of reusing the
				// template's instance. The cast requires template variables to be
				// Rs485VariableModel.
				var variableDescriptor = new Rs485VariableModel((Rs485VariableModel)variableModel, deviceModel);
				controller.AddVariableDescriptorFromModel(parentDevice, variableDescriptor, _host);
			}

			addDevice(deviceModel, controller);
		}
	}
}
