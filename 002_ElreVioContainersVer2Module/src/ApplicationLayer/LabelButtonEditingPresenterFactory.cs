/*
 * Creates label-button editing presenters for grid rows and hands each one the shared program
 * relay context adapter.
 */
using ElreVio.ContainersVer2Module.Infrastructure.Adapters;
using Owen.ExternalInterfaces;

namespace ElreVio.ContainersVer2Module.ApplicationLayer
{
    public sealed class LabelButtonEditingPresenterFactory : ILabelButtonEditingPresenterFactory
    {
        private readonly IProgramRelayContextAdapter _programRelayContextAdapter;
        public LabelButtonEditingPresenterFactory(IProgramRelayContextAdapter programRelayContextAdapter)
        {
            _programRelayContextAdapter = programRelayContextAdapter;
        }
        public ILabelButtonEditingPresenter Create(object dataBoundItem)
        {
            // The row object is cast with as, so anything that is not a ParameterViewModel reaches
            // the presenter as null.
            return new LabelButtonEditingPresenter(dataBoundItem as ParameterViewModel, _programRelayContextAdapter);
        }
    }
}
