/*
 * Acts as the top "Device" node of a parameter-container tree and turns edited parameter catalogs
 * into saved store models. Callers register any number of storages through AddContainerStorage,
 * each pairing template tags with their parameter catalogs. Commit then diffs every storage's tags
 * against a copy updated from its catalogs, asks the host to build store models from the
 * differences, and saves all of them in one host call. The node has no UI controls, and its
 * validation always succeeds.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using Nevron.UI.WinForm.Controls;
using Owen.DeviceContainersVer2;
using Owen.DeviceContainersVer2.Entities;
using Owen.ExternalInterfaces;
using Owen.ExternalInterfaces.Interfaces;
using Owen.ExternalInterfaces.Properties;
using System.Windows.Forms;

namespace ElreVio.ContainersVer2Module.Infrastructure.Adapters
{
    public sealed class RootNodeContainer : INodeContainer, IDisposable, ICommitUserChanges
    {
        private readonly NTreeNode _treeNode;
        private readonly IModelInfo _modelInfo;
        private readonly Guid _deviceInstnaceUId;
        private readonly IParametersContainerModuleHost _host;
        private bool _disposed;
        /// <summary>
        /// One entry per AddContainerStorage call; Commit processes them in insertion order.
        /// </summary>
        private readonly List<(ICollection<DescriptionItem> templateTags, ICollection<ParametersCatalog> catalogs)> _containerStorages;
        /// <summary>
        /// Copied at construction and passed unchanged to every CreateStoreModels call.
        /// </summary>
        private readonly List<string> _originallyModifiedContainerNames;

        public RootNodeContainer(IModelInfo modelInfo, Guid deviceInstnaceUId, IEnumerable<string> originallyModifiedContainerNames, IParametersContainerModuleHost host)
        {
            // The node gets an empty command array, so it carries no commands of its own.
            _treeNode = new TreeNodeEx(this, new NCommand[0])
            {
                Text = Resources.Device
            };
            _modelInfo = modelInfo;
            _deviceInstnaceUId = deviceInstnaceUId;
            _host = host;
            _containerStorages = new List<(ICollection<DescriptionItem> templateTags, ICollection<ParametersCatalog> catalogs)>();
            _originallyModifiedContainerNames = originallyModifiedContainerNames.ToList();
        }

        public void AddContainerStorage(IEnumerable<DescriptionItem> templateTags, IEnumerable<ParametersCatalog> catalogs)
        {
            // ToList snapshots both sequences now, so lazy enumerables are read once at
            // registration rather than at commit time.
            _containerStorages.Add(
                (templateTags.ToList(), 
                 catalogs.ToList()));
        }
        public Control TopControl => null;
        public Control Content => null;
        public void UpdateTreeNodeText()
        {
            throw new NotImplementedException();
        }
        public void UpdateModelFromParameters(out string error)
        {
            // There is nothing to update here, so no error is ever reported.
            error = null;
        }
        public NTreeNode GetTreeNode()
        {
            return _treeNode;
        }
        public IModelInfo GetModelInfo()
        {
            return _modelInfo;
        }
        public ValidationResult ValidateData()
        {
            return ValidationResult.Success;
        }
        public void Dispose()
        {
            // Repeated Dispose calls return here and do not dispose the tree node twice.
            if (_disposed)
            {
                return;
            }
            _treeNode.Dispose();
            _disposed = true;
        }
        public void Commit()
        {
            var modelInfos = new List<IModelInfo>();

            foreach (var item in _containerStorages)
            {
                var descriptorNodes = item.templateTags;
                // The clone receives the catalog values, which leaves the original tags as the
                // baseline for the diff.
                var newDescriptorNodes = descriptorNodes.Clone().ToList();
                newDescriptorNodes.UpdateFromParameterCatalogs(item.catalogs);
                var differences = descriptorNodes.GetDescriptorNodeDifferences(newDescriptorNodes).ToList();
                var storageModels = _host.CreateStoreModels(
                    differences.Select(difference => new 
                    DescriptionNodeValueData(
                        difference.ParameterId, 
                        difference.PropertyName, 
                        difference.Value)),
                    newDescriptorNodes.GetContainerName(),
                    _originallyModifiedContainerNames,
                    _deviceInstnaceUId);
                // ToList forces the host's models to be built before the next storage is handled.
                modelInfos.AddRange(storageModels.ToList());
            }

            // Runs even with no storages, in which case an empty list is saved.
            _host.SaveContainerStoreModels(modelInfos, _deviceInstnaceUId);
        }
    }
}
