/*
 * Holds the initial-state bytes for a 16-point discrete module. It stores their byte size,
 * computed by Bingo.SizeOf for the generator's architecture, next to the base module parameters.
 */
using Owen.ProgrammableRelay;
using Owen.ProgrammableRelay.Helper;
using Owen.ProgrammableRelay.LowLevelStructures;

namespace ElreVio.DeviceModules
{
	public sealed class M220D16ModuleParameters : BaseModuleParameters
	{
		#region Constructors

		public M220D16ModuleParameters( byte[] stateValues, IGeneratorFacade generatorFacade )
			: base( generatorFacade )
		{
			_parameters = new Parameters { DIni = stateValues };
			// The size is taken once, at construction, from the array that was passed in; the
			// field is not recomputed later.
			_size = ( uint ) Bingo.SizeOf( _parameters, generatorFacade.Architecture );
		}
		#endregion
		#region Nested Types

		/// <summary>
		/// Wraps the array in an object so that Bingo.SizeOf can measure it as one structure.
		/// </summary>
		private sealed class Parameters
		{
			#region Fields

			private byte[] _dIni;
			#endregion
			#region Properties

			public byte[] DIni
			{
				get
				{
					return _dIni;
				}
				set
				{
					_dIni = value;
				}
			}
			#endregion
		}
		#endregion
		#region Fields

		private readonly Parameters _parameters;
		private uint _size;
		#endregion
	}
}
