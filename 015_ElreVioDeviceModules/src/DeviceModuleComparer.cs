/*
 * Orders tree nodes by the slot number of the device module model behind each node, so lower slots
 * sort first; any pair that is not two TreeNodeEx items compares as equal.
 */
using Nevron.UI.WinForm.Controls;
using Owen.ExternalInterfaces;
using ElreVio.DeviceModules.Models;

namespace ElreVio.DeviceModules
{
	internal sealed class DeviceModuleComparer : NLightUIItemComparer
	{
		#region Overrides

		public override int Compare( object o1, object o2 )
		{
			TreeNodeEx te1 = o1 as TreeNodeEx;
			TreeNodeEx te2 = o2 as TreeNodeEx;

			if( te1 == null || te2 == null )
				return 0;

			// The cast throws InvalidCastException if a node's model is not a DeviceModuleModel.
			var mi1 = ( DeviceModuleModel )te1.ParamsContainer.GetModelInfo();
			var mi2 = ( DeviceModuleModel )te2.ParamsContainer.GetModelInfo();
			// The uint difference wraps, and the int cast turns it back into a sign; for example,
			// slots 2 and 5 give 4294967293, which the cast makes -3.
			return ( int ) ( mi1.SlotNumber - mi2.SlotNumber );
		}
		#endregion
	}
}
