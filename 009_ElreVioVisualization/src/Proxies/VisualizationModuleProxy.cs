/*
 * Wraps a device family's visualization module as an ICommandProcessor and loads it only on the
 * first Handle call. The Lazy factory, CreateModule, resolves the class named in the display
 * descriptor from a library in the application's base directory. When either name is empty the
 * factory yields null, so IsEmpty lets callers check before calling Handle.
 */
using System;
using System.IO;
using CommandProcessor;
using Owen.General;
using Owen.ProgrammableRelay;

namespace ElreVio.Visualization.Proxies
{
	internal sealed class VisualizationModuleProxy : ICommandProcessor
	{
		private readonly DeviceDescription _deviceDescription;

		private readonly Lazy<ICommandProcessor> _lazyVisualizationModule;

		internal bool IsEmpty()
		{
			BaseDisplayDescriptor display = _deviceDescription.DeviceFamily.Display;
			return string.IsNullOrEmpty(display.VisualizationModuleLibrary) || string.IsNullOrEmpty(display.VisualizationModuleClass);
		}

		public VisualizationModuleProxy(DeviceDescription deviceDescription)
		{
			_deviceDescription = deviceDescription;
			_lazyVisualizationModule = new Lazy<ICommandProcessor>(CreateModule);
		}

		private ICommandProcessor CreateModule()
		{
			if (IsEmpty())
			{
				return null;
			}
			BaseDisplayDescriptor display = _deviceDescription.DeviceFamily.Display;
			ICommandProcessor commandProcessor = ModuleLoader.Resolve<ICommandProcessor>(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, display.VisualizationModuleLibrary), display.VisualizationModuleClass);
			if (commandProcessor == null)
			{
				// A module that is named but cannot be resolved is an error, unlike an unnamed
				// one, which yields null.
				throw new InvalidOperationException();
			}
			return commandProcessor;
		}

		public CommandResult Handle(Command command)
		{
			// The first call runs CreateModule, and Lazy keeps its result, or its exception, for
			// every later call.
			return _lazyVisualizationModule.Value.Handle(command);
		}
	}
}
