/*
 * Turns flat input and output parameter lists into per-channel structures for an analog module.
 * Parameters sharing an Index form one channel. Each channel field is looked up by name, ignoring
 * case, and converted to a byte or a float. A channel that lacks any expected name stops the whole
 * build with InvalidOperationException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElreVio.DeviceModules.Models;
using Owen.ExternalInterfaces;
using Owen.ExternalInterfaces.Interfaces;
using Owen.ProgrammableRelay.Helper;
using Owen.ProgrammableRelay.LowLevelStructures;

namespace ElreVio.DeviceModules
{
	[Serializable]
	public sealed class M6AACModuleParametersFactory : IDeviceModuleParametersFactory
	{
		#region Interface IDeviceModuleParametersFactory

		public BaseModuleParameters CreateModuleParameters( IEnumerable<IParameter> inputParameters, IEnumerable<IParameter> outputParameters, IGeneratorFacade generatorFacade )
		{
			if( generatorFacade == null )
				throw new ArgumentNullException( "generatorFacade" );

			// GroupBy keeps the order in which each Index first appears, so array position follows
			// that order, not the Index value itself; for example, indexes 3, 1, 3, 1 give channel
			// 3 first.
			var inputsParameters = inputParameters.GroupBy( item => item.Index ).Select( item => new M6AACModuleParameters.InputParameters
			{
				TypeSensor = Convert.ToByte( GetParameterValue( "in-t", item ) ),
				Ares = Convert.ToSingle( GetParameterValue( "a.res", item ) ),
				TimeFilter = Convert.ToSingle( GetParameterValue( "f.tau", item ) ),
				AinL = Convert.ToSingle( GetParameterValue( "ain.l", item ) ),
				AinH = Convert.ToSingle( GetParameterValue( "ain.h", item ) )
			} ).ToArray( );

			// Output channels are grouped the same way and need both "a.ini" and "Pou".
			var outputsParameters = outputParameters.GroupBy( item => item.Index ).Select( item => new M6AACModuleParameters.OutputParameters
			{
				Aini = Convert.ToSingle( GetParameterValue( "a.ini", item ) ),
				Pou = Convert.ToByte( GetParameterValue( "Pou", item ) )
			} ).ToArray( );

			return new M6AACModuleParameters( inputsParameters, outputsParameters, generatorFacade );
		}
		#endregion
		#region Methods

		/// <summary>
		/// If a name occurs more than once in a group, the first one found wins.
		/// </summary>
		private static string GetParameterValue( string parameterName, IEnumerable<IParameter> parameters )
		{
			var parameter = parameters.FirstOrDefault( item => string.Equals( item.Name, parameterName, StringComparison.InvariantCultureIgnoreCase ) );
			if( parameter == null )
				throw new InvalidOperationException( );
			return parameter.Value;
		}
		#endregion
	}
}
