/*
 * Builds parameters for the 16-input discrete module from two parameter lists. Filter bytes come
 * from input parameters named "d.cnt", and initial-state bytes come from output parameters named
 * "d.Ini". Names are matched without regard to case, and the values keep the order in which they
 * are enumerated.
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
	internal sealed class M24D16ModuleParametersFactory : IDeviceModuleParametersFactory
	{
		#region Interface IDeviceModuleParametersFactory

		public BaseModuleParameters CreateModuleParameters( IEnumerable<IParameter> inputParameters, IEnumerable<IParameter> outputParameters, IGeneratorFacade generatorFacade )
		{
			if( generatorFacade == null )
				throw new ArgumentNullException( "generatorFacade" );
			// Each matching value must parse as a whole number from 0 to 255, or Convert.ToByte
			// throws; no match gives an empty array.
			byte[] filterValues = inputParameters.Where( item => string.Equals( item.Name, "d.cnt", StringComparison.InvariantCultureIgnoreCase ) ).Select( item => Convert.ToByte( item.Value ) ).ToArray( );
			// Same conversion rule as the filter values; the two arrays may differ in length.
			byte[] stateValues = outputParameters.Where( item => string.Equals( item.Name, "d.Ini", StringComparison.InvariantCultureIgnoreCase ) ).Select( item => Convert.ToByte( item.Value ) ).ToArray( );
			return new M24D16ModuleParameters( filterValues, stateValues, generatorFacade );
		}
		#endregion
	}
}
