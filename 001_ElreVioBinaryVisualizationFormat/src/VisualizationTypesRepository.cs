/*
 * Loads type and attribute id tables for one target from an embedded XML resource and answers
 * lookups by control and property name. Names are cut to the text after their last dot, so full
 * type names and short names find the same entry. A failed lookup throws ArgumentException, except
 * in CanGetAttributeTypeId, which returns false with id 0.
 */
using ElreVio.BinaryVisualizationFormat.Configuration;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;

namespace ElreVio.BinaryVisualizationFormat
{
    internal class VisualizationTypesRepository : IVisualizationTypesRepository
    {
        /// <summary>
        /// Maps a control's short name to a map from property short name to id; it only contains
        /// elements that declare properties.
        /// </summary>
        private Dictionary<string, Dictionary<string, byte>> _controlsDict;

        //for backward compatability
        private Dictionary<string, byte> _controlsIdDict;

        public VisualizationTypesRepository(string targetName)
        {
            ReadIdTables(targetName);
        }

        /// <summary>
        /// For example, "ElreVio.LibraryGraphDisplay.Models.LabelModel" is looked up as
        /// "LabelModel".
        /// </summary>
        public byte GetObjectTypeId(string typeName)
        {
            try
            {
                var l_parts = typeName.Split('.');
                return _controlsIdDict[l_parts.Last()];
            }
            catch (KeyNotFoundException)
            {
                throw new ArgumentException(typeName + " not found");
            }
        }

        public byte GetAttributeTypeId(string controlName, string propertyName)
        {
            try
            {
                var l_parts = controlName.Split('.');
                // A control missing from this map, or a property missing from the control, both
                // end in the same ArgumentException naming the two inputs.
                var c_dict = _controlsDict[l_parts.Last()];
                l_parts = propertyName.Split('.');

                return c_dict[l_parts.Last()];
            }
            catch (KeyNotFoundException)
            {
                throw new ArgumentException(string.Format(Properties.Resources.NotFoundIDInIDsFromTargetsxml,
                    controlName, propertyName));
            }
        }

        public bool CanGetAttributeTypeId(string objectName, string attributeName, out byte id)
        {
            var l_parts = objectName.Split('.');
            if (_controlsDict.TryGetValue(l_parts.Last(), out var c_dict))
            {
                l_parts = attributeName.Split('.');
                if (c_dict.TryGetValue(l_parts.Last(), out id))
                    return true;
            }
            id = 0;
            return false;
        }

        private void ReadIdTables(string targetName)
        {
            const string resName = "ElreVio.BinaryVisualizationFormat.IDsFromTargets.xml";
            var l_assembly = Assembly.GetExecutingAssembly();
            var serializer = new XmlSerializer(typeof(Config));
            // The whole embedded XML is deserialized into Config on every construction.
            var config = (Config)serializer.Deserialize(l_assembly.GetManifestResourceStream(resName));

            // First throws InvalidOperationException if no target has this name, so construction
            // fails for an unknown target.
            var l_targets = config.Target.First(t => t.Name == targetName);
            var l_elements = l_targets.Element;
            // ToDictionary throws if two elements of the target share a name.
            _controlsIdDict = l_elements
                .ToDictionary(e => e.Name, e => e.TypeId);
            _controlsDict = l_elements.Where(e => e.Property != null)
                .ToDictionary(
                    e => e.Name,
                    e => e.Property.ToDictionary(p => p.Name, p => p.TypeId));
        }
    }
}
