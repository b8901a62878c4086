/*
 * Turns a stored variable into a Rs485VariableModel by going through its snapshot.
 * CreateDeviceSnapshot calls it for each variable.
 */
using ElreVio.InterfaceRs485.Models;

namespace ElreVio.InterfaceRs485.Adapters;

internal sealed class Rs485DeviceTemplateTranslator
{
	internal static Rs485VariableModel From(Rs485VariableStoreModel m)
	{
		return Rs485VariableModel.FromSnapshot(m.CreateVariableSnapshot());
	}
}
