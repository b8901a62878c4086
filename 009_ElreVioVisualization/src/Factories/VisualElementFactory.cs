/*
 * Serializable description of a visual element type and its property factories. CreateElement
 * resolves the stored type name and constructs the element with the display rendering and the
 * property factory list, so the type needs a constructor that accepts those two arguments.
 */
using System;
using System.Collections.Generic;
using ElreVio.Visualization.Properties;
using Owen.ProgrammableRelay;

namespace ElreVio.Visualization.Factories
{
    [Serializable]
    public sealed class VisualElementFactory
    {
        /// <summary>Тип элемента</summary>
        private string _typeNameElement;
        private List<PropertyElementFactory> _factoryProperties;
        public List<PropertyElementFactory> FactoryProperties
        {
            get { return _factoryProperties; }
            set { _factoryProperties = value; }
        }

        public string TypeNameElement
        {
            get { return _typeNameElement; }
            set { _typeNameElement = value; }
        }

        public BaseElement CreateElement(DisplayBaseRendering display)
        {
            var type = Type.GetType(_typeNameElement, true);
            if (type == null)
            {
                throw new NotSupportedException(string.Format(Resources.TypeNotSupported, _typeNameElement));
            }
            // The list itself, not a copy, goes to the element's constructor.
            return (BaseElement)Activator.CreateInstance(type, display, _factoryProperties);
        }
    }
}
