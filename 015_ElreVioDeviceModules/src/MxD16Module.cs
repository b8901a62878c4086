/*
 * Acts as the plug-in for one kind of 16-point discrete device module. Its Equals tells whether a
 * device code belongs to this module, comparing against the description's Dev without regard to
 * case. CreateModel makes the module's model with the slot number from the device info and a
 * factory for its view. CreateNodeContainer registers that model with the host before building its
 * container.
 */
using System;
using System.Drawing;
using ElreVio.DeviceModules.Factories;
using ElreVio.DeviceModules.Models;
using Owen.ExternalInterfaces;
using Owen.ExternalInterfaces.BoundaryObjects;
using Owen.ExternalInterfaces.Interfaces;
using Owen.ProgrammableRelay;

namespace ElreVio.DeviceModules
{
	internal sealed class MxD16Module : IModule, IEquatable<string>, IModelFactory
	{
		#region Constructors

		/// <summary>
		/// The host must be an IDeviceModuleHost: another type throws InvalidCastException, and
		/// null throws ArgumentNullException.
		/// </summary>
		public MxD16Module( DeviceDescription moduleDescription, IModuleHost host )
		{
			_moduleHost = ( IDeviceModuleHost ) host ?? throw new ArgumentNullException( "host" );
			_moduleDescription = moduleDescription;
		}
		#endregion

		#region Interface IModule

		/// <summary>
		/// Does nothing, because the host was already taken in the constructor.
		/// </summary>
		public void Initialize( IModuleHost host )
		{
		}

		public INodeContainer CreateNodeContainer( IModelInfo model )
		{
			// Registration happens first, so the host already knows the model while its container
			// is being built.
			_moduleHost.AddDeviceModule( model );
			return model.CreateNodeContainer( _moduleHost );
		}

		public string GetTypeName( )
		{
			return _moduleDescription.Name;
		}

		public Image GetIcon( )
		{
			// The module has no icon of its own.
			return null;
		}
		#endregion
		#region Interface IEquatable<string>

		public bool Equals( string other )
		{
			return string.Equals( other, _moduleDescription.Dev, StringComparison.OrdinalIgnoreCase );
		}
		#endregion
		#region Interface IModelFactory

		public IModelInfo CreateModel( DeviceInfo deviceInfo )
		{
			return new DeviceModuleModel( _moduleDescription.Name, _moduleDescription.Dev, new MxD16NodeContainerFactory( ) ) { SlotNumber = ( uint ) deviceInfo.SlotNumber };
		}
		#endregion
		#region Fields

		private readonly IDeviceModuleHost _moduleHost;
		private readonly DeviceDescription _moduleDescription;
		#endregion
	}
}
