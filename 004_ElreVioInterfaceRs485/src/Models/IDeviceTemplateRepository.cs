/*
 * Contract for keeping device models as templates and loading them all back.
 */
using System.Collections.Generic;

namespace ElreVio.InterfaceRs485.Models;

internal interface IDeviceTemplateRepository
{
	void Store(BaseRs485DeviceModel model);
	IEnumerable<BaseRs485DeviceModel> LoadAll();
}
