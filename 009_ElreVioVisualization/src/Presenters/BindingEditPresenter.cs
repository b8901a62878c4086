/*
 * Edit presenter for an object-typed binding that tracks whether it points at a variable or at a
 * constant.
 */
using Owen.ProgrammableRelay;

namespace ElreVio.Visualization.Presenters
{
	internal sealed class BindingEditPresenter : BindingEditBasePresenter<object>
	{
		private bool _isBindingToVariable;
		public bool IsBindingToConstant
		{
			get
			{
				return !IsBindingToVariable;
			}
			set
			{
				IsBindingToVariable = !value;
			}
		}
		public bool IsBindingToVariable
		{
			get
			{
				return _isBindingToVariable;
			}
			set
			{
				_isBindingToVariable = value;
			}
		}
		public BindingEditPresenter(object propertyValue, Owen.ExternalInterfaces.IHostContract host) : base(propertyValue, host)
		{
			// A variable binding is either a descriptor itself or a BasePropertyElement wrapping
			// one. The constant flag is just the inverse of this single field.
			_isBindingToVariable = _propertyValue is IVariableDescriptor || (_propertyValue is BasePropertyElement && ((BasePropertyElement)_propertyValue).Value is IVariableDescriptor);
		}
	}
	
	
}
