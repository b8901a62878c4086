/*
 * Validates a module's time-filter value. The value's text must parse as an unsigned integer no
 * greater than 255; otherwise an optional callback receives a formatted range message.
 */
using System;
using Owen.ExternalInterfaces.Interfaces;
using Owen.ExternalInterfaces.Properties;
using Owen.ExternalInterfaces.Validators;

namespace ElreVio.DeviceModules.Validators
{
	public sealed class DeviceModuleFilterValidator : BaseValidator<IDeviceModuleModelInfo>
	{
		#region Constructors

		public DeviceModuleFilterValidator( BaseValidator<IDeviceModuleModelInfo> next = null )
			: base( next )
		{
			_request = new DeviceModuleRequest( DeviceModuleValidatingParameter.TimeFilter );
		}
		#endregion
		#region Overrides

		protected override bool IsValidValue( object newValue, IDeviceModuleModelInfo owner, Action<string> errorCallback )
		{
			if( newValue == null )
				throw new ArgumentException( );
			uint filterValue;
			// "300" parses but fails the range check; "-1" or "2.5" fails to parse. MinValue only
			// appears in the message, since a uint cannot be below 0.
			bool valid = uint.TryParse( newValue.ToString( ), out filterValue );
			if( valid )
				valid = filterValue <= MaxValue;
			if( !valid && errorCallback != null )
				errorCallback.Invoke( string.Format( Resources.RangeError, MinValue, MaxValue ) );
			return valid;
		}
		#endregion
		#region Fields

		private const uint MinValue = 0;
		private const uint MaxValue = 255;
		#endregion
	}
}
