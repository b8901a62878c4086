using System;

namespace ElreVio.GraphicInterfaces
{ 
	/// <summary>
	/// Flags enum: each value is its own bit, so one action may combine a transition with a
	/// variable operation.
	/// </summary>
	[Flags]
	public enum ActionType
	{
		ScreenTransition = 1,
		SetToTrue = 2,
		SetToFalse = 4,
		InvertValue = 8,
		KeepTrueWhenActive = 16,
		/// <summary>
		/// Composite mask of the four variable bits (2+4+8+16 = 30); test with HasFlag or a bitwise
		/// AND.
		/// </summary>
		VariableManipulation = SetToTrue + SetToFalse + InvertValue + KeepTrueWhenActive,
		/// <summary>
		/// The device's variable actions (001), in the order of their device codes 2, 3, 4, 5.
		/// </summary>
		Write = 32,
		Falling = 64,
		Rising = 128,
		Reset = 256,
	}
}
