// Stand-in for the IDE SDK's plug-in module entry, created by the IDE (MEF export or by type).
using System.Drawing;

namespace Owen.ExternalInterfaces.Interfaces
{
    public interface IModule
    {
        void Initialize(IModuleHost host);

        INodeContainer CreateNodeContainer(IModelInfo model);

        string GetTypeName();

        Image GetIcon();
    }
}
