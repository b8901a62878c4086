/*
 * Pairs a display string with a bound variable value as unsigned.
 */
namespace ElreVio.GraphicInterfaces
{
	public interface IDynamicString
	{
		string StringValue { get; }
		uint BindedVariableValue { get; }
	}
}
