/*
 * The description text is read from the module resources once, when the attribute is constructed.
 * A missing key gives a null description.
 */
using System.ComponentModel;
using System.Resources;
using ElreVio.InputOutputModule.Properties;

namespace ElreVio.InputOutputModule
{
	sealed class MyDescriptionAttribute : DescriptionAttribute
    {
        static readonly ResourceManager rm = new ResourceManager(typeof(Resources));

        public MyDescriptionAttribute(string key) : base(rm.GetString(key)) { }
    }
}
