/*
 * Event data for a property value change; it carries only whether the change is a binding to a
 * variable.
 */
using System;

namespace ElreVio.Visualization
{
	/// <summary>
	/// аргументы события PropertyValueChanged.
	/// </summary>
	public sealed class PropertyValueEventArgs : EventArgs
	{
		private readonly bool _isVariableBinding;

		public bool IsVariableBinding => _isVariableBinding;

		public PropertyValueEventArgs(bool isVariableBinding)
		{
			_isVariableBinding = isVariableBinding;
		}
	}
}
