/*
 * The category text is looked up in the module resources by key when it is first read. If the key
 * is missing, GetString returns null and CategoryAttribute keeps the key itself as the text.
 */
using System.ComponentModel;
using ElreVio.InputOutputModule.Properties;

namespace ElreVio.InputOutputModule
{
    sealed class MyCategoryAttribute : CategoryAttribute
    {
        static readonly System.Resources.ResourceManager _rm = new System.Resources.ResourceManager(typeof(Resources));

        public MyCategoryAttribute(string categoryKey) : base(categoryKey) { }
        protected override string GetLocalizedString(string key) => _rm.GetString(key);
    }
}
