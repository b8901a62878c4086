/*
 * Category attribute whose key is looked up in the assembly's Resources when the category text is
 * requested, so property grids can show a localized category name.
 */
using System.ComponentModel;
using System.Resources;
using ElreVio.Visualization.Properties;

namespace ElreVio.Visualization
{
    /// <summary>
    /// Вспомогательный класс для локализации атрибута.
    /// </summary>
    internal class MyCategoryAttribute : CategoryAttribute
    {
        public MyCategoryAttribute(string categoryKey)
            : base(categoryKey)
        { }
        protected override string GetLocalizedString(string key)
        {
            // A new ResourceManager is created on each lookup, and GetString uses the current UI
            // culture.
            var resources = new ResourceManager(typeof(Resources));
            return resources.GetString(key);
        }
    }
}
