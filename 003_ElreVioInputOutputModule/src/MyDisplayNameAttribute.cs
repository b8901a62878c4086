/*
 * The display name is read from the module resources by key when the attribute is constructed, so
 * it follows the UI culture that is current at that moment.
 */
using System.ComponentModel;
using System.Resources;
using ElreVio.InputOutputModule.Properties;

namespace ElreVio.InputOutputModule
{
    sealed class MyDisplayNameAttribute : DisplayNameAttribute
    {
        static readonly ResourceManager rm = new ResourceManager(typeof(Resources));

        public MyDisplayNameAttribute(string key) : base(rm.GetString(key)) { }
    }
}
