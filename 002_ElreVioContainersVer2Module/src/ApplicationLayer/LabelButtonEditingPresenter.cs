using ElreVio.ContainersVer2Module.DomainLayer.Entities;
using ElreVio.ContainersVer2Module.Infrastructure.Adapters;
using Owen.ExternalInterfaces;
using Owen.ProgrammableRelay;

namespace ElreVio.ContainersVer2Module.ApplicationLayer
{
    /// <summary>
    /// Editor of a parameter's variable: the label shows the variable, the button lets the user
    /// choose another one through the relay context.
    /// </summary>
    public sealed class LabelButtonEditingPresenter : ILabelButtonEditingPresenter
    {
        private readonly ParameterViewModel _parameterViewModel;
        private readonly IProgramRelayContextAdapter _programRelayContextAdapter;
        private IVariableDescriptor _variable;

        public LabelButtonEditingPresenter(ParameterViewModel parameterViewModel, IProgramRelayContextAdapter programRelayContextAdapter)
        {
            _parameterViewModel = parameterViewModel;
            _programRelayContextAdapter = programRelayContextAdapter;
            _variable = parameterViewModel?.BindingVariable ?? EmptyVariable.Instance;
        }

        public object Value => _variable;

        public string Text => _variable.NameVariable;

        /// <summary>
        /// Without a parameter, or when the user cancels or keeps the same variable, nothing changes.
        /// </summary>
        public bool Edit()
        {
            if (_parameterViewModel == null)
                return false;
            var variable = _programRelayContextAdapter.SelectVariableForParameter(_parameterViewModel);
            if (variable == null || ReferenceEquals(variable, _variable))
                return false;
            _variable = variable;
            return true;
        }
    }
}
