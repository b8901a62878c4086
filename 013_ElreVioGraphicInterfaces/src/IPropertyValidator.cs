/*
 * Checks a value for a control and may replace it through ref.
 */
using System;

namespace ElreVio.GraphicInterfaces
{
	public interface IPropertyValidator
	{
		void Validate(ref Object value, IControl parent);
	}
}
