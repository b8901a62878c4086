// Stand-in for the IDE SDK's input/output element module, found by the IDE through its MEF export and ModuleName metadata.
using Owen.ExternalInterfaces;

namespace Owen.ExternalInterfaces.Interfaces
{
    public interface IInputOutputModule : IInOutModelFactory, IModelDeserializable<IModelInfo>
    {
        string GroupName { get; }

        void Initialize(IModuleHost host);

        IDynamicElementProperties CreateElementProperties(IDynamicElement dynamicElement, IModelInfo model);
    }
}
