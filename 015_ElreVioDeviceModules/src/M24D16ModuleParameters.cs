/*
 * Holds the filter bytes and the initial-state bytes for a 16-input discrete module. It keeps both
 * arrays together in one nested object and stores the size of that object, computed by
 * Bingo.SizeOf for the generator's architecture.
 */
using System.Runtime.InteropServices;
using Owen.ProgrammableRelay;
using Owen.ProgrammableRelay.Helper;
using Owen.ProgrammableRelay.LowLevelStructures;

namespace ElreVio.DeviceModules
{
	public sealed class M24D16ModuleParameters : BaseModuleParameters
	{
		#region Constructors

		public M24D16ModuleParameters( byte[] filterValues, byte[] stateValues, IGeneratorFacade generatorFacade )
			: base( generatorFacade )
		{
			_parameters = new Parameters { DCnt = filterValues, DIni = stateValues };
			// The size covers both arrays as they are at construction, so the two lengths together
			// decide it; it is not recomputed afterwards.
			_size = ( uint ) Bingo.SizeOf( _parameters, generatorFacade.Architecture );
		}
		#endregion
		#region Nested Types

		/// <summary>
		/// Groups both arrays so that Bingo.SizeOf measures them as a single structure.
		/// </summary>
		private class Parameters
		{
			#region Fields

			private byte[] _dCnt;
			private byte[] _dIni;
			#endregion
			#region Properties

			public byte[] DCnt
			{
				get
				{
					return _dCnt;
				}
				set
				{
					_dCnt = value;
				}
			}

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
