// Stand-in for the IDE SDK's host interface of the extension modules of a device; stubs/Host implements it.
using System;
using Nevron.UI.WinForm.Controls;
using Owen.ProgrammableRelay;

namespace Owen.ExternalInterfaces.Interfaces
{
    public interface IDeviceModuleHost : IModuleHost, IShowingMessage
    {
        DeviceDescription[] GetModuleDescriptions();

        void AddDeviceModule(IModelInfo model);

        void RemoveDeviceModule(IModelInfo model);

        /// <summary>The project tree node that holds the device's module nodes.</summary>
        INodeContainer GetDeviceModuleContainer();

        void Sort(NTreeNodeCollection nodes);

        T GetElement<T>(Guid elementId) where T : class;

        IDisposable CreateWaitCursor();
    }
}
