/*
 * Display-name attribute that resolves a resource key through one shared ResourceManager. The name
 * is fixed at the time the attribute is constructed.
 */
using System.ComponentModel;
using System.Resources;
using ElreVio.Visualization.Properties;

namespace ElreVio.Visualization
{
    /// <summary>
    /// Вспомогательный класс для локализации атрибута.
    /// </summary>
    public class MyDisplayNameAttribute: DisplayNameAttribute
    {
        public MyDisplayNameAttribute(string key) 
            : base(_rm.GetString(key))
        {

        }
        private static readonly ResourceManager _rm = new ResourceManager(typeof(Resources));
    }
}
