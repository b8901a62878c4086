/*
 * Description attribute that turns a resource key into text through one shared ResourceManager.
 * The text is resolved once, when the attribute is constructed.
 */
using System.ComponentModel;
using System.Resources;
using ElreVio.Visualization.Properties;

namespace ElreVio.Visualization
{
    /// <summary>
    /// Вспомогательный класс для локализации атрибута.
    /// </summary>
    public class MyDescriptionAttribute : DescriptionAttribute
    {
        public MyDescriptionAttribute(string key)
            : base(rm.GetString(key))
        {

        }

        private static ResourceManager rm = new ResourceManager(typeof(Resources));
    }
}
