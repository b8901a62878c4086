/*
 * Exception for a failed simulation run that records which network was executing when it was
 * raised, so a caller can tell where the failure happened as well as why.
 */
using System;
using System.Runtime.Serialization;

namespace ElreVio.STLanguage.Simulation
{
	[Serializable()]
	public class SimulationException : Exception
	{
		/// <summary>
		/// Set only by the constructors and read-only afterwards.
		/// </summary>
		public int ExecutingNetworkNumber { get; }
		
		public SimulationException(string message, int executingNetworkNumber) : base(message)
		{
			ExecutingNetworkNumber = executingNetworkNumber;
		}

		public SimulationException(string message, Exception innerException, int executingNetworkNumber) : base(message, innerException)
		{
			ExecutingNetworkNumber = executingNetworkNumber;
		}

		protected SimulationException(SerializationInfo info, StreamingContext context) : base(info, context)
		{ }
	}
}
