/*
 * Reads a template description file from the bin folder, adds one parameter per variable in use,
 * and writes the result to a second file there. For each variable, BuildParameters reuses or adds
 * a PROPERTY matching the variable's type. It then adds a DESCRIPTOR carrying the variable's UID,
 * and a NODE in NODE_KAT that refers to both by their opening attributes. Finally it reports the
 * parameter index to the resources manager. The template must contain exactly one NODE_KAT;
 * PROPERTIES and DESCRIPTORS nodes are created when absent.
 */
using ElreVio.GraphicInterfaces;
using Owen.DeviceContainersVer2;
using Owen.DeviceContainersVer2.Services;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace ElreVio.BinaryVisualizationFormat
{
    internal class VisualizationExpGenerator
    {
        private readonly string _visuExpTemplateFilePath;

        private readonly string _visuExpFilePath;

        private readonly VariablesUidRepository _uidRepository;

        private readonly ICommonVisualizationEntitiesManager _manager;
        /// <summary>
        /// Both paths must be non-empty and both dependencies non-null. The checks run in order, so
        /// the first bad argument named is the one reported.
        /// </summary>
        public VisualizationExpGenerator(VariablesUidRepository uidRepository,
            ICommonVisualizationEntitiesManager manager, string visuExpTemplateFilePath, string visuExpFilePath)
        {
            if (string.IsNullOrEmpty(visuExpTemplateFilePath))
                throw new ArgumentException("'visuExpTemplateFilePath' cannot be null or empty", nameof(visuExpTemplateFilePath));
            if (string.IsNullOrEmpty(visuExpFilePath))
                throw new ArgumentException("'visuExpFilePath' cannot be null or empty", nameof(visuExpFilePath));
            _uidRepository = uidRepository ?? throw new ArgumentNullException(nameof(uidRepository));
            _manager = manager ?? throw new ArgumentNullException(nameof(manager));
            _visuExpTemplateFilePath = visuExpTemplateFilePath;
            _visuExpFilePath = visuExpFilePath;
        }

        public void GenerateVisuExp(string pathToBin, ICompilationResourcesManager resouceManager)
        {
            // The template is read fully into memory and materialized as a list, so the nodes
            // edited later belong to the same sequence that is serialized.
            var tags = DescriptionItemSerializer.Deserialze(
                new MemoryStream(File.ReadAllBytes(Path.Combine(pathToBin, _visuExpTemplateFilePath))))
                    .ToList();
            // Nodes are changed in place inside tags, and the same tags sequence comes back to be
            // written.
            var outTags = BuildInputOutputNodes(tags, resouceManager);
            File.WriteAllBytes(Path.Combine(pathToBin, _visuExpFilePath),
                DescriptionItemSerializer.Serialize(outTags).ToArray());
        }

        internal IEnumerable<DescriptionItem> BuildInputOutputNodes(IEnumerable<DescriptionItem> tags, ICompilationResourcesManager resourceManager)
        {
            // A missing NODE_KAT throws with the NodeNotFound message, and SingleOrDefault also
            // throws if more than one exists.
            var oldNodeCatalog = tags.GetNodes("NODE_KAT").SingleOrDefault()
                ?? throw new InvalidOperationException(string.Format(Properties.Resources.NodeNotFound, "NODE_KAT"));
            var propertiesNode = tags.GetNodes("PROPERTIES").SingleOrDefault()
                ?? CreateDescriptionItem("PROPERTIES");
            var descriptorsNode = tags.GetNodes("DESCRIPTORS").SingleOrDefault()
                ?? CreateDescriptionItem("DESCRIPTORS");

            var containerName = tags.GetContainerName();
            // The lambda maps the three tag names to the nodes already resolved above; any other
            // name throws NotSupportedException.
            BuildParameters(containerName, name =>
            {
                switch (name)
                {
                    case "NODE_KAT":
                        return oldNodeCatalog;
                    case "DESCRIPTORS":
                        return descriptorsNode;
                    case "PROPERTIES":
                        return propertiesNode;
                    default:
                        throw new NotSupportedException();
                }
            }, resourceManager);

            return tags;
        }

        private void BuildParameters(string containerName,
            Func<string, DescriptionItem> getDescriptionItem, ICompilationResourcesManager resouceManager)
        {
            // One counter names every generated item and serves as the index given to the
            // resources manager. For example, the third variable gets P2, VISU_P2, DES_P2 and
            // index 2, matching its position among the NODE_KAT entries added here.
            int parameterIndex = 0;
            var descriptorsNode = getDescriptionItem("DESCRIPTORS");
            var nodeCatalog = getDescriptionItem("NODE_KAT");
            var propertiesNode = getDescriptionItem("PROPERTIES");

            foreach (var variable in _manager.VariablesInUse)
            {
                var parameterName = "P" + parameterIndex;
                var propertyType = variable.Type;
                var propertyName = "VISU_" + parameterName;

                // The returned property may be one that already existed, so the node below points
                // at that property's opening attribute, which need not be VISU_ plus this
                // parameter name.
                var propertyNode = BuildInputNode(propertiesNode, propertyName, propertyType);
                var descriptorName = "DES_" + parameterName;
                var descriptorNode = CreateDescriptionItem("DESCRIPTOR", descriptorName)
                    .SetPropertyValue("M0x0D", _uidRepository.GetUidForVariable(variable.Id).ToString());
                descriptorsNode.Children.Add(descriptorNode);
                // Opening attributes are what link the NODE to its PROPERTY and DESCRIPTOR.
                var node = CreateNode(parameterName, propertyNode.OpeningAttributes, descriptorNode.OpeningAttributes);

                nodeCatalog.Children.Add(node);

                // The read/write flag is looked up per variable and passed along with the node
                // index.
                resouceManager.AddVariableLinkToNodeInExpFile(variable.Id, containerName, parameterIndex, _manager.IsVariableReadWrite(variable.Id));
                parameterIndex++;
            }
        }

        private static DescriptionItem BuildInputNode(DescriptionItem propertiesNode, string propertyName, VariableType variableType)
        {
            // Properties may only be added under a PROPERTIES node; any other node throws.
            if (!string.Equals(propertiesNode.Tag, "PROPERTIES", StringComparison.Ordinal))
                throw new InvalidOperationException();

            var type = ConvertVariableTypeName(variableType);
            var size = ConvertVariableTypeSize(variableType);
            // An existing child found by FindPropertyNode with these flags, type and size is
            // returned instead of adding a new one, so variables of the same type can share one
            // PROPERTY.
            var oldPropertyNode = propertiesNode.Children.FindPropertyNode(true, true, true,
                false, type, size);
            if (oldPropertyNode != null)
                return oldPropertyNode;

            var propertyNode = CreateDescriptionItem("PROPERTY", propertyName)
                .SetPropertyValue("READ", "YES")
                .SetPropertyValue("WRITE", "YES")
                .SetPropertyValue("OPERATIVE", "YES")
                .SetPropertyValue("KOMPLEX_TYPES", "NO")
                .SetPropertyValue("TYPE", type)
                .SetPropertyValue("SIZE", size.ToString());

            propertiesNode.Children.Add(propertyNode);
            return propertyNode;
        }

        private static DescriptionItem CreateNode(string parameterName, string propertyName, string descriptorName) =>
            CreateDescriptionItem("NODE")
                .SetPropertyValue("PROPERTY", propertyName)
                .SetPropertyValue("VALUE", parameterName)
                .SetPropertyValue("DESCRIPTOR", descriptorName);

        /// <summary>
        /// Only the tag and opening attribute are set; the other two constructor arguments are
        /// null.
        /// </summary>
        private static DescriptionItem CreateDescriptionItem(string tag, string openingAttribute = null)
        {
            return new DescriptionItem(tag, null, null) { OpeningAttributes = openingAttribute };
        }

        /// <summary>
        /// Unsigned8 and Unsigned32 share the UNSIGNED name and differ only in SIZE. Any type not
        /// listed throws NotSupportedException.
        /// </summary>
        private static string ConvertVariableTypeName(VariableType variableType)
        {
            switch (variableType)
            {
                case VariableType.Binary:
                    return "ENUM";
                case VariableType.Unsigned8:
                case VariableType.Unsigned32:
                    return "UNSIGNED";
                case VariableType.Float:
                    return "FLOAT";
                default:
                    throw new NotSupportedException();
            }
        }

        /// <summary>
        /// For example, Unsigned8 becomes UNSIGNED with size 2, and Binary becomes ENUM with size
        /// 1.
        /// </summary>
        private static int ConvertVariableTypeSize(VariableType variableType)
        {
            switch (variableType)
            {
                case VariableType.Binary:
                    return 1;
                case VariableType.Unsigned8:
                    return 2;
                case VariableType.Unsigned32:
                case VariableType.Float:
                    return 4;
                default:
                    throw new NotSupportedException();
            }
        }
    }
}
