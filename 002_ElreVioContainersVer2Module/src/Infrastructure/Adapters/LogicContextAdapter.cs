using System;
using System.Linq;
using ElreVio.ContainersVer2Module.ApplicationLayer;
using Owen.DeviceContainersVer2.Entities;
using Owen.ExternalInterfaces.Interfaces;
using Owen.ProgrammableRelay;

namespace ElreVio.ContainersVer2Module.Infrastructure.Adapters
{
    /// <summary>
    /// Links the parameters of one device to the program's variables through the host: a link is a
    /// reference that the variable keeps, whose target is the device and the parameter id.
    /// </summary>
    internal sealed class LogicContextAdapter : IProgramRelayContextAdapter
    {
        private readonly Guid _deviceInstanceUId;
        private readonly IParametersContainerModuleHost _host;

        public LogicContextAdapter(Guid deviceInstanceUId, IParametersContainerModuleHost host)
        {
            _deviceInstanceUId = deviceInstanceUId;
            _host = host ?? throw new ArgumentNullException(nameof(host));
        }

        /// <summary>
        /// The host is assumed to be the project's variable source as well.
        /// </summary>
        private IVariableSource Variables => (IVariableSource)_host;

        public void RemoveVariableReference(Guid variableUniqueId, int parameterUniqueId)
        {
            Variables.GetVariableDescriptor(variableUniqueId)?.RemoveExternalReference((_deviceInstanceUId, parameterUniqueId));
        }

        public void AddWritingReferenceToVariable(Guid variableUniqueId, string path, string containerName, Parameter parameter)
        {
            AddReference(variableUniqueId, new ParameterReference(_deviceInstanceUId, containerName, path, parameter, ReferenceAction.ChangingVariable));
        }

        public void AddReadingReferenceToVariable(Guid variableUniqueId, string path, string containerName, Parameter parameter)
        {
            AddReference(variableUniqueId, new ParameterReference(_deviceInstanceUId, containerName, path, parameter, ReferenceAction.ReadingVariable));
        }

        /// <summary>
        /// Null when no variable keeps a reference to the parameter.
        /// </summary>
        public IVariableDescriptor GetLinkedVariableByParameterId(Guid deviceInstanceUId, int parameterId)
        {
            return Variables.GetVariableDescriptors().FirstOrDefault(item => item.FindReferenceByTarget((deviceInstanceUId, parameterId)) != null);
        }

        /// <summary>
        /// Only variables of the parameter's own kind are offered; a parameter that cannot be bound
        /// gets none (null).
        /// </summary>
        public IVariableDescriptor SelectVariableForParameter(ParameterViewModel parameterViewModel)
        {
            var variableType = parameterViewModel.BindingVariableType;
            if (variableType == null)
                return null;
            return ((ISelectVariableDescriptor)_host).SelectVariableDescriptor(new[] { variableType.Value }, parameterViewModel.BindingVariable);
        }

        public void OnParameterNameChanged(Guid variableUniqueId, Parameter parameter)
        {
            var reference = Variables.GetVariableDescriptor(variableUniqueId)?.FindReferenceByTarget((_deviceInstanceUId, parameter.UniqueId)) as ParameterReference;
            reference?.Rename(parameter.Name);
        }

        private void AddReference(Guid variableUniqueId, ParameterReference reference)
        {
            var variable = Variables.GetVariableDescriptor(variableUniqueId) ?? throw new InvalidOperationException(variableUniqueId.ToString());
            variable.AddVariableReference(reference);
        }

        /// <summary>
        /// A variable's reference to a device parameter; the path names the container, the catalog
        /// and the parameter as it was named when linked.
        /// </summary>
        [Serializable]
        private sealed class ParameterReference : BaseReferenceToVariableDescriptor
        {
            private readonly Guid _deviceInstanceUId;
            private readonly int _parameterId;
            private readonly string _containerName;
            private readonly string _path;
            private string _parameterName;

            public ParameterReference(Guid deviceInstanceUId, string containerName, string path, Parameter parameter, ReferenceAction referenceAction)
                : base(ReferenceToDocumentType.ExternalInterfaces, referenceAction)
            {
                _deviceInstanceUId = deviceInstanceUId;
                _parameterId = parameter.UniqueId;
                _containerName = containerName;
                _path = path;
                _parameterName = parameter.Name;
            }

            public void Rename(string parameterName)
            {
                _parameterName = parameterName;
            }

            /// <summary>
            /// The link lives only in the variable's references, so the parameter keeps nothing to clear.
            /// </summary>
            public override void ClearReference()
            {
            }

            public override string GetPath()
            {
                return $"{_containerName}: {_path}/{_parameterName}";
            }

            public override bool EqualsTarget(object target)
            {
                return Equals(target, (_deviceInstanceUId, _parameterId));
            }
        }
    }
}
