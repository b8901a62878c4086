/*
 * Validates a module name by length alone. A name's text may hold at most 16 characters, so an
 * empty name passes. Longer names fail and report the limit through an optional callback.
 */
using System;
using ElreVio.DeviceModules.Properties;
using Owen.ExternalInterfaces.Interfaces;
using Owen.ExternalInterfaces.Validators;

namespace ElreVio.DeviceModules.Validators
{
	public sealed class DeviceModuleNameValidator : BaseValidator<IDeviceModuleModelInfo>
	{
		#region Constructors

		public DeviceModuleNameValidator( BaseValidator<IDeviceModuleModelInfo> next = null )
			: base( next )
		{
			_request = new DeviceModuleRequest( DeviceModuleValidatingParameter.ModuleName );
		}
		#endregion
		#region Overrides

		protected override bool IsValidValue( object newValue, IDeviceModuleModelInfo owner, Action<string> errorCallback )
		{
			if( newValue == null )
				throw new ArgumentException( );
			// Length counts UTF-16 code units, so a 17-character name fails.
			bool valid = newValue.ToString( ).Length <= MaxNameLength;
			if( !valid && errorCallback != null )
				errorCallback.Invoke( string.Format( Resources.NameLengthError, MaxNameLength ) );
			return valid;
		}
		#endregion
		#region Fields

		private const int MaxNameLength = 16;
		#endregion
	}
}
