/*
 * Saves a device model as a template by passing it to the repository. The repository must be
 * supplied non-null.
 */
using System;
using ElreVio.InterfaceRs485.Models;

namespace ElreVio.InterfaceRs485.Application;

internal sealed class SaveDeviceTemplateService
{
	private readonly IDeviceTemplateRepository _deviceTemplateRepository;

	public SaveDeviceTemplateService(IDeviceTemplateRepository? deviceTemplateRepository)
	{
		_deviceTemplateRepository = deviceTemplateRepository ?? throw new ArgumentNullException(nameof(deviceTemplateRepository));
	}

	/// <summary>
	/// A null model is passed on to Store unchanged.
	/// </summary>
	public void Save(BaseRs485DeviceModel? model)
	{
		_deviceTemplateRepository.Store(model);
	}
}
