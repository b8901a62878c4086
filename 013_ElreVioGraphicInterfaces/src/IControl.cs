/*
 * Describes an editor control by id, title, name and properties, with a hook to check a proposed
 * value.
 */
using System;
using System.Collections.Generic;

namespace ElreVio.GraphicInterfaces
{
   public interface IControl
   {
	  Guid Id { get; }
	  IEnumerable<IElementProperty> Properties { get; }
	  String Title { get; }
	  String Name { get; }

	  bool IsSetsVariableBindingToReadonly { get; }

	  /// <summary>
	  /// The value is passed by ref, so the validator may replace it.
	  /// </summary>
	  void VerifyValue(ref object value, IPropertyValidator validator);
   }
}
