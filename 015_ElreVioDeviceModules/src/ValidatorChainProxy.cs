/*
 * Lazily builds the validator chain for device module models, first the name check and then the
 * filter check, and caches it. The cache is not serialized, so a deserialized proxy rebuilds the
 * chain on its first call.
 */
using System;
using Owen.ExternalInterfaces.Interfaces;
using Owen.ExternalInterfaces.Validators;
using ElreVio.DeviceModules.Validators;

namespace ElreVio.DeviceModules
{
	[Serializable]
	internal sealed class ValidatorChainProxy
	{
		#region Methods

		internal BaseValidator<IDeviceModuleModelInfo> GetModuleValidators( )
		{
			return _moduleValidator ?? ( _moduleValidator = new DeviceModuleNameValidator( new DeviceModuleFilterValidator( ) ) );
		}
		#endregion
		#region Fields

		/// <summary>
		/// Validators are not serialized with the proxy.
		/// </summary>
		[NonSerialized]
		private BaseValidator<IDeviceModuleModelInfo> _moduleValidator;
		#endregion
	}
}
