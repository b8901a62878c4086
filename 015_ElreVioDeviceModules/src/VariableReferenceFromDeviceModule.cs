/*
 * Records that one named property of a device module model refers to a variable descriptor.
 * Clearing the reference nulls that property through reflection, and copying sets a new descriptor
 * through the model's descriptor container. Two references are equal when they point to the same
 * model instance and the same property name. The hash code is built from those same two parts, so
 * it stays consistent with that equality.
 */
using System.Reflection;
using Owen.ExternalInterfaces.Interfaces;
using Owen.ProgrammableRelay;
using ElreVio.DeviceModules.Properties;

namespace ElreVio.DeviceModules
{
	[System.Serializable]
	internal sealed class VariableReferenceFromDeviceModule : BaseReferenceToVariableDescriptor, ICopyVariableReferenceTo
	{
		#region Constructors

		public VariableReferenceFromDeviceModule( IDeviceModuleModelInfo modelInfo, string propertyName, ReferenceAction referenceDirection )
			: base( ReferenceToDocumentType.VariableDescriptor, referenceDirection )
		{
			_modelInfo = modelInfo;
			_propertyName = propertyName;
		}
		#endregion

		#region Interface IReference

		/// <summary>
		/// GetProperty finds only a public property by this exact name; if there is none, the call
		/// does nothing.
		/// </summary>
		public override void ClearReference( )
		{
			PropertyInfo property = _modelInfo.GetType( ).GetProperty( _propertyName );
			if( property != null )
				property.SetValue( _modelInfo, null, null );
		}

		public override string GetPath( )
		{
			// The path text is the resource format String1 filled with the model's name.
			return string.Format( Resources.String1, _modelInfo.Name );
		}
		#endregion
		#region Interface ITarget

		public override bool EqualsTarget( object target )
		{
			// Matches only the very same model instance, not an equal copy.
			return ReferenceEquals( _modelInfo, target );
		}
		#endregion
		#region Interface ICopyVariableReferenceTo

		/// <summary>
		/// Throws InvalidOperationException when the model cannot store variable descriptors by
		/// property name.
		/// </summary>
		public void CopyTo( IVariableDescriptor variableDescriptor )
		{
			IVariableDescriptorContainer varDescriptorContainer = _modelInfo as IVariableDescriptorContainer;
			if( varDescriptorContainer == null )
				throw new System.InvalidOperationException( );
			varDescriptorContainer.SetVariableDescriptor( _propertyName, variableDescriptor );
		}
		#endregion
		#region Object override

		public override bool Equals( object obj )
		{
			VariableReferenceFromDeviceModule target = obj as VariableReferenceFromDeviceModule;
			if( target == null )
				return false;
			// Property names are compared by ordinal, so case counts.
			return ReferenceEquals( target._modelInfo, _modelInfo ) && string.Equals( target._propertyName, _propertyName );
		}

		public override int GetHashCode( )
		{
			// Multiplying by 397 before the XOR keeps swapped or matching parts from cancelling
			// out; a null part adds 0.
			return ( _modelInfo != null ? _modelInfo.GetHashCode( ) : 0 ) * 397 ^ ( _propertyName != null ? _propertyName.GetHashCode( ) : 0 );
		}
		#endregion
		#region Fields

		private readonly IDeviceModuleModelInfo _modelInfo;
		private readonly string _propertyName;
		#endregion
	}
}
