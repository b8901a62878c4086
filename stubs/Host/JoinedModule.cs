// One part as the start joined it: its module (none for a bare node container factory), model and node container.
using Owen.ExternalInterfaces;
using Owen.ExternalInterfaces.Interfaces;

namespace Host
{
    public sealed class JoinedModule
    {
        public JoinedModule(IModule module, IModelInfo model, INodeContainer container)
        {
            Module = module;
            Model = model;
            Container = container;
        }

        public IModule Module { get; }

        public IModelInfo Model { get; }

        public INodeContainer Container { get; }
    }
}
