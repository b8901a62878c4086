// Stand-in for the IDE SDK's contract of the visualization module, which the IDE calls.
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using CommandProcessor;
using Nevron.UI.WinForm.Controls;
using Nevron.UI.WinForm.Docking;
using Owen.General.Interfaces;
using Owen.ProgrammableRelay;

namespace Owen.ExternalInterfaces
{
    public interface IModuleVisualization
    {
        void Initialize(IMainFrameFacade mainFrameFacade, IHostContract host, IEventAggregator eventAggregator);

        void InitializeScreensManager(bool firstScreenEdit = false);

        IEnumerable<byte> Serialize();

        IEnumerable<byte> SerializeToJson();

        void Deserialize(IEnumerable<byte> data);

        void DeserializeFromJson(IEnumerable<byte> data);

        IVisualObject Compiling(IBuilderFacade buildingFacade);

        NCommandCollection GetCommands(NDockManager dockManager);

        Task<IEnumerable<BaseReferenceToVariableDescriptor>> CheckVariableReferences(IEnumerable<BaseReferenceToVariableDescriptor> references, CancellationToken cancellationToken);

        int GetAllocatedSize(ICollection<byte> visualizationData, ICollection<byte> constantData);
    }
}
