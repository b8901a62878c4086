/*
 * Generic base for binding editors that hold a property value of type TProperty and let the user
 * pick a variable through the host.
 */
using Owen.ExternalInterfaces.Interfaces;
using System.Collections.Generic;
using Owen.ExternalInterfaces;
using Owen.ProgrammableRelay;

namespace ElreVio.Visualization.Presenters
{
	internal abstract class BindingEditBasePresenter<TProperty> where TProperty : class
	{
		protected TProperty _propertyValue;
		protected readonly IHostContract _host;
		public TProperty PropertyValue
		{
			get
			{
				return _propertyValue;
			}
			set
			{
				_propertyValue = value;
			}
		}
		protected BindingEditBasePresenter(TProperty propertyValue, IHostContract host)
		{
			_propertyValue = propertyValue;
			_host = host;
		}
		
		/// <summary>
		/// Casts the host to ISelectVariableDescriptor, which throws InvalidCastException if the
		/// host lacks that interface. The current value is offered as the initial choice only when
		/// it already is a variable descriptor; otherwise null is passed.
		/// </summary>
		internal IVariableDescriptor SelectVariableDescriptor(IEnumerable<VariableType> variableTypes)
		{
			IVariableDescriptor initialValue = _propertyValue as IVariableDescriptor;
			ISelectVariableDescriptor selectVariableDescriptor = (ISelectVariableDescriptor)_host;
			return selectVariableDescriptor.SelectVariableDescriptor(variableTypes, initialValue);
		}
	}
}
