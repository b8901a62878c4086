/*
 * Builds the module parameters for this module type only from output parameters named "d.Ini",
 * matched without regard to case. Each value becomes one byte, in the order of enumeration, and
 * the input parameters are ignored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Owen.ExternalInterfaces;
using Owen.ExternalInterfaces.Interfaces;
using Owen.ProgrammableRelay.Helper;
using Owen.ProgrammableRelay.LowLevelStructures;

namespace ElreVio.DeviceModules
{
	[Serializable]
	internal sealed class M220D16ModuleParametersFactory : IDeviceModuleParametersFactory
	{
		#region Interface IDeviceModuleParametersFactory

		public BaseModuleParameters CreateModuleParameters( IEnumerable<IParameter> inputParameters, IEnumerable<IParameter> outputParameters, IGeneratorFacade generatorFacade )
		{
			if( generatorFacade == null )
				throw new ArgumentNullException( "generatorFacade" );
			// No match gives an empty array. A value that is not a whole number from 0 to 255
			// makes Convert.ToByte throw, and a null outputParameters makes Where throw
			// ArgumentNullException.
			return new M220D16ModuleParameters(
				outputParameters.Where( item => string.Equals( item.Name, "d.Ini", StringComparison.InvariantCultureIgnoreCase ) ).Select( item => Convert.ToByte( item.Value ) ).ToArray( ), generatorFacade );
		}
		#endregion
	}
}
