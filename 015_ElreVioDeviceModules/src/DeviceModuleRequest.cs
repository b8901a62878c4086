/*
 * Wraps one validating parameter as a validation request, so that validators can tell their
 * requests apart. Two requests match only when both are of this type and carry the same parameter,
 * and the text form of a request is the text of that parameter.
 */
using System;
using Owen.ExternalInterfaces;

namespace ElreVio.DeviceModules
{
	internal sealed class DeviceModuleRequest : IValidationRequest
	{
		#region Constructors

		public DeviceModuleRequest( DeviceModuleValidatingParameter validatingParameter )
		{
			_validatingParameter = validatingParameter;
		}

		#endregion

		#region Public Methods

		#region Interface IValidationRequest

		public bool Equals( IValidationRequest request )
		{
			// A null request, or a request of another type, gives null here, so Equals returns
			// false.
			DeviceModuleRequest deviceModuleRequest = request as DeviceModuleRequest;
			return deviceModuleRequest != null && _validatingParameter == deviceModuleRequest._validatingParameter;
		}

		#endregion

		#region Object Override

		public override string ToString()
		{
			return _validatingParameter.ToString();
		}

		#endregion

		#endregion
		#region Fields

		private readonly DeviceModuleValidatingParameter _validatingParameter;
		#endregion
	}
}
