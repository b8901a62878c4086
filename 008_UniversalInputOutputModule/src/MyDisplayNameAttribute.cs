/*
 * Display-name attribute whose text is fetched by key from the module's resources, in the current
 * UI culture, when the attribute is created.
 */
using System.ComponentModel;
using System.Resources;
using UniversalInputOutputModule.Properties;

namespace UniversalInputOutputModule
{
    internal sealed class
        MyDisplayNameAttribute : DisplayNameAttribute
    {
        private static readonly ResourceManager _rm = new ResourceManager(typeof(Resources));

        public MyDisplayNameAttribute(string key) : base(_rm.GetString(key))
        {
        }
    }
}
